using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace JupyterNotebooksExporter.Tests
{
    /// <summary>
    /// Starts the built program the way its caller does, dotnet JupyterNotebooksExporter.dll ARGS
    /// from the program's output folder, on run files and models made from stubs/.
    /// </summary>
    public static class Exporter
    {
        public static readonly string ProjectDir = Metadata("ProjectDir");
        public static readonly string ProgramDir = Path.Combine(ProjectDir, "src", "bin", Metadata("Configuration"), "net10.0");
        public static readonly string StubsDir = Path.Combine(ProjectDir, "stubs");

        private static string Metadata(string key)
        {
            return typeof(Exporter).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == key).Value;
        }

        /// <summary>
        /// Returns the program's own exit code: the system keeps its low byte, so -1 comes back
        /// as 255 and is turned back into -1 here. Standard error follows standard output.
        /// </summary>
        public static (int ExitCode, string Output) Start(string program, string folder, string input, params string[] args)
        {
            var start = new ProcessStartInfo(program)
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.Environment["MPLBACKEND"] = "Agg";
            foreach (var arg in args)
            {
                start.ArgumentList.Add(arg);
            }

            using (var process = Process.Start(start))
            {
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                return ((sbyte)process.ExitCode, output);
            }
        }

        public static (int ExitCode, string Output) Run(params string[] args)
        {
            return RunIn(ProgramDir, args);
        }

        public static (int ExitCode, string Output) RunIn(string folder, params string[] args)
        {
            return Start("dotnet", folder, string.Empty, args.Prepend(Path.Combine(ProgramDir, "JupyterNotebooksExporter.dll")).ToArray());
        }

        /// <summary>
        /// Makes run.gep in a new folder from a stub's SQL and the extra SQL, and exports
        /// out.ipynb from it and a copy of a stub model (or of the model file at a full path).
        /// The model count is the number of names.
        /// </summary>
        public static (int ExitCode, string Notebook) Export(string run, string model, string language, string outputType = "0",
            string datasets = "2", string names = "gepModel", string sql = "")
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var runFile = Path.Combine(folder, "run.gep");
            Start("sqlite3", folder, File.ReadAllText(Path.Combine(StubsDir, run + ".sql")) + sql, runFile);
            var modelFile = Path.Combine(folder, Path.GetFileName(model));
            File.Copy(Path.Combine(StubsDir, "models", model), modelFile);

            var notebook = Path.Combine(folder, "out.ipynb");
            var modelNames = names.Split(',');
            var result = Run(language, notebook, runFile, modelNames[0], modelFile, outputType, datasets,
                modelNames.Length.ToString(), names);
            return (result.ExitCode, notebook);
        }

        /// <summary>
        /// Runs a query on a run file with sqlite3 and returns the rows, the column names first.
        /// </summary>
        public static string Query(string runFile, string sql)
        {
            return Start("sqlite3", Path.GetDirectoryName(runFile), string.Empty, "-header", runFile, sql).Output;
        }

        /// <summary>
        /// The notebook's cells in order, each as its type and its joined source.
        /// </summary>
        public static List<(string Type, string Source)> Cells(string notebook)
        {
            using (var json = JsonDocument.Parse(File.ReadAllText(notebook)))
            {
                return json.RootElement.GetProperty("cells").EnumerateArray()
                    .Select(c => (c.GetProperty("cell_type").GetString(),
                        string.Concat(c.GetProperty("source").EnumerateArray().Select(l => l.GetString()))))
                    .ToList();
            }
        }
    }
}
