# Stand-in for ensemble code from the modelling program that calls the exporter: three models,
# each followed by the BREAK line at which the exporter splits them; logic models of a, b, c.
model1 <- function(d) {
  as.numeric(d[1] & d[2])
}
<BREAK/>
model2 <- function(d) {
  as.numeric(d[1] | d[3])
}
<BREAK/>
model3 <- function(d) {
  as.numeric(xor(d[1], d[2]))
}
<BREAK/>
