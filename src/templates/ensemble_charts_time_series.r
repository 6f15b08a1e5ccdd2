plot(series[, 1], type = "l", xlab = "Point", ylab = names(series)[1])
lines((n + 1):nrow(series), outputs$Mean, col = 2)
lines((n + 1):nrow(series), outputs$Median, col = 3)
legend("topleft", legend = c(names(series)[1], "Mean", "Median"), lty = 1, col = 1:3)
