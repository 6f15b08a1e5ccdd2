# Stand-in for ensemble code from the modelling program that calls the exporter: three models,
# each followed by the BREAK line at which the exporter splits them; most likely class of x, y.
model1 <- function(d) {
  as.numeric(d[1] > d[2])
}
<BREAK/>
model2 <- function(d) {
  as.numeric(d[1] + d[2] > 6)
}
<BREAK/>
model3 <- function(d) {
  as.numeric(d[1] > 2 * d[2])
}
<BREAK/>
