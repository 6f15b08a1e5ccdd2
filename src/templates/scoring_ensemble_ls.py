data = [int(v) for v in input("0/1 values separated by commas: ").split(",")]
scores = pd.Series([int(v) for v in [{LIST_MODEL_CALLS}]], index=[{LIST_MODEL_NAMES}])
print(scores.to_string())
print("Majority:", scores.mode().min())
