using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace JupyterNotebooksExporter.Tests
{
    /// <summary>
    /// Starts the built program the way its caller does: dotnet JupyterNotebooksExporter.dll ARGS,
    /// from the program's output folder.
    /// </summary>
    public static class Exporter
    {
        public static readonly string ProgramDir = typeof(Exporter).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "ProgramDir").Value;

        /// <summary>
        /// Returns the program's own exit code: the system keeps its low byte, so -1 comes back
        /// as 255 and is turned back into -1 here.
        /// </summary>
        public static (int ExitCode, string Output) Run(params string[] args)
        {
            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = ProgramDir, RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(Path.Combine(ProgramDir, "JupyterNotebooksExporter.dll"));
            foreach (var arg in args)
            {
                start.ArgumentList.Add(arg);
            }

            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                return ((sbyte)process.ExitCode, output);
            }
        }
    }
}
