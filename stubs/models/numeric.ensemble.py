# Stand-in for ensemble code from the modelling program that calls the exporter: three models,
# each followed by the BREAK line at which the exporter splits them; numeric models of x, y.
def model1(d):
    return d[0] + 2 * d[1]
<BREAK/>
def model2(d):
    return d[0] * d[1]
<BREAK/>
def model3(d):
    return d[1] + d[0] / 2
<BREAK/>
