# Stand-in for model code from the modelling program that calls the exporter:
# one model giving the most likely class of the inputs x, y.
gepModel <- function(d) {
  as.numeric(d[1] > d[2])
}
