# Stand-in for ensemble code from the modelling program that calls the exporter: three models,
# each followed by the BREAK line at which the exporter splits them; most likely class of x, y.
def model1(d):
    return int(d[0] > d[1])
<BREAK/>
def model2(d):
    return int(d[0] + d[1] > 6)
<BREAK/>
def model3(d):
    return int(d[0] > 2 * d[1])
<BREAK/>
