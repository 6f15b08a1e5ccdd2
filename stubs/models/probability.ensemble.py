# Stand-in for ensemble code from the modelling program that calls the exporter: three models,
# each followed by the BREAK line at which the exporter splits them; probability of class 1.
def model1(d):
    return max(0.0, min(1.0, 0.5 + 0.25 * (d[0] - d[1])))
<BREAK/>
def model2(d):
    return max(0.0, min(1.0, 0.5 + 0.125 * (d[0] - d[1])))
<BREAK/>
def model3(d):
    return max(0.0, min(1.0, (d[0] - d[1]) / 8))
<BREAK/>
