/*
 * Holds the exporter's settings, read from a fixed-position command line, and picks the notebook
 * template file from them. Init must run first. It fills every property from args, using the index
 * that the private Arguments enum gives each value. GetNotebookStructurePath then combines the
 * parsed Language with a problem category, an ensemble flag and an output type into a file name
 * under a templates folder beside the running assembly. IsEnsemble is derived from ModelCount, so
 * it only reflects the parsed count.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace JupyterNotebooksExporter
{
    internal class Args
    {
        /// <summary>
        /// Values are cast from integers on the command line, so the declared order sets the codes:
        /// 0 is Training, up to 4 for None.
        /// </summary>
        public enum DataSetsToDeployEnum
        {
            Training,
            Testing,
            All,
            OriginalData,
            None
        }

        /// <summary>
        /// Stays None until Init assigns it; with None, GetNotebookStructurePath builds file names
        /// with an empty language prefix.
        /// </summary>
        public JupyterLanguageEnum Language { get; private set; } = JupyterLanguageEnum.None;

        public enum JupyterLanguageEnum
        {
            /// <summary>
            /// None is pinned at -1 so that Python, R and Octave take the codes 0, 1 and 2 that
            /// Init reads.
            /// </summary>
            None = -1, Python, R, Octave
        }

        /// <summary>
        /// Chooses among the classification template variants; cast from an integer, so 0 is
        /// RawOutput, 1 ProbabilityOne and 2 MostLikelyClass.
        /// </summary>
        public enum OutputTypeEnum
        {
            RawOutput,
            ProbabilityOne,
            MostLikelyClass
        }

        public string JupyterNotebookPath { get; set; }
        public string ModelName { get; set; }
        public string ModelPath { get; set; }

        /// <summary>
        /// Starts empty; Init either replaces it with the split list or appends a single name to
        /// it.
        /// </summary>
        public List<string> ModelNames { get; set; } = new List<string>();
        public string GepFilePath { get; set; }

        public OutputTypeEnum OutputType { get; set; }
        public DataSetsToDeployEnum DataSetsToDeploy { get; set; }

        public int ModelCount { get; set; }
        /// <summary>
        /// True only for a count of two or more; zero or one means a single model.
        /// </summary>
        public bool IsEnsemble => ModelCount > 1;

        /// <summary>
        /// Builds the path as '&lt;lang&gt;.structure.&lt;kind&gt;[.ensemble].json', e.g. Python,
        /// Classification, ensemble, ProbabilityOne gives
        /// 'python.structure.probability.ensemble.json'. An ensemble request for a category the
        /// first switch does not list falls through to the single-model switch, whose default
        /// throws.
        /// </summary>
        public string GetNotebookStructurePath(ProblemCategoryEnum category, bool isEnsemble, OutputTypeEnum outputType)
        {
            // When the assembly location yields no directory, the folder becomes the relative path
            // 'templates'.
            var templatesFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty,
                "templates");

            string lang = string.Empty;

            switch (Language)
            {
                case JupyterLanguageEnum.Python:
                    lang = "python";
                    break;
                case JupyterLanguageEnum.R:
                    lang = "r";
                    break;
                case JupyterLanguageEnum.Octave:
                    lang = "octave";
                    break;
                // Leaves lang empty, so the file names begin with '.structure'.
                case JupyterLanguageEnum.None:
                    break;
                // Reached only for integers outside the declared values, since Init casts without
                // range checks.
                default:
                    throw new System.ArgumentOutOfRangeException();
            }

            if (isEnsemble)
            {
                switch (category)
                {
                    case ProblemCategoryEnum.TimeSeries:
                        return Path.Combine(templatesFolder, $"{lang}.structure.timeseries.ensemble.json");
                    case ProblemCategoryEnum.FunctionFinding:
                        return Path.Combine(templatesFolder, $"{lang}.structure.default.ensemble.json");
                    case ProblemCategoryEnum.Classification:
                    case ProblemCategoryEnum.LogisticRegression:
                        switch (outputType)
                        {
                            case OutputTypeEnum.RawOutput:
                                return Path.Combine(templatesFolder, $"{lang}.structure.raw.ensemble.json");
                            case OutputTypeEnum.ProbabilityOne:
                                return Path.Combine(templatesFolder, $"{lang}.structure.probability.ensemble.json");
                            case OutputTypeEnum.MostLikelyClass:
                                return Path.Combine(templatesFolder,
                                    $"{lang}.structure.classification.ensemble.json");
                            default:
                                throw new System.ArgumentOutOfRangeException(nameof(outputType), outputType, "GetNotebookStructurePath");
                        }
                    case ProblemCategoryEnum.LogicSynthesis:
                        return Path.Combine(templatesFolder, $"{lang}.structure.ls.ensemble.json");
                }
            }

            switch (category)
            {
                case ProblemCategoryEnum.TimeSeries:
                    return Path.Combine(templatesFolder, $"{lang}.structure.timeseries.json");
                case ProblemCategoryEnum.FunctionFinding:
                    return Path.Combine(templatesFolder, $"{lang}.structure.default.json");
                case ProblemCategoryEnum.LogicSynthesis:
                    return Path.Combine(templatesFolder, $"{lang}.structure.ls.json");
                case ProblemCategoryEnum.Classification:
                case ProblemCategoryEnum.LogisticRegression:
                    switch (outputType)
                    {
                        // Raw single-model classification reuses the default template, while the
                        // ensemble branch has its own raw template.
                        case OutputTypeEnum.RawOutput:
                            return Path.Combine(templatesFolder, $"{lang}.structure.default.json");
                        case OutputTypeEnum.ProbabilityOne:
                            return Path.Combine(templatesFolder, $"{lang}.structure.probability.json");
                        case OutputTypeEnum.MostLikelyClass:
                            return Path.Combine(templatesFolder, $"{lang}.structure.classification.json");
                        default:
                            throw new System.ArgumentOutOfRangeException(nameof(outputType), outputType, "GetNotebookStructurePath");
                    }
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(category), category, "GetNotebookStructurePath");
            }
        }

        /// <summary>
        /// Expects at least nine entries in the order of Arguments; fewer throws
        /// IndexOutOfRangeException, and a non-numeric value in an integer slot throws
        /// FormatException. Integer casts to enums are not range-checked.
        /// </summary>
        public void Init(string[] args)
        {
            Language = (JupyterLanguageEnum)System.Convert.ToInt32(args[(int)Arguments.Language]);

            JupyterNotebookPath = args[(int)Arguments.JupyterNotebookPath];
            GepFilePath = args[(int)Arguments.GepFilePath];
            ModelName = args[(int)Arguments.ModelName];
            ModelPath = args[(int)Arguments.ModelPath];
            
            OutputType = (OutputTypeEnum)System.Convert.ToInt32(args[(int)Arguments.OutputType]);
            DataSetsToDeploy = (DataSetsToDeployEnum)System.Convert.ToInt32(args[(int)Arguments.DataSetsToDeploy]);
            ModelCount = System.Convert.ToInt32(args[(int)Arguments.ModelCount]);

            var modelList = args[(int)Arguments.ModelList];

            // For example 'm1,,m2' becomes [m1, m2]; a value without a comma, even an empty one,
            // is added as one name.
            if (modelList.Contains(","))
            {
                ModelNames = modelList.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            else
            {
                ModelNames.Add(modelList);
            }
        }

        /// <summary>
        /// Each member's position is the index of its value in the command-line array, so
        /// reordering members changes the expected argument layout.
        /// </summary>
        private enum Arguments
        {
            Language,
            JupyterNotebookPath,
            GepFilePath,
            ModelName,
            ModelPath,
            OutputType,
            DataSetsToDeploy,
            ModelCount,
            ModelList
        }
    }
}
