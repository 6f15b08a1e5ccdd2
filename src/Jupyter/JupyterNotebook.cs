/*
 * Models a notebook document for Newtonsoft.Json serialization. The root holds the format version
 * numbers, the shared metadata and an ordered list of cells, and each cell holds its source lines
 * and outputs. Root metadata and cell outputs are created with the object, so a newly built
 * notebook already has a metadata object and every cell has an outputs list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace JupyterNotebooksExporter.Jupyter
{
    public class JupyterNotebook
    {
        [JsonProperty("nbformat")]
        public int NbFormat { get; set; } = 4;

        [JsonProperty("nbformat_minor")]
        public int NbFormatMinor { get; set; } = 5;

        [JsonProperty("metadata")]
        public Metadata Metadata { get; set; } = new Metadata();

        [JsonProperty("cells")]
        public List<Cell> Cells { get; set; } = new List<Cell>();
    }

    public class Cell
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("cell_type")]
        public string CellType { get; set; }

        /// <summary>
        /// Each element becomes one string in the JSON source array, and no line breaks are added
        /// here.
        /// </summary>
        [JsonProperty("source")]
        public List<string> Source { get; set; }

        [JsonProperty("metadata")]
        public object CellMetadata { get; set; }

        /// <summary>
        /// Nullable, so a cell without a count is written as null rather than 0.
        /// </summary>
        [JsonProperty("execution_count")]
        public int? ExecutionCount { get; set; }


        [JsonProperty("outputs")]
        public List<Output> Outputs { get; set; } = new List<Output>();

    }

    public class Output
    {
        [JsonProperty("output_type")]
        public string OutputType { get; set; }

        [JsonProperty("mime_type")]
        public string MimeType { get; set; }

        [JsonProperty("data")]
        public List<string> Data { get; set; }
    }
}
