library(DBI)
library(RSQLite)

get_data <- function(sql) {
  conn <- dbConnect(RSQLite::SQLite(), "{GEP_FILE_FULL_PATH}")
  on.exit(dbDisconnect(conn))
  dbGetQuery(conn, sql)
}

safe_run_model <- function(model, data) {
  sapply(seq_len(nrow(data)), function(i) {
    tryCatch(as.numeric(model(as.numeric(unlist(data[i, ]))))[1], error = function(e) NA)
  })
}
