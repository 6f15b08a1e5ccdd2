/*
 * Lists problem categories and keeps Unknown far from the numbered ones.
 */
namespace JupyterNotebooksExporter
{
    internal enum ProblemCategoryEnum
    {
        Unknown = 10000,
        /// <summary>
        /// Zero, so a default value is FunctionFinding, not Unknown, and the later members are 1 to
        /// 4.
        /// </summary>
        FunctionFinding = 0,
        Classification,
        TimeSeries,
        LogicSynthesis,
        LogisticRegression,
    }
}
