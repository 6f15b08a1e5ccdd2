# Stand-in for model code from the modelling program that calls the exporter:
# one numeric model of the inputs x, y.

def gepModel(d):
    return d[0] * d[1] + d[0]
