# Stand-in for model code from the modelling program that calls the exporter:
# one model giving the most likely class of the inputs x, y.
def gepModel(d):
    return int(d[0] > d[1])
