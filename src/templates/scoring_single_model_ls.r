data <- as.numeric(strsplit(readline("0/1 values separated by commas: "), ",")[[1]])
cat("{GEP_MODEL_NAME}:", as.integer({GEP_MODEL_NAME}(data)), "\n")
