namespace DataUp.Excel.BizLogic
{
    /// <summary>
    /// What a best-practice error concerns.
    /// </summary>
    public enum ErrorType
    {
        Data,
        Headers,
        Sheet
    }

    /// <summary>
    /// Mandatory errors must be fixed before a post; suggestions may stay.
    /// </summary>
    public enum ErrorCategory
    {
        Mandatory,
        Suggestion
    }

    /// <summary>
    /// One finding of the best-practice check; ControlName names the rule that found it.
    /// </summary>
    public class ErrorDetail
    {
        public string ControlName { get; set; }

        public string SheetName { get; set; }

        /// <summary>
        /// Where the finding is: a cell address such as $A$1, a chart position, or a table, shape
        /// or sheet name, as the rule gives it.
        /// </summary>
        public string ErrorAddress { get; set; }

        public ErrorType Error { get; set; }

        public ErrorCategory Category { get; set; }

        public string Description { get; set; }

        public string Recommendation { get; set; }

        /// <summary>
        /// Whether the add-in can remove the finding itself.
        /// </summary>
        public bool IsRemovable { get; set; }
    }
}
