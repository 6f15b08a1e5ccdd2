series = get_data("SELECT * FROM TimeSeries").iloc[:, 0]
n = {EMBEDDING_DIMENSION}
data = pd.DataFrame([series.values[i:i + n] for i in range(len(series) - n)])
target = series.iloc[n:].reset_index(drop=True)
outputs = pd.DataFrame(dict(zip([{LIST_MODEL_NAMES}], [{LIST_MODEL_SAFE_CALLS_PYTHON_LIKE}])))
models = list(outputs.columns)
outputs["Mean"] = outputs[models].mean(axis=1)
outputs["Median"] = outputs[models].median(axis=1)
print(outputs)

evaluation = pd.DataFrame({"RMSE": [((outputs[c] - target) ** 2).mean() ** 0.5 for c in outputs.columns]}, index=outputs.columns)
print(evaluation)
