import math
import sqlite3
import pandas as pd
import matplotlib.pyplot as plt


def get_data(sql):
    conn = sqlite3.connect("{GEP_FILE_FULL_PATH}")
    data = pd.read_sql_query(sql, conn)
    conn.close()
    return data


def safe_run_model(model, data):
    outputs = []
    for row in data.itertuples(index=False):
        try:
            outputs.append(float(model(list(row))))
        except Exception:
            outputs.append(math.nan)
    return outputs
