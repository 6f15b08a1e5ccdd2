data = [float(v) for v in input("Values separated by commas: ").split(",")]
scores = pd.Series([{LIST_MODEL_CALLS}], index=[{LIST_MODEL_NAMES}], dtype=float)
print(scores.to_string())
print("Mean:", scores.mean())
print("Median:", scores.median())
