# Stand-in for model code from the modelling program that calls the exporter:
# one logic model of the 0/1 inputs a, b, c.
def gepModel(d):
    return int((d[0] and d[1]) or d[2])
