/*
 * Describes the codemirror_mode value of a notebook's language metadata as JSON objects. The base
 * class has no properties of its own, so each subclass supplies its own name and version defaults.
 */
using Newtonsoft.Json;

namespace JupyterNotebooksExporter.Jupyter
{
    public class CodeMirrorMode
    {
        public CodeMirrorMode()
        {

        }
    }

    public class PythonCodeMirrorMode : CodeMirrorMode
    {
        [JsonProperty("name")]
        public string Name { get; set; } = "ipython";

        [JsonProperty("version")]
        public string Version { get; set; } = "3";
    }

    public class RLanguageCodeMirrorMode : CodeMirrorMode
    {
        [JsonProperty("name")]
        public string Name { get; set; } = "r";

        [JsonProperty("version")]
        public string Version { get; set; } = "1";
    }
}
