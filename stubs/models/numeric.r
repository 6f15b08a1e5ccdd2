# Stand-in for model code from the modelling program that calls the exporter:
# one numeric model of the inputs x, y.

gepModel <- function(d) {
  d[1] * d[2] + d[1]
}
