# Stand-in for model code from the modelling program that calls the exporter:
# one model predicting the next point from the previous three, oldest first.
def gepModel(d):
    return 2 * d[2] - d[1]
