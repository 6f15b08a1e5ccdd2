testing <- get_data("SELECT * FROM TestingSetWithLabels")
data <- testing[, 1:{VARIABLE_COUNT}, drop = FALSE]
target <- testing[, ncol(testing)]
classes <- data.frame({LIST_MODEL_SAFE_CALLS_PYTHON_LIKE})
names(classes) <- c({LIST_MODEL_NAMES})
majority <- function(x) {
  counts <- table(x)
  if (length(counts) == 0) NA else as.numeric(names(counts)[which.max(counts)])
}
classes$Majority <- apply(classes, 1, majority)
print(classes)

accuracy <- data.frame(Accuracy = sapply(classes, function(y) mean(!is.na(y) & y == target)))
print(accuracy)
