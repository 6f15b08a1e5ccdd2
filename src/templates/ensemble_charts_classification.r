barplot(accuracy$Accuracy, names.arg = rownames(accuracy), ylim = c(0, 1),
        main = "Accuracy on the testing set")
