/*
 * Groups the notebook-level kernelspec, language_info and jupyter entries. None of them is
 * initialized, so each stays null until assigned.
 */
using Newtonsoft.Json;

namespace JupyterNotebooksExporter.Jupyter
{
    public class Metadata
    {
        [JsonProperty("kernelspec")]
        public KernelSpec KernelSpec { get; set; }

        [JsonProperty("language_info")]
        public LanguageInfo LanguageInfo { get; set; }

        [JsonProperty("jupyter")]
        public Jupyter Jupyter { get; set; }
    }

    public class Jupyter
    {
        /// <summary>
        /// Defaults to true whenever a Jupyter object is created.
        /// </summary>
        [JsonProperty("source_hidden")]
        public bool SourceHidden { get; set; } = true;
    }
}
