namespace DataUp.Excel.BizLogic
{
    /// <summary>
    /// Metadata of one parameter, a column of a sheet (the entity).
    /// </summary>
    public class ParameterDetail
    {
        public string EntityName { get; set; }

        public string EntityDescription { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Type { get; set; }

        public string Units { get; set; }
    }
}
