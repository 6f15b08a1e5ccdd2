/*
 * Supplies the kernelspec metadata for Python, R and Octave notebooks. The base class has no
 * serialized members, so whatever the Metadata.KernelSpec property holds, Json.NET writes the
 * fields of the runtime subclass. Each subclass is prefilled with that language's kernel name,
 * display name and language string.
 */
using Newtonsoft.Json;

namespace JupyterNotebooksExporter.Jupyter
{
    public class KernelSpec
    {
        public KernelSpec()
        {

        }
    }

    public class PythonKernelSpec : KernelSpec
    {
        [JsonProperty("name")]
        public string Name { get; set; } = "python3";

        [JsonProperty("display_name")]
        public string DisplayName { get; set; } = "Python 3";

        [JsonProperty("language")]
        public string Language { get; set; } = "python";
    }
    /// <summary>
    /// Casing differs between languages: this language string is uppercase "R", while the Octave
    /// and Python ones are lowercase.
    /// </summary>
    public class RLanguageKernelSpec : KernelSpec
    {
        [JsonProperty("name")]
        public string Name { get; set; } = "ir";

        [JsonProperty("display_name")]
        public string DisplayName { get; set; } = "R";

        [JsonProperty("language")]
        public string Language { get; set; } = "R";
    }

    public class OctaveLanguageKernelSpec : KernelSpec
    {
        [JsonProperty("name")]
        public string Name { get; set; } = "octave";

        [JsonProperty("display_name")]
        public string DisplayName { get; set; } = "Octave";

        [JsonProperty("language")]
        public string Language { get; set; } = "octave";
    }
}
