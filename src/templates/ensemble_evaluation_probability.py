testing = get_data("SELECT * FROM TestingSetWithLabels")
data = testing.iloc[:, :{VARIABLE_COUNT}]
target = testing.iloc[:, -1]
probabilities = pd.DataFrame(dict(zip([{LIST_MODEL_NAMES}], [{LIST_MODEL_SAFE_CALLS_PYTHON_LIKE}])))
classes = (probabilities >= 0.5).astype(float).mask(probabilities.isna())
classes["Majority"] = classes.mode(axis=1).min(axis=1)
print(classes)

accuracy = pd.DataFrame({"Accuracy": [(classes[c] == target).mean() for c in classes.columns]}, index=classes.columns)
print(accuracy)
