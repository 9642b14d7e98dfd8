namespace DataUp.Excel.BizLogic
{
    /// <summary>
    /// One field of the file metadata, such as Title; a required field needs a value.
    /// </summary>
    public class MetadataDetail
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public bool IsRequired { get; set; }
    }
}
