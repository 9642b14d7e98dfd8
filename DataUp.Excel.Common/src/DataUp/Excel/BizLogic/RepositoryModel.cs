namespace DataUp.Excel.BizLogic
{
    /// <summary>
    /// A data repository and the user's details for it.
    /// </summary>
    public class RepositoryModel
    {
        public string RepositoryName { get; set; }

        public string RepositoryType { get; set; }

        public string UserName { get; set; }

        public string UserPassword { get; set; }

        public bool IsAgreementAccepted { get; set; }

        public bool IsPasswordRequired { get; set; }

        public string Url { get; set; }
    }
}
