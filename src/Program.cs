/*
 * Exports a trained model and its gep database into a Jupyter notebook file. When the first
 * argument is GENERATE, Main instead runs the template generators. Otherwise it parses Args and
 * checks the input files. It then copies the gep file beside the notebook, builds labelled dataset
 * views in the copy, loads the template entries for the run's problem category and turns each
 * entry into a markdown or code cell. Placeholders are filled from Args, the copied file path and
 * the original gep file, and the model file is deleted only after the notebook is written. Return
 * codes are 0 for success, -1 or -2 for missing input and -50 for any exception.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using JupyterNotebooksExporter.Jupyter;
using JupyterNotebooksExporter.templates;
using Newtonsoft.Json;
using NLog;

namespace JupyterNotebooksExporter
{
    internal class Program
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private static int Main(string[] args)
        {
            // No arguments returns -1, the same code used for a missing model file.
            if (args.Length == 0)
            {
                return -1;
            }

            // Returns the sum of the values from twenty template calls, one per structure kind for
            // Python and for R; no other argument is read.
            if (args[0] == "GENERATE")
            {
                return Entry.CreateModelStructure("python", "py")
                       + Entry.CreateModelStructure("r", "r")
                       + Entry.CreateModelTimeSeriesStructure("python","py")
                       + Entry.CreateModelTimeSeriesStructure("r","r")
                       + Entry.CreateModelLogicSynthesisStructure("python","py")
                       + Entry.CreateModelLogicSynthesisStructure("r","r")
                       + Entry.CreateEnsembleLogicSynthesisStructure("python","py")
                       + Entry.CreateEnsembleLogicSynthesisStructure("r","r")
                       + Entry.CreateModelClassificationStructure("python","py")
                       + Entry.CreateModelClassificationStructure("r","r")
                       + Entry.CreateEnsembleStructure("python", "py")
                       + Entry.CreateEnsembleStructure("r","r")
                       + Entry.CreateEnsembleTimeSeriesStructure("python","py")
                       + Entry.CreateEnsembleTimeSeriesStructure("r","r")
                       + Entry.CreateEnsembleRawStructure("python","py")
                       + Entry.CreateEnsembleRawStructure("r","r")
                       + Entry.CreateEnsembleClassificationStructure("python","py")
                       + Entry.CreateEnsembleClassificationStructure("r","r")
                       + Entry.CreateEnsembleProbabilityStructure("python","py")
                       + Entry.CreateEnsembleProbabilityStructure("r","r");
            }

            // Everything below runs inside this try, so any exception, including Init's parsing
            // errors, is logged and turned into -50.
            try
            {
                Logger.Info(string.Join( " ", args));

                var argsObj = new Args();
                argsObj.Init(args);

                // Only the out code is used; it stays 0 when both the model and gep files exist.
                ArgumentsAreValid(argsObj, out var result);

                if (result != 0)
                {
                    return result;
                }

                // The copy sits next to the notebook and is used for the views and the
                // {GEP_FILE...} placeholders, while run parameters and the problem category are
                // still read from the original gep file.
                string finalGepFilePath = CopyGepFileToTheOutputFolder(argsObj);

                var gepModelJsonString = File.ReadAllText(argsObj.ModelPath);
                Logger.Info("Model length is " + gepModelJsonString.Length);

                // This integer run parameter selects both the dataset views and the template file.
                var problemCategory = (ProblemCategoryEnum)GepRunHelper.GetRunParameterInt(argsObj.GepFilePath, "ProblemCategory");
                
                CreateDatasetViews(finalGepFilePath, problemCategory);

                List<Entry> structure = LoadNotebookStructure(argsObj, problemCategory);

                var notebook = new JupyterNotebook();

                foreach (var entry in structure)
                {
                    // Entries marked for processing get their placeholders filled element by
                    // element; others keep their contents as they are.
                    var contents = entry.ProcessContents ? ReplaceItemsInContents(entry, argsObj, finalGepFilePath) : entry.Contents;

                    // The checks run in this order, so an entry with several flags is handled by
                    // the first one that matches.
                    if (entry.IsMarkdown)
                    {
                        notebook.Cells.Add(CreateMarkdownCell(contents));
                    }
                    else if (entry.IsRunParameter)
                    {
                        // The entry name is a RunParameters element whose text becomes a markdown
                        // cell, headed by Style '#' marks.
                        AddRunParameter(argsObj.GepFilePath, entry.Name, entry.Style, notebook);
                    }
                    else if (entry.IsGenerated)
                    {
                        // Only the generated entry named 'model' produces cells; any other
                        // generated name adds nothing.
                        if (entry.Name == "model")
                        {
                            if (argsObj.IsEnsemble)
                            {
                                CreateEnsembleCodeCells(argsObj, notebook);
                            }
                            else
                            {
                                // A single model's whole file text becomes one code cell.
                                CreateCodeCell(gepModelJsonString, notebook);
                            }
                        }
                    }
                    else
                    {

                        if (entry.IsCode)
                        {
                            // Code entries add no cell for languages other than Python and R.
                            switch (argsObj.Language)
                            {
                                case Args.JupyterLanguageEnum.Python:
                                    CreateCodeCell(contents, notebook);
                                    break;
                                case Args.JupyterLanguageEnum.R:
                                    CreateRCell(contents, notebook);
                                    break;
                            }
                        }
                        else
                        {
                            notebook.Cells.Add(CreateMarkdownCell(contents));
                        }
                    }
                    
                }

                // For any language other than Python or R this throws after all cells are built,
                // so Main returns -50 without writing the notebook.
                switch (argsObj.Language)
                {
                    case Args.JupyterLanguageEnum.Python:
                        notebook.Metadata = new Metadata()
                        {
                            KernelSpec = new PythonKernelSpec(),
                            LanguageInfo = new PythonLanguageInfo(),
                        };
                        break;
                    case Args.JupyterLanguageEnum.R:
                        notebook.Metadata = new Metadata()
                        {
                            KernelSpec = new RLanguageKernelSpec(),
                            LanguageInfo = new RLanguageInfo(),
                        };
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                File.WriteAllText(argsObj.JupyterNotebookPath, JsonConvert.SerializeObject(notebook, Formatting.Indented));

                // The model file is removed only after a successful write; an earlier failure
                // leaves it in place.
                if (File.Exists(argsObj.ModelPath))
                {
                    File.Delete(argsObj.ModelPath);
                }
                
                return 0;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return -50;
            }
        }

        /// <summary>
        /// Loads the template entries, then trims dataset entries by DataSetsToDeploy. None drops
        /// all of them and All keeps them all. Training, Testing or OriginalData keep only the two
        /// entries named for that set, such as 'training_dataset' and 'training_dataset_name'.
        /// Non-dataset entries are always kept.
        /// </summary>
        private static List<Entry> LoadNotebookStructure(Args argsObj, ProblemCategoryEnum problemCategory)
        {
            var structure = Entry.LoadStructure(argsObj.GetNotebookStructurePath(problemCategory, argsObj.IsEnsemble, argsObj.OutputType));

            if (argsObj.DataSetsToDeploy == Args.DataSetsToDeployEnum.None)
            {
                // Walks backward so that RemoveAt does not shift entries that are still to be
                // checked.
                for (var i = structure.Count - 1; i >= 0; i--)
                {
                    if (structure[i].IsDataSet)
                    {
                        structure.RemoveAt(i);
                    }
                }

                return structure;
            }

            if (argsObj.DataSetsToDeploy != Args.DataSetsToDeployEnum.All)
            {
                for (var i = structure.Count - 1; i >= 0; i--)
                {
                    var entry = structure[i];

                    if (entry.IsDataSet)
                    {
                        // Example: with Testing, an entry named 'training_dataset' is passed over
                        // by the first two branches, whose set does not match, and is removed by
                        // the third.
                        if (argsObj.DataSetsToDeploy == Args.DataSetsToDeployEnum.OriginalData &&
                            entry.Name != "original_dataset" && entry.Name != "original_dataset_name")
                        {
                            structure.RemoveAt(i);
                        }
                        else if (argsObj.DataSetsToDeploy == Args.DataSetsToDeployEnum.Training &&
                            entry.Name != "training_dataset" && entry.Name != "training_dataset_name")
                        {
                            structure.RemoveAt(i);
                        }
                        else if (argsObj.DataSetsToDeploy == Args.DataSetsToDeployEnum.Testing &&
                                    entry.Name != "testing_dataset" && entry.Name != "testing_dataset_name")
                            {
                                structure.RemoveAt(i);
                            }

                    }
                }
            }

            return structure;
        }

        /// <summary>
        /// Wraps a value in double quotes for use as an SQLite identifier and doubles any quote
        /// inside it: a"b becomes "a""b".
        /// </summary>
        private static string QuoteIdentifier(object name)
        {
            return "\"" + Convert.ToString(name).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Rebuilds views in the copied gep database that expose data columns under their labels.
        /// Time-series runs get one TimeSeries view over TestingSet. Every other category gets
        /// OriginalDataWithLabels, plus TrainingSetWithLabels and TestingSetWithLabels, which join
        /// it to the training and testing row lists.
        /// </summary>
        private static void CreateDatasetViews(string gepFilePath, ProblemCategoryEnum problemCategory)
        {
            if (problemCategory == ProblemCategoryEnum.TimeSeries)
            {
                using (var conn = new SQLiteConnection($"Data Source={gepFilePath};Version=3;"))
                {
                    conn.Open();

                    string mergedColumns;

                    using (var cmd = new SQLiteCommand(conn))
                    {
                        // Only the label with the highest Id is used; with no label rows the
                        // column keeps the name d0.
                        cmd.CommandText = $"SELECT label FROM DataSetLabels ORDER BY Id DESC LIMIT 1";
                        using (var reader = cmd.ExecuteReader())
                        {
                            mergedColumns = reader.Read() ? $"d0 AS {QuoteIdentifier(reader[0])}" : "d0";
                        }
                    }

                    using (var cmd = new SQLiteCommand(conn))
                    {

                        // Each view is dropped first because CREATE VIEW fails when a view of that
                        // name already exists.
                        cmd.CommandText = $"DROP VIEW IF EXISTS TimeSeries";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = $"CREATE VIEW TimeSeries AS SELECT {mergedColumns} FROM TestingSet";
                        cmd.ExecuteScalar();

                    }
                }

                return;
            }

            using (var conn = new SQLiteConnection($"Data Source={gepFilePath};Version=3;"))
            {
                conn.Open();

                var originalLabelsCsv = string.Empty;
                var trainingTestingLabelsCsv = string.Empty;
                var counter = 0;

                using (var cmd = new SQLiteCommand(conn))
                {
                    // The counter pairs the n-th label in Id order with column d{n}, so the label
                    // order must match the column numbering.
                    cmd.CommandText = $"SELECT OriginalLabel FROM DataSetColumn ORDER BY Id";

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Example: labels x and y give 'd0 AS "x",d1 AS "y",' and
                            // 'ODS."x",ODS."y",'; the trailing comma is trimmed when the SQL is
                            // built.
                            originalLabelsCsv += $"d{counter} AS {QuoteIdentifier(reader[0])},";
                            trainingTestingLabelsCsv += $"ODS.{QuoteIdentifier(reader[0])},";
                            counter++;
                        }
                    }
                }

                using (var cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = $"DROP VIEW IF EXISTS OriginalDataWithLabels";
                    cmd.ExecuteNonQuery();
                    // The row column is exposed as Record_Id, which the two views below join on.
                    cmd.CommandText = $"CREATE VIEW OriginalDataWithLabels AS SELECT row AS Record_Id, {originalLabelsCsv.TrimEnd(",".ToCharArray())} FROM OriginalData";
                    cmd.ExecuteScalar();

                    cmd.CommandText = $"DROP VIEW IF EXISTS TrainingSetWithLabels";
                    cmd.ExecuteNonQuery();
                    // The inner join keeps only the labelled original rows whose row number
                    // appears in TrainingSet.
                    cmd.CommandText = $"CREATE VIEW TrainingSetWithLabels AS SELECT {trainingTestingLabelsCsv.TrimEnd(",".ToCharArray())} FROM OriginalDataWithLabels ODS INNER JOIN TrainingSet TS ON ODS.Record_Id = TS.row";
                    cmd.ExecuteScalar();
                    
                    cmd.CommandText = $"DROP VIEW IF EXISTS TestingSetWithLabels";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = $"CREATE VIEW TestingSetWithLabels AS SELECT {trainingTestingLabelsCsv.TrimEnd(",".ToCharArray())} FROM OriginalDataWithLabels ODS INNER JOIN TestingSet TS ON ODS.Record_Id = TS.row";
                    cmd.ExecuteScalar();
                }
            }

        }

        /// <summary>
        /// Returns a new list, leaving entry.Contents unchanged.
        /// </summary>
        private static List<string> ReplaceItemsInContents(Entry entry, Args argsObj, string finalGepFilePath)
        {
            var list = new List<string>();

            foreach (var content in entry.Contents)
            {
                list.Add(ReplaceItemInString(argsObj, finalGepFilePath, content));
            }

            return list;
        }

        /// <summary>
        /// Every occurrence of each placeholder is replaced. VARIABLE_COUNT and EMBEDDING_DIMENSION
        /// query the original gep file again for each line that contains them.
        /// </summary>
        private static string ReplaceItemInString(Args argsObj, string finalGepFilePath, string content)
        {
            if (content.Contains("{VARIABLE_COUNT}"))
            {
                var variableCount = GepRunHelper.GetRunVariableCount(argsObj.GepFilePath);
                content = content.Replace("{VARIABLE_COUNT}", variableCount.ToString());
            }

            if (content.Contains("{EMBEDDING_DIMENSION}"))
            {
                var embeddingDimension = GepRunHelper.GetRunParameterInt(argsObj.GepFilePath, "tsEmbeddDim");
                content = content.Replace("{EMBEDDING_DIMENSION}", embeddingDimension.ToString());
            }
            
            if (content.Contains("{GEP_MODEL_NAME}"))
            {
                content = content.Replace("{GEP_MODEL_NAME}", argsObj.ModelName);
            }

            if (content.Contains("{GEP_MODEL_PATH}"))
            {
                content = content.Replace("{GEP_MODEL_PATH}", argsObj.ModelPath);
            }

            if (content.Contains("{GEP_FILE_FULL_PATH}"))
            {
                // Each backslash is doubled, so dir\out.gep is inserted as dir\\out.gep.
                content = content.Replace("{GEP_FILE_FULL_PATH}", finalGepFilePath.Replace(@"\", @"\\"));
            }

            if (content.Contains("{GEP_FILE}"))
            {
                content = content.Replace("{GEP_FILE}", Path.GetFileName(finalGepFilePath));
            }

            if (content.Contains("{LIST_MODEL_CALLS}"))
            {
                // For models m1 and m2 this gives m1(data),m2(data).
                content = content.Replace("{LIST_MODEL_CALLS}", string.Join(",", argsObj.ModelNames.Select(n => $"{n}(data)").ToList()));
            }

            if (content.Contains("{LIST_MODEL_NAMES}"))
            {
                // For the same two models this gives "m1","m2".
                content = content.Replace("{LIST_MODEL_NAMES}", string.Join(",", argsObj.ModelNames.Select(n => $"\"{n}\"").ToList()));
            }

            if (content.Contains("{LIST_MODEL_SAFE_CALLS_PYTHON_LIKE}"))
            {
                // For the same two models this gives
                // safe_run_model(m1,data),safe_run_model(m2,data).
                var modelSafeCallList = argsObj.ModelNames.Select(n => $"safe_run_model({n},data)");
                content = content.Replace("{LIST_MODEL_SAFE_CALLS_PYTHON_LIKE}", string.Join(",", modelSafeCallList));
            }

            return content;
        }

        /// <summary>
        /// The model file is checked first, so when both files are missing the code is -1.
        /// </summary>
        private static bool ArgumentsAreValid(Args argsObj, out int result)
        {
            if (!File.Exists(argsObj.ModelPath))
            {
                Logger.Error("Model file not found");
                result = -1;
                return false;
            }

            if (!File.Exists(argsObj.GepFilePath))
            {
                Logger.Error("Gep file not found");
                result = -2;
                return false;
            }

            result = 0;
            return true;
        }

        /// <summary>
        /// Names the copy after the notebook with its extension swapped, so report.ipynb becomes
        /// report.Deployment.gep in the notebook's folder. A name with no extension, such as
        /// report, gets the suffix appended.
        /// </summary>
        private static string CopyGepFileToTheOutputFolder(Args argsObj)
        {
            var extension = Path.GetExtension(argsObj.JupyterNotebookPath);
            // String.Replace swaps every occurrence of the extension text in the file name, not
            // only the last one.
            var fileOutput = string.IsNullOrEmpty(extension) ? null : Path.GetFileName(argsObj.JupyterNotebookPath)?.Replace(extension, ".Deployment.gep");

            if (string.IsNullOrEmpty(fileOutput))
            {
                fileOutput = Path.GetFileName(argsObj.JupyterNotebookPath) + ".Deployment.gep";
            }

            var destinationGepPath = Path.Combine(Path.GetDirectoryName(argsObj.JupyterNotebookPath) ?? string.Empty, fileOutput);

            Logger.Info("Output gep file:" + destinationGepPath);

            // Overwrites any existing file with the same name.
            File.Copy(argsObj.GepFilePath, destinationGepPath, true);

            return destinationGepPath;
        }

        /// <summary>
        /// Opens its own connection for the single lookup and disposes it once the cell is added.
        /// </summary>
        private static void AddRunParameter(string gepFilePath, string parameterName, int entryStyle, JupyterNotebook notebook)
        {
            using (var conn = new SQLiteConnection($"Data Source={gepFilePath};Version=3;"))
            {
                conn.Open();

                notebook.Cells.Add(CreateMarkdownCell(GepRunHelper.GetRunParameterString(conn, parameterName), entryStyle));
            }
        }

        /// <summary>
        /// A positive style prefixes that many '#' marks, so style 2 gives '## text'. Text is split
        /// on each character of Environment.NewLine with empty pieces dropped, so blank lines
        /// vanish, and each line gets '\n': where NewLine is CR LF, 'a\r\nb' gives ['a\n', 'b\n'].
        /// </summary>
        private static Cell CreateMarkdownCell(string contents, int style = 0)
        {
            if (style > 0)
            {
                contents = new string('#', style) + " " + contents;
            }

            return new Cell()
            {
                Id = Guid.NewGuid().ToString(),
                CellType = "markdown",
                CellMetadata = new object(),
                Source = contents.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(l=>l + "\n").ToList()
            };
        }

        /// <summary>
        /// Prefixes every element with the heading marks when style is positive; otherwise the
        /// given list itself becomes the cell source.
        /// </summary>
        private static Cell CreateMarkdownCell(List<string> contents, int style = 0)
        {
            if (style > 0)
            {
                return new Cell()
                {
                    Id = Guid.NewGuid().ToString(),
                    CellType = "markdown",
                    CellMetadata = new object(),
                    Source = contents.Select(c => new string('#', style) + " " + c).ToList()
                };
            }
            return new Cell()
            {
                Id = Guid.NewGuid().ToString(),
                CellType = "markdown",
                CellMetadata = new object(),
                Source = contents
            };
        }

        /// <summary>
        /// Splits the model file at lines equal to &lt;BREAK/&gt;, and each marker closes the text
        /// gathered so far into one code cell. In each closed cell, every
        /// TransformCategoricalInputs becomes TransformCategoricalInputs_0, _1 and so on, so the
        /// cells do not share that name. Lines after the last marker are not emitted.
        /// </summary>
        private static void CreateEnsembleCodeCells(Args args, JupyterNotebook notebook)
        {
            var modelCode = File.ReadAllLines(args.ModelPath);
            var cell = new System.Text.StringBuilder();
            var cellCounter = 0;

            foreach (var s in modelCode)
            {
                if (s == "<BREAK/>")
                {
                    cell = cell.Replace("TransformCategoricalInputs", "TransformCategoricalInputs_" + cellCounter);
                    notebook.Cells.Add(new Cell()
                    {
                        Id = Guid.NewGuid().ToString(),
                        CellType = "code",
                        CellMetadata = new Metadata() { Jupyter = new Jupyter.Jupyter() },
                        Source = cell.Replace("<BREAK/>", string.Empty)
                                    .ToString()
                                    .Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                                    .Select(l=>l + "\n")
                                    .ToList()
                    });
                    cell.Clear();
                    cellCounter++;
                }

                // The marker line is appended after Clear, so the next buffer starts with
                // <BREAK/>, which the Replace above strips before splitting.
                cell.AppendLine(s);
            }
        }

        /// <summary>
        /// Used for the single-model text; the split drops blank lines and each line ends in '\n'.
        /// </summary>
        private static void CreateCodeCell(string code, JupyterNotebook notebook)
        {
            notebook.Cells.Add(new Cell()
            {
                Id = Guid.NewGuid().ToString(),
                CellType = "code",
                CellMetadata = new Metadata() { Jupyter = new Jupyter.Jupyter() },
                Source = code
                            .Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                            .Select(l=>l + "\n")
                            .ToList()
            });
        }

        /// <summary>
        /// Takes lines already prepared from the template, so nothing is split; each cell carries
        /// Python kernel and language metadata.
        /// </summary>
        private static void CreateCodeCell(List<string> code, JupyterNotebook notebook)
        {
            notebook.Cells.Add(new Cell()
            {
                Id = Guid.NewGuid().ToString(),
                CellType = "code",
                CellMetadata = new Metadata()
                {
                    KernelSpec = new PythonKernelSpec(),
                    LanguageInfo = new PythonLanguageInfo(),
                    Jupyter = new Jupyter.Jupyter()
                },
                Source = code
            });
        }

        /// <summary>
        /// Works like the list overload of CreateCodeCell, but each cell carries R kernel and
        /// language metadata.
        /// </summary>
        private static void CreateRCell(List<string> code, JupyterNotebook notebook)
        {
            notebook.Cells.Add(new Cell()
            {
                Id = Guid.NewGuid().ToString(),
                CellType = "code",
                CellMetadata = new Metadata()
                {
                    KernelSpec = new RLanguageKernelSpec(),
                    LanguageInfo = new RLanguageInfo(),
                    Jupyter = new Jupyter.Jupyter()
                },
                Source = code
            });
        }
    }
}
