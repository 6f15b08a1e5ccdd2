import sqlite3
import pandas as pd


def get_data(sql):
    conn = sqlite3.connect("{GEP_FILE_FULL_PATH}")
    data = pd.read_sql_query(sql, conn)
    conn.close()
    return data
