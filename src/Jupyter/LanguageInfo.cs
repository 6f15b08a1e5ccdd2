/*
 * Provides language_info metadata for each kernel language as subclasses of an empty base, so
 * Json.NET writes only the fields of the instance actually assigned. Python and R carry defaults
 * for version, mimetype, file extension, exporter and lexer, while Octave carries only a name. The
 * shape of codemirror_mode differs between them: Python nests a CodeMirrorMode object and R writes
 * a plain string.
 */
using Newtonsoft.Json;
using System;

namespace JupyterNotebooksExporter.Jupyter
{
    public class LanguageInfo
    {
        public LanguageInfo()
        {

        }

    }
    public class PythonLanguageInfo : LanguageInfo
    {
        [JsonProperty("name")]
        public string Name { get; set; } = "python";

        [JsonProperty("version")]
        public string Version { get; set; } = "3.10.9";

        [JsonProperty("mimetype")]
        public string MimeType { get; set; } = "text/x-python";

        [JsonProperty("file_extension")]
        public string FileExtension { get; set; } = ".py";

        [JsonProperty("nbconvert_exporter")]
        public string NbConvertExporter { get; set; } = "python";

        [JsonProperty("pygments_lexer")]
        public string PygmentsLexer { get; set; } = "ipython3";

        /// <summary>
        /// Declared as the base type, but Json.NET writes the runtime PythonCodeMirrorMode, which
        /// gives an object with a name and a version.
        /// </summary>
        [JsonProperty("codemirror_mode")]
        public CodeMirrorMode CodeMirrorMode { get; set; } = new PythonCodeMirrorMode();
    }

    public class RLanguageInfo : LanguageInfo
    { 

        [JsonProperty("name")]
        public string Name { get; set; } = "R";

        [JsonProperty("version")]
        public string Version { get; set; } = "4.3.1";

        [JsonProperty("mimetype")]
        public string MimeType { get; set; } = "text/x-r-source";

        [JsonProperty("file_extension")]
        public string FileExtension { get; set; } = ".r";

        [JsonProperty("nbconvert_exporter")]
        public string NbConvertExporter { get; set; } = "r";

        [JsonProperty("pygments_lexer")]
        public string PygmentsLexer { get; set; } = "r";


        /// <summary>
        /// A string here, so R metadata contains "codemirror_mode": "r" rather than a nested
        /// object.
        /// </summary>
        [JsonProperty("codemirror_mode")]
        public string CodeMirrorMode { get; set; } = "r";

    }

    public class OctaveLanguageInfo : LanguageInfo
    {
        [JsonProperty("name")]
        public string Name { get; set; } = "octave";
    }
}
