testing = get_data("SELECT * FROM TestingSetWithLabels")
data = testing.iloc[:, :{VARIABLE_COUNT}]
target = testing.iloc[:, -1]
outputs = pd.DataFrame(dict(zip([{LIST_MODEL_NAMES}], [{LIST_MODEL_SAFE_CALLS_PYTHON_LIKE}])))
models = list(outputs.columns)
outputs["Mean"] = outputs[models].mean(axis=1)
outputs["Median"] = outputs[models].median(axis=1)
print(outputs)

evaluation = pd.DataFrame({
    "RMSE": [((outputs[c] - target) ** 2).mean() ** 0.5 for c in outputs.columns],
    "R-square": [outputs[c].corr(target) ** 2 for c in outputs.columns],
}, index=outputs.columns)
print(evaluation)
