namespace SyviNex
{
    /// <summary>
    /// A source folder name and the name that replaces it in the destination.
    /// </summary>
    public class MappingFolderReplace
    {
        public string source_folder { get; set; }
        public string destination_folder { get; set; }
    }
}
