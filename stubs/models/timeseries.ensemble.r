# Stand-in for ensemble code from the modelling program that calls the exporter: three models,
# each followed by the BREAK line at which the exporter splits them; each predicts the next
# point from the previous three, oldest first.
model1 <- function(d) {
  d[3] + (d[3] - d[2])
}
<BREAK/>
model2 <- function(d) {
  d[3] + (d[3] - d[1]) / 2
}
<BREAK/>
model3 <- function(d) {
  d[3] + 2 * (d[3] - d[2])
}
<BREAK/>
