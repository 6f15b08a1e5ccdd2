# Stand-in for model code from the modelling program that calls the exporter:
# one logic model of the 0/1 inputs a, b, c.
gepModel <- function(d) {
  as.numeric((d[1] & d[2]) | d[3])
}
