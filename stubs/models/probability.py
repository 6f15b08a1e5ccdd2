# Stand-in for model code from the modelling program that calls the exporter:
# one model giving the probability of class 1 for the inputs x, y.
def gepModel(d):
    return max(0.0, min(1.0, 0.5 + 0.25 * (d[0] - d[1])))
