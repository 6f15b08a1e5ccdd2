/*
 * Exports notebooks from stub runs and checks the results cell by cell. It covers the exact cells
 * of single-model exports in Python and R, where the run copy goes, how an ensemble model file is
 * split, and that each category, output type and model count follows its layout file. It also
 * checks which datasets are kept and the views in the deployment copy of the run. Expected text is
 * built from the template sources under src/templates, while layouts are read from the built
 * program's templates folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace JupyterNotebooksExporter.Tests
{
    public class ExportTests
    {
        private static string Template(string name)
        {
            return File.ReadAllText(Path.Combine(Exporter.ProjectDir, "src", "templates", name));
        }

        private static JsonElement Metadata(string notebook)
        {
            return JsonDocument.Parse(File.ReadAllText(notebook)).RootElement.GetProperty("metadata");
        }

        /// <summary>
        /// The cells of a single-model export of the stub function finding run, in layout order.
        /// </summary>
        private static List<(string, string)> SingleModelCells(string notebook, string extension)
        {
            // Blank lines of the stub model are dropped and every kept line gets a newline, the
            // last one included, to form the expected model cell.
            var model = File.ReadAllLines(Path.Combine(Exporter.StubsDir, "models", "numeric" + extension)).Where(l => l != string.Empty);
            // For out.ipynb this gives out.Deployment.gep in the same folder, and the helpers cell
            // must hold this full path.
            var deployment = Path.ChangeExtension(notebook, ".Deployment.gep");
            // Fourteen cells: a fixed head of eight ending with the scoring cell, then a heading
            // and a query for each of the three datasets that datasets option 2 keeps.
            return new List<(string, string)>
            {
                ("markdown", "# Stub function finding run\n"),
                ("markdown", "A small run made from the stubs.\n"),
                ("markdown", "## Model"),
                ("code", string.Concat(model.Select(l => l + "\n"))),
                ("code", Template("helpers_single" + extension).Replace("{GEP_FILE_FULL_PATH}", deployment)),
                ("markdown", "## Scoring/Inference"),
                ("markdown", "To calculate the model, please provide the 2 variable values separated by commas."),
                ("code", Template("scoring_single_model" + extension).Replace("{GEP_MODEL_NAME}", "gepModel")),
                ("markdown", "## Original Dataset"),
                ("code", "get_data(\"SELECT * FROM OriginalDataWithLabels\")"),
                ("markdown", "## Training Dataset"),
                ("code", "get_data(\"SELECT * FROM TrainingSetWithLabels\")"),
                ("markdown", "## Testing Dataset"),
                ("code", "get_data(\"SELECT * FROM TestingSetWithLabels\")")
            };
        }

        [Fact]
        public void SingleModelExportInPython()
        {
            var (exitCode, notebook) = Exporter.Export("function_finding", "numeric.py", "0");

            Assert.Equal(0, exitCode);
            // Whole lists of type and source are compared, so an extra, missing or reordered cell
            // fails as well.
            Assert.Equal(SingleModelCells(notebook, ".py"), Exporter.Cells(notebook));
            Assert.Equal("python3", Metadata(notebook).GetProperty("kernelspec").GetProperty("name").GetString());
            Assert.False(File.Exists(Path.ChangeExtension(notebook, ".py")));

            // Only the original view carries Record_Id, and the testing view holds three rows
            // here.
            var deployment = Path.ChangeExtension(notebook, ".Deployment.gep");
            Assert.Equal("Record_Id|x|y|z\n1|1.0|2.0|3.0\n", Exporter.Query(deployment, "SELECT * FROM OriginalDataWithLabels LIMIT 1"));
            Assert.Equal("x|y|z\n1.0|2.0|3.0\n", Exporter.Query(deployment, "SELECT * FROM TrainingSetWithLabels LIMIT 1"));
            Assert.Equal("x|y|z\n1.5|2.5|5.25\n2.5|1.5|6.25\n3.5|0.5|5.25\n", Exporter.Query(deployment, "SELECT * FROM TestingSetWithLabels"));
        }

        [Fact]
        public void SingleModelExportInR()
        {
            var (exitCode, notebook) = Exporter.Export("function_finding", "numeric.r", "1");

            Assert.Equal(0, exitCode);
            Assert.Equal(SingleModelCells(notebook, ".r"), Exporter.Cells(notebook));
            Assert.Equal("ir", Metadata(notebook).GetProperty("kernelspec").GetProperty("name").GetString());
            Assert.Equal("R", Metadata(notebook).GetProperty("language_info").GetProperty("name").GetString());
        }

        [Fact]
        public void NotebookPathWithNoExtensionGetsTheRunCopyBesideIt()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(folder, "notebooks"));
            // sqlite3 reads the stub SQL from standard input and writes run.gep in the folder;
            // every path given to the exporter below is relative to that folder.
            Exporter.Start("sqlite3", folder, File.ReadAllText(Path.Combine(Exporter.StubsDir, "function_finding.sql")), "run.gep");
            File.Copy(Path.Combine(Exporter.StubsDir, "models", "numeric.py"), Path.Combine(folder, "model.py"));

            // The notebook path has no extension: the cells are read from the file out itself, and
            // the run copy must appear as out.Deployment.gep beside it.
            var (exitCode, _) = Exporter.RunIn(folder, "0", "notebooks/out", "run.gep", "gepModel", "model.py", "0", "2", "1", "gepModel");

            Assert.Equal(0, exitCode);
            Assert.Contains("get_data(\"SELECT * FROM TestingSetWithLabels\")", Exporter.Cells(Path.Combine(folder, "notebooks", "out")).Last().Source);
            Assert.True(File.Exists(Path.Combine(folder, "notebooks", "out.Deployment.gep")));
        }

        [Fact]
        public void EnsembleExportSplitsTheModelsAndFillsTheModelLists()
        {
            // Three sections split by <BREAK/>: two models, each defining its own
            // TransformCategoricalInputs, then text after the last break that must not reach the
            // notebook.
            var model = Path.Combine(Directory.CreateTempSubdirectory().FullName, "ensemble.py");
            File.WriteAllText(model, string.Join("\n",
                "def TransformCategoricalInputs(d):", "    return d", "def m1(d):", "    return TransformCategoricalInputs(d)[0]", "<BREAK/>",
                "def TransformCategoricalInputs(d):", "    return d", "def m2(d):", "    return TransformCategoricalInputs(d)[1]", "<BREAK/>",
                "def after_the_last_break(d):", "    return 0"));

            // The model is a full path, so Export copies this file and not a stub; the two names
            // make the model count 2.
            var (exitCode, notebook) = Exporter.Export("function_finding", model, "0", names: "m1,m2");

            Assert.Equal(0, exitCode);
            var cells = Exporter.Cells(notebook).Select(c => c.Source).ToList();
            Assert.Equal("## Models", cells[2]);
            // Both the definition and the call of TransformCategoricalInputs get the section's
            // zero-based index as a suffix, so the two model cells no longer define the same name.
            Assert.Equal("def TransformCategoricalInputs_0(d):\n    return d\ndef m1(d):\n    return TransformCategoricalInputs_0(d)[0]\n", cells[3]);
            Assert.Equal("def TransformCategoricalInputs_1(d):\n    return d\ndef m2(d):\n    return TransformCategoricalInputs_1(d)[1]\n", cells[4]);
            Assert.Equal("## Ensemble Evaluation", cells[5]);
            // The model lists are filled from the names in the given order, once as quoted names
            // and once as calls on data.
            Assert.Contains("zip([\"m1\",\"m2\"], [safe_run_model(m1,data),safe_run_model(m2,data)])", cells[7]);
            Assert.Contains("pd.Series([m1(data),m2(data)], index=[\"m1\",\"m2\"]", cells[12]);
            // && binds tighter than ||, so a cell fails when it holds both a brace and LIST_, or
            // when it holds any text from after the last break.
            Assert.DoesNotContain(cells, c => c.Contains("{") && c.Contains("LIST_") || c.Contains("after_the_last_break"));
        }

        /// <summary>
        /// The notebook follows the layout that Args.GetNotebookStructurePath picks: each cell
        /// matches its entry, with any text in place of a placeholder.
        /// </summary>
        [Theory]
        [InlineData("function_finding", "", "0", "gepModel", "default")]
        [InlineData("logic_synthesis", "", "0", "gepModel", "ls")]
        [InlineData("time_series", "", "0", "gepModel", "timeseries")]
        [InlineData("function_finding", "", "0", "model1,model2,model3", "default.ensemble")]
        [InlineData("classification", "", "0", "model1,model2,model3", "raw.ensemble")]
        [InlineData("classification", "", "1", "model1,model2,model3", "probability.ensemble")]
        [InlineData("classification", "", "2", "model1,model2,model3", "classification.ensemble")]
        [InlineData("classification", "UPDATE RunParameters SET intvalue = 4 WHERE element = 'ProblemCategory';", "2", "model1,model2,model3", "classification.ensemble")]
        [InlineData("logic_synthesis", "", "0", "model1,model2,model3", "ls.ensemble")]
        [InlineData("time_series", "", "0", "model1,model2,model3", "timeseries.ensemble")]
        public void ExportFollowsTheLayoutForTheCategoryOutputTypeAndModelCount(string run, string sql, string outputType, string names, string layout)
        {
            // A count above one also picks the stub ensemble model file.
            var modelCount = names.Split(',').Length;
            var (exitCode, notebook) = Exporter.Export(run, modelCount > 1 ? "numeric.ensemble.py" : "numeric.py", "0", outputType, names: names, sql: sql);
            Assert.Equal(0, exitCode);

            var cells = Exporter.Cells(notebook);
            var index = 0;
            using (var json = JsonDocument.Parse(File.ReadAllText(Path.Combine(Exporter.ProgramDir, "templates", $"python.structure.{layout}.json"))))
            {
                foreach (var entry in json.RootElement.EnumerateArray())
                {
                    // A generated entry stands for one cell per model, so with
                    // model1,model2,model3 the index moves by 3 and those cells are not matched.
                    if (entry.GetProperty("is_generated").GetBoolean())
                    {
                        index += modelCount;
                        continue;
                    }

                    // A run-parameter entry gets its text from the run, so its cell is skipped
                    // here but still counted.
                    if (!entry.GetProperty("is_run_parameter").GetBoolean())
                    {
                        var text = string.Concat(entry.GetProperty("contents").EnumerateArray().Select(l => l.GetString()));
                        // Regex.Escape turns {X} into \{X} and leaves the closing brace as is.
                        // That escaped form becomes .* so any text may fill a placeholder: "Hello
                        // {X}!" gives Hello\ .*!.
                        var pattern = Regex.Replace(Regex.Escape(text), @"\\\{[A-Z_]+}", ".*");
                        // Singleline lets .* span line breaks, and the anchors make the pattern
                        // cover the whole cell.
                        Assert.Matches(new Regex("^" + pattern + "$", RegexOptions.Singleline), cells[index].Source);
                    }

                    index++;
                }
            }

            // This count catches any cells after the last layout entry, which the loop never
            // reaches.
            Assert.Equal(index, cells.Count);
        }

        /// <summary>
        /// Option values 0 to 4 keep the listed datasets in order: 2 keeps all three and 4 keeps
        /// none.
        /// </summary>
        [Theory]
        [InlineData("0", "Training")]
        [InlineData("1", "Testing")]
        [InlineData("2", "Original", "Training", "Testing")]
        [InlineData("3", "Original")]
        [InlineData("4")]
        public void DatasetsToDeployKeepTheirHeadingsAndQueries(string datasets, params string[] kept)
        {
            var (exitCode, notebook) = Exporter.Export("function_finding", "numeric.py", "0", datasets: datasets);

            Assert.Equal(0, exitCode);
            // The original table is OriginalDataWithLabels, while the others insert Set, as in
            // TrainingSetWithLabels.
            var expected = kept.SelectMany(d => new[]
            {
                $"## {d} Dataset",
                $"get_data(\"SELECT * FROM {(d == "Original" ? "OriginalData" : d + "Set")}WithLabels\")"
            });
            // The first eight cells are the fixed head up to the scoring cell, so everything after
            // it must be exactly the kept pairs.
            Assert.Equal(expected, Exporter.Cells(notebook).Skip(8).Select(c => c.Source));
        }

        [Fact]
        public void ViewsQuoteALabelHoldingADoubleQuote()
        {
            // The column with Id 0 is relabelled my"x; the views must still build and show that
            // label as the column name.
            var (exitCode, notebook) = Exporter.Export("function_finding", "numeric.py", "0",
                sql: "UPDATE DataSetColumn SET OriginalLabel = 'my\"x' WHERE Id = 0;");

            Assert.Equal(0, exitCode);
            var deployment = Path.ChangeExtension(notebook, ".Deployment.gep");
            Assert.Equal("Record_Id|my\"x|y|z\n1|1.0|2.0|3.0\n", Exporter.Query(deployment, "SELECT * FROM OriginalDataWithLabels LIMIT 1"));
            Assert.Equal("my\"x|y|z\n1.5|2.5|5.25\n", Exporter.Query(deployment, "SELECT * FROM TestingSetWithLabels LIMIT 1"));
        }

        [Fact]
        public void TimeSeriesViewTakesTheLabelWithTheHighestIdAndTheEmbeddingDimension()
        {
            // Sales, with Id 2, is inserted before Other, with Id 1, so the view must choose by Id
            // and not by insertion order.
            var (exitCode, notebook) = Exporter.Export("time_series", "timeseries.py", "0",
                sql: "INSERT INTO DataSetLabels VALUES (2, 'Sales'), (1, 'Other'); UPDATE RunParameters SET intvalue = 5 WHERE element = 'tsEmbeddDim';");

            Assert.Equal(0, exitCode);
            Assert.Equal("Sales\n1.0\n", Exporter.Query(Path.ChangeExtension(notebook, ".Deployment.gep"), "SELECT * FROM TimeSeries LIMIT 1"));
            // The embedding dimension of 5 shows up as the number of earlier data points the
            // prompt asks for.
            Assert.Contains(Exporter.Cells(notebook), c => c.Source == "To predict the next value in the series, please provide the previous 5 data points of the time series separated by commas.");
        }
    }
}
