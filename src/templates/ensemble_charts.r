matplot(cbind(target, outputs$Mean, outputs$Median), type = "l", lty = 1, col = 1:3,
        xlab = "Record", ylab = "Value")
legend("topleft", legend = c("Target", "Mean", "Median"), lty = 1, col = 1:3)
