using System.Collections.Generic;

namespace SyviNex
{
    /// <summary>
    /// One source of a migration: a folder, an MBOX file or a Google Takeout export.
    /// FileName names its top folder in the destination.
    /// </summary>
    public class sourceFileList
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string Mailbox { get; set; }
        public string Status { get; set; }
        public List<clsFolderList> FolderList { get; set; }
    }
}
