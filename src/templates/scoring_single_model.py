data = [float(v) for v in input("Values separated by commas: ").split(",")]
print("{GEP_MODEL_NAME}:", {GEP_MODEL_NAME}(data))
