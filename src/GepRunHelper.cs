/*
 * Reads single values from the SQLite database inside a gep file: text and integer run parameters
 * keyed by element name, and a count taken from the DataSetColumn table. Each path-based method
 * opens and disposes its own connection per call, so repeated lookups reopen the file; the
 * connection overload reuses one that the caller opened and still owns.
 */
using System.Data.SQLite;

namespace JupyterNotebooksExporter
{
    internal static class GepRunHelper
    {
        /// <summary>
        /// Throws NullReferenceException when no row matches, because ExecuteScalar then returns
        /// null.
        /// </summary>
        public static string GetRunParameterString(string gepFilePath, string elementName)
        {
            using (var conn = new SQLiteConnection($"Data Source={gepFilePath};Version=3;"))
            {
                conn.Open();

                using (var cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "SELECT longtextvalue FROM RunParameters WHERE element=@element";
                    cmd.Parameters.AddWithValue("@element", elementName);
                    return cmd.ExecuteScalar().ToString();

                }
            }
        }

        /// <summary>
        /// Neither opens nor disposes con; the caller must pass it already open.
        /// </summary>
        public static string GetRunParameterString(SQLiteConnection con, string elementName)
        {
                using (var cmd = new SQLiteCommand(con))
                {
                    cmd.CommandText = "SELECT longtextvalue FROM RunParameters WHERE element=@element";
                    cmd.Parameters.AddWithValue("@element", elementName);
                    return cmd.ExecuteScalar().ToString();

                }
        }

        public static int GetRunParameterInt(string gepFilePath, string elementName)
        {
            using (var conn = new SQLiteConnection($"Data Source={gepFilePath};Version=3;"))
            {
                conn.Open();

                using (var cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = "SELECT intvalue FROM RunParameters WHERE element=@element";
                    cmd.Parameters.AddWithValue("@element", elementName);
                    // Convert.ToInt32 turns a missing row (null) into 0.
                    return System.Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }

        public static int GetRunVariableCount(string gepFilePath)
        {
            using (var conn = new SQLiteConnection($"Data Source={gepFilePath};Version=3;"))
            {
                conn.Open();

                using (var cmd = new SQLiteCommand(conn))
                {
                    // Example: five rows in DataSetColumn give 4; an empty table gives -1.
                    cmd.CommandText = $"SELECT COUNT(*) - 1 FROM DataSetColumn";
                    return System.Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }
    }
}
