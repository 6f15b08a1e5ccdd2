# Stand-in for ensemble code from the modelling program that calls the exporter: three models,
# each followed by the BREAK line at which the exporter splits them; probability of class 1.
model1 <- function(d) {
  max(0, min(1, 0.5 + 0.25 * (d[1] - d[2])))
}
<BREAK/>
model2 <- function(d) {
  max(0, min(1, 0.5 + 0.125 * (d[1] - d[2])))
}
<BREAK/>
model3 <- function(d) {
  max(0, min(1, (d[1] - d[2]) / 8))
}
<BREAK/>
