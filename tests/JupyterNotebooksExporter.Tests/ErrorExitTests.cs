/*
 * Checks the exit codes and messages for bad input: no arguments, a missing model or run file, an
 * Octave language or a non-numeric option. In the last three cases no notebook may be written.
 */
using System.IO;
using Xunit;

namespace JupyterNotebooksExporter.Tests
{
    public class ErrorExitTests
    {
        [Fact]
        public void ErrorExitsGiveTheDocumentedCodes()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var model = Path.Combine(folder, "model.py");
            var run = Path.Combine(folder, "run.gep");
            var notebook = Path.Combine(folder, "out.ipynb");
            File.WriteAllText(model, "def m(d):\n    return d[0]\n");
            File.WriteAllText(run, string.Empty);

            Assert.Equal(-1, Exporter.Run().ExitCode);

            // Only the model path is wrong here, and only the run path in the next call, so each
            // message comes from a single failing check.
            var missingModel = Exporter.Run("0", notebook, run, "m", model + ".missing", "0", "2", "1", "m");
            Assert.Equal(-1, missingModel.ExitCode);
            Assert.Contains("Model file not found", missingModel.Output);

            var missingRun = Exporter.Run("0", notebook, run + ".missing", "m", model, "0", "2", "1", "m");
            Assert.Equal(-2, missingRun.ExitCode);
            Assert.Contains("Gep file not found", missingRun.Output);
            Assert.False(File.Exists(notebook));
        }

        [Theory]
        [InlineData("2", "0")]
        [InlineData("0", "x")]
        public void OctaveOrANonNumericOptionEndsInMinus50WithNoNotebook(string language, string outputType)
        {
            var (exitCode, notebook) = Exporter.Export("function_finding", "numeric.py", language, outputType);

            // The system hands back -50 as 206, and Start turns it back into -50.
            Assert.Equal(-50, exitCode);
            Assert.False(File.Exists(notebook));
        }
    }
}
