data = [int(v) for v in input("0/1 values separated by commas: ").split(",")]
print("{GEP_MODEL_NAME}:", int({GEP_MODEL_NAME}(data)))
