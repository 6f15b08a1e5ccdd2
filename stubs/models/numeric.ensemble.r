# Stand-in for ensemble code from the modelling program that calls the exporter: three models,
# each followed by the BREAK line at which the exporter splits them; numeric models of x, y.
model1 <- function(d) {
  d[1] + 2 * d[2]
}
<BREAK/>
model2 <- function(d) {
  d[1] * d[2]
}
<BREAK/>
model3 <- function(d) {
  d[2] + d[1] / 2
}
<BREAK/>
