library(DBI)
library(RSQLite)

get_data <- function(sql) {
  conn <- dbConnect(RSQLite::SQLite(), "{GEP_FILE_FULL_PATH}")
  on.exit(dbDisconnect(conn))
  dbGetQuery(conn, sql)
}
