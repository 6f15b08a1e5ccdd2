series <- get_data("SELECT * FROM TimeSeries")
n <- {EMBEDDING_DIMENSION}
data <- as.data.frame(t(sapply(seq_len(nrow(series) - n), function(i) series[i:(i + n - 1), 1])))
target <- series[(n + 1):nrow(series), 1]
outputs <- data.frame({LIST_MODEL_SAFE_CALLS_PYTHON_LIKE})
names(outputs) <- c({LIST_MODEL_NAMES})
models <- names(outputs)
outputs$Mean <- rowMeans(outputs[models], na.rm = TRUE)
outputs$Median <- apply(outputs[models], 1, median, na.rm = TRUE)
print(outputs)

evaluation <- data.frame(RMSE = sapply(outputs, function(y) sqrt(mean((y - target)^2, na.rm = TRUE))))
print(evaluation)
