data = [float(v) for v in input("Values separated by commas: ").split(",")]
classes = pd.Series([int(v) for v in [{LIST_MODEL_CALLS}]], index=[{LIST_MODEL_NAMES}])
print(classes.to_string())
print("Majority:", classes.mode().min())
