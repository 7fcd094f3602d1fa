namespace SyviNex
{
    /// <summary>
    /// One message that MBOXFileReader wrote out of an MBOX file.
    /// </summary>
    public class mbox_mime_items
    {
        public string email_file_path { get; set; }
        public string folder_name { get; set; }
        public string[] labels { get; set; }
        public bool google_takeout { get; set; }
    }
}
