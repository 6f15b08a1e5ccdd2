/*
 * Builds and stores the cell layouts used by the export: each Entry describes one slot, and an
 * ordered List<Entry> is one layout. Each Create method assembles a fixed list for one kind of
 * run. It pulls code text from template files under templates/ chosen by ext, serializes the list
 * with Json.NET into templates/<language>.structure.<kind>.json, and returns how many entries it
 * holds. LoadStructure reads such a file back, matching properties through the JsonProperty keys.
 * The builders share no state and can run in any order. Each template file must exist when its
 * builder runs, and a layout must be written before LoadStructure can read it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JupyterNotebooksExporter.templates
{
    /// <summary>
    /// One slot of a layout, held as plain settable properties so Json.NET can write and rebuild
    /// it. In the lists built here every entry sets at most one of IsMarkdown and IsCode. Only
    /// RunName and Comments set neither, and they carry IsRunParameter instead. Unset flags keep
    /// the defaults shown, while Name and Contents stay null.
    /// </summary>
    class Entry
    {
        /// <summary>
        /// Key written as "name". Within each list every entry has a different name. The same
        /// names, such as model, helpers, scoring and original_dataset, recur across layouts for
        /// the matching slot.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Text of the entry, or null when a builder sets none, as for RunName, Comments and model.
        /// Under Json.NET's default settings such an entry is still written, with a null contents
        /// value, and LoadStructure reads it back as null. Template-backed entries hold one string
        /// per source line. The literal headers, help text and get_data calls are single strings
        /// with no trailing newline.
        /// </summary>
        [JsonProperty("contents")]
        public List<string> Contents { get; set; }

        /// <summary>
        /// In these builders it is set on each entry whose text carries a brace token such as
        /// {VARIABLE_COUNT} or {EMBEDDING_DIMENSION}, on every code entry read from a template, and
        /// on every get_data entry. The ## headers and the model entry leave it false.
        /// </summary>
        [JsonProperty("process_contents")]
        public bool ProcessContents { get; set; } = false;

        /// <summary>
        /// True only on RunName and Comments, in every layout built here; neither of those entries
        /// has contents of its own.
        /// </summary>
        [JsonProperty("is_run_parameter")]
        public bool IsRunParameter { get; set; } = false;

        /// <summary>
        /// Set on the ## header entries and on the scoring help text in these builders, and never
        /// together with IsCode.
        /// </summary>
        [JsonProperty("is_markdown")]
        public bool IsMarkdown { get; set; } = false;

        /// <summary>
        /// Set on template code, get_data calls and the model entry; model has no contents and is
        /// the only entry flagged IsGenerated.
        /// </summary>
        [JsonProperty("is_code")]
        public bool IsCode { get; set; } = false;

        /// <summary>
        /// Set only on the model entry in each layout, and that entry leaves Contents null.
        /// </summary>
        [JsonProperty("is_generated")]
        public bool IsGenerated { get; set; } = false;

        /// <summary>
        /// Pairs each dataset header with its get_data entry. The non-time-series layouts flag six
        /// entries: header and query for the original, training and testing tables. The time series
        /// layouts flag two, both for the TimeSeries table.
        /// </summary>
        [JsonProperty("is_dataset")]
        public bool IsDataSet { get; set; } = false;

        /// <summary>
        /// Integer that defaults to 0. Every builder here sets it to 1 on RunName only, and nothing
        /// in this file reads it.
        /// </summary>
        [JsonProperty("style")]
        public int Style { get; set; } = 0;

        /// <summary>
        /// Builds the 14-entry single-model default layout: two run parameters, the model section,
        /// the helpers_single and scoring_single_model templates with their header and help text,
        /// and three dataset pairs. ext only picks template files and language only names the
        /// output. Example: language "python" and ext "py" read templates/helpers_single.py and
        /// templates/scoring_single_model.py, then write templates/python.structure.default.json. A
        /// null language concatenates as empty, giving templates/.structure.default.json.
        /// </summary>
        public static int CreateModelStructure(string language, string ext)
        {
            // Each File.ReadAllLines here runs while the list is being built, in entry order. A
            // missing template therefore throws FileNotFoundException or
            // DirectoryNotFoundException before the output file is touched. The templates/ paths
            // are relative, so they resolve against the process's current directory. ReadAllLines
            // drops line terminators, and the appended "\n" gives every line its own trailing
            // newline, including the last. Joining the strings with no separator then rebuilds the
            // template with LF endings even if it used CRLF. Example: a file holding "a\r\nb"
            // becomes ["a\n", "b\n"].
            var nbStructure = new List<Entry>()
            {
                new Entry()
                {
                    // Entry order here is the order of the serialized JSON array and of the list
                    // LoadStructure returns, so moving an entry moves it in the stored layout.
                    Name = "RunName",
                    IsRunParameter = true,
                    Style = 1
                },
                new Entry()
                {
                    Name = "Comments",
                    IsRunParameter = true
                },
                new Entry()
                {
                    Name = "model_name",
                    Contents = new List<string>() { "## Model" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "model",
                    IsCode = true,
                    IsGenerated = true
                },
                new Entry()
                {
                    Name = "helpers",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/helpers_single." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "scoring_name",
                    Contents = new List<string>() { "## Scoring/Inference" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "scoring_help_text_default",
                    Contents = new List<string>() { "To calculate the model, please provide the {VARIABLE_COUNT} variable values separated by commas." },
                    IsMarkdown = true,
                    ProcessContents = true
                },
                new Entry()
                {
                    Name = "scoring",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/scoring_single_model." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "original_dataset_name",
                    Contents = new List<string>() { "## Original Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "original_dataset",
                    ProcessContents = true,
                    IsDataSet = true,
                    IsCode = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM OriginalDataWithLabels"")" }
                },
                new Entry()
                {
                    Name = "training_dataset_name",
                    Contents = new List<string>() { "## Training Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "training_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TrainingSetWithLabels"")" }
                },
                new Entry()
                {
                    Name = "testing_dataset_name",
                    Contents = new List<string>() { "## Testing Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "testing_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TestingSetWithLabels"")" }
                }
            };

            // Replaces any existing file of that name and writes UTF-8 without a byte order mark.
            // WriteAllText does not create folders, so a missing templates directory throws
            // DirectoryNotFoundException. The layouts are written into the same templates folder,
            // relative to the current directory, that the sources are read from; run in the
            // program's folder, that is where exports read them. Indented formatting only changes
            // whitespace, and LoadStructure reads it back the same way.
            File.WriteAllText(@"templates/" + language + ".structure.default.json",
                JsonConvert.SerializeObject(nbStructure, Formatting.Indented));

            // The count comes from the literal list, so it is 14 on every call that gets this far;
            // an unreadable template or a failed write throws instead of returning.
            return nbStructure.Count;
        }
        /// <summary>
        /// Same 14 entries as CreateModelStructure, except that the scoring code is read from
        /// scoring_single_model_ls instead of scoring_single_model. The result is written to
        /// &lt;language&gt;.structure.ls.json. Each file read runs as its entry is built, so a
        /// missing _ls template aborts the method before anything is written.
        /// </summary>
        public static int CreateModelLogicSynthesisStructure(string language, string ext)
        {
            // The helper, header and dataset entries repeat the default layout word for word. Each
            // builder holds its own copy, so an edit here changes only this layout.
            var nbStructure = new List<Entry>()
            {
                new Entry()
                {
                    // RunName stays first with Style 1 and Comments second, as in every other
                    // layout in this file.
                    Name = "RunName",
                    IsRunParameter = true,
                    Style = 1
                },
                new Entry()
                {
                    Name = "Comments",
                    IsRunParameter = true
                },
                new Entry()
                {
                    Name = "model_name",
                    Contents = new List<string>() { "## Model" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "model",
                    IsCode = true,
                    IsGenerated = true
                },
                new Entry()
                {
                    Name = "helpers",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/helpers_single." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "scoring_name",
                    Contents = new List<string>() { "## Scoring/Inference" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "scoring_help_text_default",
                    Contents = new List<string>() { "To calculate the model, please provide the {VARIABLE_COUNT} variable values separated by commas." },
                    IsMarkdown = true,
                    ProcessContents = true
                },
                new Entry()
                {
                    Name = "scoring",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/scoring_single_model_ls." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "original_dataset_name",
                    Contents = new List<string>() { "## Original Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "original_dataset",
                    ProcessContents = true,
                    IsDataSet = true,
                    IsCode = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM OriginalDataWithLabels"")" }
                },
                new Entry()
                {
                    Name = "training_dataset_name",
                    Contents = new List<string>() { "## Training Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "training_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TrainingSetWithLabels"")" }
                },
                new Entry()
                {
                    Name = "testing_dataset_name",
                    Contents = new List<string>() { "## Testing Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "testing_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TestingSetWithLabels"")" }
                }
            };

            // Overwrites any earlier file of this name; the ls suffix keeps it apart from the
            // default single-model layout that CreateModelStructure writes.
            File.WriteAllText(@"templates/" + language + ".structure.ls.json",
                JsonConvert.SerializeObject(nbStructure, Formatting.Indented));

            // Returns 14, the literal entry count, whatever the size of the templates.
            return nbStructure.Count;
        }
        /// <summary>
        /// Ensemble variant of the logic synthesis layout, with 14 entries. It uses the plural ##
        /// Models header and the helpers template rather than helpers_single. Scoring is read from
        /// scoring_ensemble_ls under a Majority Model header. Unlike CreateEnsembleStructure it has
        /// no evaluation or chart sections. Output goes to
        /// &lt;language&gt;.structure.ls.ensemble.json.
        /// </summary>
        public static int CreateEnsembleLogicSynthesisStructure(string language, string ext)
        {
            // The help text says ensemble rather than model but still carries the {VARIABLE_COUNT}
            // token, so ProcessContents stays true on it.
            var nbStructure = new List<Entry>()
            {
                new Entry()
                {
                    // The two run parameter entries carry null contents; only their names and
                    // flags reach the JSON.
                    Name = "RunName",
                    IsRunParameter = true,
                    Style = 1
                },
                new Entry()
                {
                    Name = "Comments",
                    IsRunParameter = true
                },
                new Entry()
                {
                    Name = "model_name",
                    Contents = new List<string>() { "## Models" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "model",
                    IsCode = true,
                    IsGenerated = true
                },
                new Entry()
                {
                    Name = "helpers",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/helpers." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "scoring_name",
                    Contents = new List<string>() { "## Scoring/Inference - Majority Model" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "scoring_help_text_default",
                    Contents = new List<string>() { "To calculate the ensemble, please provide the {VARIABLE_COUNT} variable values separated by commas." },
                    IsMarkdown = true,
                    ProcessContents = true
                },
                new Entry()
                {
                    Name = "scoring",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/scoring_ensemble_ls." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "original_dataset_name",
                    Contents = new List<string>() { "## Original Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "original_dataset",
                    ProcessContents = true,
                    IsDataSet = true,
                    IsCode = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM OriginalDataWithLabels"")" }
                },
                new Entry()
                {
                    Name = "training_dataset_name",
                    Contents = new List<string>() { "## Training Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "training_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TrainingSetWithLabels"")" }
                },
                new Entry()
                {
                    Name = "testing_dataset_name",
                    Contents = new List<string>() { "## Testing Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "testing_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TestingSetWithLabels"")" }
                }
            };

            // Runs only after every template read above has succeeded, so a partly built list is
            // never stored.
            File.WriteAllText(@"templates/" + language + ".structure.ls.ensemble.json",
                JsonConvert.SerializeObject(nbStructure, Formatting.Indented));

            // Returns 14.
            return nbStructure.Count;
        }
        /// <summary>
        /// Builds the 18-entry default ensemble layout. After the model section it adds an Ensemble
        /// Evaluation header, the helpers template, ensemble_evaluation code, and an Ensemble
        /// Charts header with ensemble_charts code. These are followed by Mean &amp; Median scoring
        /// from scoring_ensemble and the three dataset pairs. Any of the four template reads can
        /// throw before output is written. Output goes to
        /// &lt;language&gt;.structure.default.ensemble.json.
        /// </summary>
        public static int CreateEnsembleStructure(string language, string ext)
        {
            // List order puts the Ensemble Evaluation header before the helpers entry, so in the
            // stored layout helpers sits between that header and the evaluation code.
            var nbStructure = new List<Entry>()
            {
                new Entry()
                {
                    // Same run parameter pair as every layout; only RunName sets Style.
                    Name = "RunName",
                    IsRunParameter = true,
                    Style = 1
                },
                new Entry()
                {
                    Name = "Comments",
                    IsRunParameter = true
                },
                new Entry()
                {
                    Name = "model_name",
                    Contents = new List<string>() { "## Models" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "model",
                    IsCode = true,
                    IsGenerated = true
                },
                new Entry()
                {
                    Name = "ensemble_evaluation_name",
                    Contents = new List<string>() { "## Ensemble Evaluation" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "helpers",
                    Contents = File.ReadAllLines(@"templates/helpers." + ext).Select(l => l + "\n").ToList(),
                    ProcessContents = true,
                    IsCode = true
                },
                new Entry()
                {
                    Name = "ensemble_evaluation",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/ensemble_evaluation." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "ensemble_charts_name",
                    Contents = new List<string>() { "## Ensemble Charts" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "ensemble_charts",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/ensemble_charts." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "scoring_name",
                    Contents = new List<string>() { "## Scoring/Inference - Mean & Median Models" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "scoring_help_text_default",
                    Contents = new List<string>() { "To calculate the ensemble, please provide the {VARIABLE_COUNT} variable values separated by commas." },
                    IsMarkdown = true,
                    ProcessContents = true
                },
                new Entry()
                {
                    Name = "scoring",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/scoring_ensemble." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "original_dataset_name",
                    Contents = new List<string>() { "## Original Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "original_dataset",
                    ProcessContents = true,
                    IsDataSet = true,
                    IsCode = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM OriginalDataWithLabels"")" }
                },
                new Entry()
                {
                    Name = "training_dataset_name",
                    Contents = new List<string>() { "## Training Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "training_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TrainingSetWithLabels"")" }
                },
                new Entry()
                {
                    Name = "testing_dataset_name",
                    Contents = new List<string>() { "## Testing Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "testing_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TestingSetWithLabels"")" }
                }
            };

            // The default.ensemble name keeps this apart from the raw.ensemble file of
            // CreateEnsembleRawStructure. That method writes a shorter layout from the same
            // scoring template.
            File.WriteAllText(@"templates/" + language + ".structure.default.ensemble.json",
                JsonConvert.SerializeObject(nbStructure, Formatting.Indented));

            // Returns 18, which is the 14 entries of the simpler ensemble layouts plus the
            // header-and-code pairs for evaluation and charts.
            return nbStructure.Count;
        }
        /// <summary>
        /// Builds a 14-entry list with the same entries, texts and template files as
        /// CreateModelStructure, then stores it under two names. Example: language "python" writes
        /// templates/python.structure.classification.json and
        /// templates/python.structure.probability.json, both with the same text.
        /// </summary>
        public static int CreateModelClassificationStructure(string language, string ext)
        {
            // Reads helpers_single and scoring_single_model just as the default layout does, so
            // while those files are unchanged both outputs hold the same entries as the default
            // file.
            var nbStructure = new List<Entry>()
            {
                new Entry()
                {
                    // Style 1 marks RunName alone; Comments keeps the default 0.
                    Name = "RunName",
                    IsRunParameter = true,
                    Style = 1
                },
                new Entry()
                {
                    Name = "Comments",
                    IsRunParameter = true
                },
                new Entry()
                {
                    Name = "model_name",
                    Contents = new List<string>() { "## Model" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "model",
                    IsCode = true,
                    IsGenerated = true
                },
                new Entry()
                {
                    Name = "helpers",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/helpers_single." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "scoring_name",
                    Contents = new List<string>() { "## Scoring/Inference" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "scoring_help_text_default",
                    Contents = new List<string>() { "To calculate the model, please provide the {VARIABLE_COUNT} variable values separated by commas." },
                    IsMarkdown = true,
                    ProcessContents = true
                },
                new Entry()
                {
                    Name = "scoring",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/scoring_single_model." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "original_dataset_name",
                    Contents = new List<string>() { "## Original Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "original_dataset",
                    ProcessContents = true,
                    IsDataSet = true,
                    IsCode = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM OriginalDataWithLabels"")" }
                },
                new Entry()
                {
                    Name = "training_dataset_name",
                    Contents = new List<string>() { "## Training Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "training_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TrainingSetWithLabels"")" }
                },
                new Entry()
                {
                    Name = "testing_dataset_name",
                    Contents = new List<string>() { "## Testing Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "testing_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TestingSetWithLabels"")" }
                }
            };

            // First of two writes. If it throws, the probability file below is not written, and
            // any probability file from an earlier run stays as it was.
            File.WriteAllText(@"templates/" + language + ".structure.classification.json",
                JsonConvert.SerializeObject(nbStructure, Formatting.Indented));

            // Serializes the same list a second time instead of reusing the first string; the
            // output text is the same, so both files match after each successful call.
            File.WriteAllText(@"templates/" + language + ".structure.probability.json",
                JsonConvert.SerializeObject(nbStructure, Formatting.Indented));

            // Returns 14, although two files are written.
            return nbStructure.Count;
        }
        /// <summary>
        /// Ensemble layout without evaluation or chart sections, with 14 entries. It uses the
        /// plural Models header, the helpers template, and scoring_ensemble under a Mean &amp;
        /// Median header. It differs from CreateEnsembleLogicSynthesisStructure only in that
        /// scoring template and that header text. Output goes to
        /// &lt;language&gt;.structure.raw.ensemble.json.
        /// </summary>
        public static int CreateEnsembleRawStructure(string language, string ext)
        {
            // Both templates read here, helpers and scoring_ensemble, are also read by
            // CreateEnsembleStructure, so a missing one makes both builders throw.
            var nbStructure = new List<Entry>()
            {
                new Entry()
                {
                    // Same two run parameters as the other layouts, placed first.
                    Name = "RunName",
                    IsRunParameter = true,
                    Style = 1
                },
                new Entry()
                {
                    Name = "Comments",
                    IsRunParameter = true
                },
                new Entry()
                {
                    Name = "model_name",
                    Contents = new List<string>() { "## Models" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "model",
                    IsCode = true,
                    IsGenerated = true
                },
                new Entry()
                {
                    Name = "helpers",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/helpers." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "scoring_name",
                    Contents = new List<string>() { "## Scoring/Inference - Mean & Median Models" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "scoring_help_text_default",
                    Contents = new List<string>() { "To calculate the ensemble, please provide the {VARIABLE_COUNT} variable values separated by commas." },
                    IsMarkdown = true,
                    ProcessContents = true
                },
                new Entry()
                {
                    Name = "scoring",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/scoring_ensemble." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "original_dataset_name",
                    Contents = new List<string>() { "## Original Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "original_dataset",
                    ProcessContents = true,
                    IsDataSet = true,
                    IsCode = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM OriginalDataWithLabels"")" }
                },
                new Entry()
                {
                    Name = "training_dataset_name",
                    Contents = new List<string>() { "## Training Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "training_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TrainingSetWithLabels"")" }
                },
                new Entry()
                {
                    Name = "testing_dataset_name",
                    Contents = new List<string>() { "## Testing Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "testing_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TestingSetWithLabels"")" }
                }
            };

            // Overwrites any earlier raw ensemble layout for this language.
            File.WriteAllText(@"templates/" + language + ".structure.raw.ensemble.json",
                JsonConvert.SerializeObject(nbStructure, Formatting.Indented));

            // Returns 14.
            return nbStructure.Count;
        }
        /// <summary>
        /// 18-entry ensemble layout shaped like CreateEnsembleStructure, built from the shared
        /// helpers file and three classification templates. Those are
        /// ensemble_evaluation_classification, ensemble_charts_classification and
        /// scoring_ensemble_classification. Its scoring header reads Majority Model rather than
        /// Mean &amp; Median. Output goes to
        /// &lt;language&gt;.structure.classification.ensemble.json.
        /// </summary>
        public static int CreateEnsembleClassificationStructure(string language, string ext)
        {
            // Template reads run top to bottom while the list is built, helpers first and
            // scoring_ensemble_classification last. The exception names the first missing file in
            // that order.
            var nbStructure = new List<Entry>()
            {
                new Entry()
                {
                    // Run parameters stay at the front here too.
                    Name = "RunName",
                    IsRunParameter = true,
                    Style = 1
                },
                new Entry()
                {
                    Name = "Comments",
                    IsRunParameter = true
                },
                new Entry()
                {
                    Name = "model_name",
                    Contents = new List<string>() { "## Models" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "model",
                    IsCode = true,
                    IsGenerated = true
                },
                new Entry()
                {
                    Name = "ensemble_evaluation_name",
                    Contents = new List<string>() { "## Ensemble Evaluation" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "helpers",
                    Contents = File.ReadAllLines(@"templates/helpers." + ext).Select(l => l + "\n").ToList(),
                    ProcessContents = true,
                    IsCode = true
                },
                new Entry()
                {
                    Name = "ensemble_evaluation",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/ensemble_evaluation_classification." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "ensemble_charts_name",
                    Contents = new List<string>() { "## Ensemble Charts" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "ensemble_charts",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/ensemble_charts_classification." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "scoring_name",
                    Contents = new List<string>() { "## Scoring/Inference - Majority Model" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "scoring_help_text_default",
                    Contents = new List<string>() { "To calculate the ensemble, please provide the {VARIABLE_COUNT} variable values separated by commas." },
                    IsMarkdown = true,
                    ProcessContents = true
                },
                new Entry()
                {
                    Name = "scoring",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/scoring_ensemble_classification." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "original_dataset_name",
                    Contents = new List<string>() { "## Original Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "original_dataset",
                    ProcessContents = true,
                    IsDataSet = true,
                    IsCode = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM OriginalDataWithLabels"")" }
                },
                new Entry()
                {
                    Name = "training_dataset_name",
                    Contents = new List<string>() { "## Training Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "training_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TrainingSetWithLabels"")" }
                },
                new Entry()
                {
                    Name = "testing_dataset_name",
                    Contents = new List<string>() { "## Testing Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "testing_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TestingSetWithLabels"")" }
                }
            };

            // Written only after all four template reads above succeed; overwrites any earlier
            // file of this name.
            File.WriteAllText(@"templates/" + language + ".structure.classification.ensemble.json",
                JsonConvert.SerializeObject(nbStructure, Formatting.Indented));

            // Returns 18.
            return nbStructure.Count;
        }
        /// <summary>
        /// 18-entry ensemble layout with the same shape as the classification ensemble. Its
        /// evaluation code comes from ensemble_evaluation_probability. Charts reuse
        /// ensemble_charts_classification and scoring reuses scoring_ensemble, under a Majority
        /// Model header. Output goes to &lt;language&gt;.structure.probability.ensemble.json.
        /// </summary>
        public static int CreateEnsembleProbabilityStructure(string language, string ext)
        {
            // Charts and scoring come from files other builders also read, so an edit to those
            // template files changes this layout too the next time it is built.
            var nbStructure = new List<Entry>()
            {
                new Entry()
                {
                    // Run parameter pair first, as in every layout.
                    Name = "RunName",
                    IsRunParameter = true,
                    Style = 1
                },
                new Entry()
                {
                    Name = "Comments",
                    IsRunParameter = true
                },
                new Entry()
                {
                    Name = "model_name",
                    Contents = new List<string>() { "## Models" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "model",
                    IsCode = true,
                    IsGenerated = true
                },
                new Entry()
                {
                    Name = "ensemble_evaluation_name",
                    Contents = new List<string>() { "## Ensemble Evaluation" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "helpers",
                    Contents = File.ReadAllLines(@"templates/helpers." + ext).Select(l => l + "\n").ToList(),
                    ProcessContents = true,
                    IsCode = true
                },
                new Entry()
                {
                    Name = "ensemble_evaluation",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/ensemble_evaluation_probability." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "ensemble_charts_name",
                    Contents = new List<string>() { "## Ensemble Charts" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "ensemble_charts",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/ensemble_charts_classification." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "scoring_name",
                    Contents = new List<string>() { "## Scoring/Inference - Majority Model" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "scoring_help_text_default",
                    Contents = new List<string>() { "To calculate the ensemble, please provide the {VARIABLE_COUNT} variable values separated by commas." },
                    IsMarkdown = true,
                    ProcessContents = true
                },
                new Entry()
                {
                    Name = "scoring",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/scoring_ensemble." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "original_dataset_name",
                    Contents = new List<string>() { "## Original Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "original_dataset",
                    ProcessContents = true,
                    IsDataSet = true,
                    IsCode = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM OriginalDataWithLabels"")" }
                },
                new Entry()
                {
                    Name = "training_dataset_name",
                    Contents = new List<string>() { "## Training Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "training_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TrainingSetWithLabels"")" }
                },
                new Entry()
                {
                    Name = "testing_dataset_name",
                    Contents = new List<string>() { "## Testing Dataset" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "testing_dataset",
                    ProcessContents = true,
                    IsCode = true,
                    IsDataSet = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TestingSetWithLabels"")" }
                }
            };

            // Overwrites any earlier probability ensemble layout for this language.
            File.WriteAllText(@"templates/" + language + ".structure.probability.ensemble.json",
                JsonConvert.SerializeObject(nbStructure, Formatting.Indented));

            // Returns 18.
            return nbStructure.Count;
        }
        /// <summary>
        /// Single-model layout for a series, with 10 entries. It has the same run parameters, model
        /// section and helpers_single and scoring_single_model templates as the default layout. Its
        /// help text asks for {EMBEDDING_DIMENSION} previous data points, and its only dataset pair
        /// is headed Time Series and queries the TimeSeries table. Output goes to
        /// &lt;language&gt;.structure.timeseries.json.
        /// </summary>
        public static int CreateModelTimeSeriesStructure(string language, string ext)
        {
            // There are no training or testing entries here, so only the two original_dataset
            // entries carry IsDataSet.
            var nbStructure = new List<Entry>()
            {
                new Entry()
                {
                    // Same RunName and Comments pair as the other layouts.
                    Name = "RunName",
                    IsRunParameter = true,
                    Style = 1
                },
                new Entry()
                {
                    Name = "Comments",
                    IsRunParameter = true
                },
                new Entry()
                {
                    Name = "model_name",
                    Contents = new List<string>() { "## Model" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "model",
                    IsCode = true,
                    IsGenerated = true
                },
                new Entry()
                {
                    Name = "helpers",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/helpers_single." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "scoring_name",
                    Contents = new List<string>() { "## Scoring/Inference" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "scoring_help_text_default",
                    Contents = new List<string>() { "To predict the next value in the series, please provide the previous {EMBEDDING_DIMENSION} data points of the time series separated by commas." },
                    IsMarkdown = true,
                    ProcessContents = true
                },
                new Entry()
                {
                    Name = "scoring",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/scoring_single_model." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "original_dataset_name",
                    Contents = new List<string>() { "## Time Series" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "original_dataset",
                    ProcessContents = true,
                    IsDataSet = true,
                    IsCode = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TimeSeries"")" }
                }
            };

            // Written after both template reads succeed; overwrites any earlier file.
            File.WriteAllText(@"templates/" + language + ".structure.timeseries.json",
                JsonConvert.SerializeObject(nbStructure, Formatting.Indented));

            // Returns 10, four fewer than the 14-entry single-model layouts because the training
            // and testing pairs are absent.
            return nbStructure.Count;
        }
        /// <summary>
        /// Ensemble layout for a series, with 14 entries. After the ensemble model section it adds
        /// an evaluation pair from ensemble_evaluation_time_series and a chart pair from
        /// ensemble_charts_time_series. Then comes Mean &amp; Median scoring from scoring_ensemble
        /// with the {EMBEDDING_DIMENSION} help text, and the single TimeSeries dataset pair. Output
        /// goes to &lt;language&gt;.structure.timeseries.ensemble.json.
        /// </summary>
        public static int CreateEnsembleTimeSeriesStructure(string language, string ext)
        {
            // As in CreateEnsembleStructure, the Ensemble Evaluation header is listed before
            // helpers. The scoring_ensemble template is also read by the default, raw and
            // probability ensemble builders.
            var nbStructure = new List<Entry>()
            {
                new Entry()
                {
                    // Run parameters first, as in every layout here.
                    Name = "RunName",
                    IsRunParameter = true,
                    Style = 1
                },
                new Entry()
                {
                    Name = "Comments",
                    IsRunParameter = true
                },
                new Entry()
                {
                    Name = "model_name",
                    Contents = new List<string>() { "## Models" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "model",
                    IsCode = true,
                    IsGenerated = true
                },
                new Entry()
                {
                    Name = "ensemble_evaluation_name",
                    Contents = new List<string>() { "## Ensemble Evaluation" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "helpers",
                    Contents = File.ReadAllLines(@"templates/helpers." + ext).Select(l => l + "\n").ToList(),
                    ProcessContents = true,
                    IsCode = true
                },
                new Entry()
                {
                    Name = "ensemble_evaluation",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/ensemble_evaluation_time_series." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "ensemble_charts_name",
                    Contents = new List<string>() { "## Ensemble Charts" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "ensemble_charts",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/ensemble_charts_time_series." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "scoring_name",
                    Contents = new List<string>() { "## Scoring/Inference - Mean & Median Models" },
                    IsMarkdown = true
                },
                new Entry()
                {
                    Name = "scoring_help_text_default",
                    Contents = new List<string>() { "To predict the next value in the series, please provide the previous {EMBEDDING_DIMENSION} data points of the time series separated by commas." },
                    IsMarkdown = true,
                    ProcessContents = true
                },
                new Entry()
                {
                    Name = "scoring",
                    ProcessContents = true,
                    IsCode = true,
                    Contents = File.ReadAllLines(@"templates/scoring_ensemble." + ext).Select(l => l + "\n").ToList()
                },
                new Entry()
                {
                    Name = "original_dataset_name",
                    Contents = new List<string>() { "## Time Series" },
                    IsMarkdown = true,
                    IsDataSet = true
                },
                new Entry()
                {
                    Name = "original_dataset",
                    ProcessContents = true,
                    IsDataSet = true,
                    IsCode = true,
                    Contents = new List<string>() { @"get_data(""SELECT * FROM TimeSeries"")" }
                }
            };

            // Writes the series ensemble layout once all four template reads have succeeded.
            File.WriteAllText(@"templates/" + language + ".structure.timeseries.ensemble.json",
                JsonConvert.SerializeObject(nbStructure, Formatting.Indented));

            // Returns 14, which is the 18 of the full ensemble layouts less the training and
            // testing pairs.
            return nbStructure.Count;
        }
        /// <summary>
        /// Reads a stored layout back as a list in file order. Keys are matched through the
        /// JsonProperty names, so a file written by the builders round-trips all nine properties. A
        /// key absent from the file leaves that property at its initializer default, such as false
        /// or 0. Under Json.NET's default settings, keys with no matching property are ignored. The
        /// path is used as given, so a relative one resolves against the current directory.
        /// </summary>
        public static List<Entry> LoadStructure(string notebookStructurePath)
        {
            // ReadAllText throws if the file is missing, and malformed JSON makes Json.NET throw.
            // A file holding only the JSON literal null returns null rather than an empty list.
            return JsonConvert.DeserializeObject<List<Entry>>(File.ReadAllText(notebookStructurePath));
        }
    }
}
