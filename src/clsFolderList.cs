using System.Collections.Generic;
using System.Windows.Forms;

namespace SyviNex
{
    /// <summary>
    /// One folder of a source: its path, its node in the folder tree, and its .eml and MBOX files.
    /// </summary>
    public class clsFolderList
    {
        public string FullPath { get; set; }
        public TreeNode TreeNode { get; set; }
        public List<string> MimeFileList { get; set; }
        public List<string> MboxFileList { get; set; }
    }
}
