# Stand-in for model code from the modelling program that calls the exporter:
# one model giving the probability of class 1 for the inputs x, y.
gepModel <- function(d) {
  max(0, min(1, 0.5 + 0.25 * (d[1] - d[2])))
}
