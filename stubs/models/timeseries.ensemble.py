# Stand-in for ensemble code from the modelling program that calls the exporter: three models,
# each followed by the BREAK line at which the exporter splits them; each predicts the next
# point from the previous three, oldest first.
def model1(d):
    return d[2] + (d[2] - d[1])
<BREAK/>
def model2(d):
    return d[2] + (d[2] - d[0]) / 2
<BREAK/>
def model3(d):
    return d[2] + 2 * (d[2] - d[1])
<BREAK/>
