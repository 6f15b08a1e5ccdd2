/*
 * Checks the templates from both ends. GENERATE must rebuild the layout files from the template
 * sources in a scratch folder. Notebooks exported from stub runs in Python and R must run as
 * scripts and print the expected scores for single models and ensembles.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace JupyterNotebooksExporter.Tests
{
    public class TemplateTests
    {
        [Fact]
        public void GenerateWritesTheLayoutsFromTheSources()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var templates = Directory.CreateDirectory(Path.Combine(folder, "templates")).FullName;
            // Only the sources are copied, not the .cs files next to them; the program then runs
            // with this folder as its working directory.
            foreach (var source in Directory.GetFiles(Path.Combine(Exporter.ProjectDir, "src", "templates")).Where(f => !f.EndsWith(".cs")))
            {
                File.Copy(source, Path.Combine(templates, Path.GetFileName(source)));
            }

            // The sum of the entry counts, 296, modulo 256.
            Assert.Equal(40, Exporter.RunIn(folder, "GENERATE").ExitCode);
            // Twenty-two layout files must be written into the copied templates folder.
            Assert.Equal(22, Directory.GetFiles(templates, "*.structure.*.json").Length);

            using (var layout = JsonDocument.Parse(File.ReadAllText(Path.Combine(templates, "python.structure.default.json"))))
            {
                // The content lines of the helpers entry must join back into the exact text of
                // helpers_single.py.
                var helpers = layout.RootElement.EnumerateArray().Single(e => e.GetProperty("name").GetString() == "helpers");
                Assert.Equal(File.ReadAllText(Path.Combine(templates, "helpers_single.py")),
                    string.Concat(helpers.GetProperty("contents").EnumerateArray().Select(l => l.GetString())));
            }
        }

        /// <summary>
        /// Joins the code cells of an exported notebook into one script, runs it with the scoring
        /// values on standard input and checks what the stub models give on them.
        /// </summary>
        [Theory]
        [InlineData("function_finding", "numeric", "0", "gepModel", "1.5,2.5", "gepModel: 5.25")]
        [InlineData("logic_synthesis", "logic", "0", "gepModel", "1,0,0", "gepModel: 0")]
        [InlineData("time_series", "timeseries", "0", "gepModel", "1,1.5,2.5", "gepModel: 3.5")]
        [InlineData("function_finding", "numeric.ensemble", "0", "model1,model2,model3", "1.5,2.5", "Mean: 4.5|Median: 3.75")]
        [InlineData("logic_synthesis", "logic.ensemble", "0", "model1,model2,model3", "1,0,0", "Majority: 1")]
        [InlineData("classification", "class.ensemble", "2", "model1,model2,model3", "3,2", "Majority: 0")]
        [InlineData("classification", "probability.ensemble", "1", "model1,model2,model3", "3,2", "Mean: 0.5|Median: 0.625")]
        [InlineData("time_series", "timeseries.ensemble", "0", "model1,model2,model3", "1,1.5,2.5", "Mean: 3.75|Median: 3.5")]
        public void ExportedNotebookRunsAndScores(string run, string model, string outputType, string names, string values, string expected)
        {
            // Each row is exported twice, in its own new folder each time: as Python with the .py
            // stub and as R with the .r stub.
            foreach (var (language, extension) in new[] { ("0", ".py"), ("1", ".r") })
            {
                var (exitCode, notebook) = Exporter.Export(run, model + extension, language, outputType, "2", names);
                Assert.Equal(0, exitCode);

                var script = Path.ChangeExtension(notebook, extension);
                // In a non-interactive Rscript session, readline does not wait for input, so it is
                // redefined to read one line from standard input.
                File.WriteAllText(script, (language == "1" ? "readline <- function(prompt = \"\") readLines(file(\"stdin\"), n = 1)\n" : "")
                    + string.Join("\n", Exporter.Cells(notebook).Where(c => c.Type == "code").Select(c => c.Source)));
                // The values are sent with a trailing newline; for numeric with 1.5,2.5 the stub
                // model must print gepModel: 5.25.
                var result = Exporter.Start(language == "0" ? "/usr/bin/python3" : "Rscript", Path.GetDirectoryName(notebook), values + "\n", script);

                Assert.True(result.ExitCode == 0, result.Output);
                // Each |-separated part only has to appear somewhere in the output, so Mean:
                // 4.5|Median: 3.75 checks two separate lines.
                foreach (var line in expected.Split('|'))
                {
                    Assert.Contains(line, result.Output);
                }
            }
        }
    }
}
