testing <- get_data("SELECT * FROM TestingSetWithLabels")
data <- testing[, 1:{VARIABLE_COUNT}, drop = FALSE]
target <- testing[, ncol(testing)]
outputs <- data.frame({LIST_MODEL_SAFE_CALLS_PYTHON_LIKE})
names(outputs) <- c({LIST_MODEL_NAMES})
models <- names(outputs)
outputs$Mean <- rowMeans(outputs[models], na.rm = TRUE)
outputs$Median <- apply(outputs[models], 1, median, na.rm = TRUE)
print(outputs)

evaluation <- data.frame(
  RMSE = sapply(outputs, function(y) sqrt(mean((y - target)^2, na.rm = TRUE))),
  "R-square" = sapply(outputs, function(y) cor(y, target, use = "complete.obs")^2),
  check.names = FALSE)
print(evaluation)
