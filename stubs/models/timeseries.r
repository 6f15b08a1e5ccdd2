# Stand-in for model code from the modelling program that calls the exporter:
# one model predicting the next point from the previous three, oldest first.
gepModel <- function(d) {
  2 * d[3] - d[2]
}
