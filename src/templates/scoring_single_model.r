data <- as.numeric(strsplit(readline("Values separated by commas: "), ",")[[1]])
cat("{GEP_MODEL_NAME}:", {GEP_MODEL_NAME}(data), "\n")
