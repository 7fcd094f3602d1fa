using Aspose.Email.Clients.Imap;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SyviNex
{
    public static class Program
    {
        private const string Usage = "Usage:\n"
            + "  SyviNex.exe gmail <imap-host> <port> <user> <password> <source>...\n"
            + "  SyviNex.exe office365 <mailbox>[,<mailbox>...] <source>...\n"
            + "A source is a folder of .eml and .mbox files, or one .mbox file (a Google Takeout export too).\n"
            + "A Google Takeout export is the one source of its run: give no other sources beside it.";

        [STAThread]
        public static int Main(string[] args)
        {
            Form form = CreateForm(args);
            if (form == null)
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }
            Application.Run(form);
            return 0;
        }

        /// <summary>
        /// Builds the migration window from the command line, or returns null when the arguments are wrong.
        /// </summary>
        public static Form CreateForm(string[] args)
        {
            int port = 0;
            // All three checks must pass for gmail: a mode word, host, port, user, password and at
            // least one source, so six arguments or more. The port must parse as an int. When an
            // earlier check fails, TryParse never runs and port stays 0.
            bool gmail = args.Length >= 6 && args[0] == "gmail" && int.TryParse(args[2], out port);
            bool office365 = args.Length >= 3 && args[0] == "office365";
            // Sources follow the fixed arguments: five for gmail and two for office365. For
            // example, "gmail h 993 u p A B" gives the sources A and B.
            string[] sources = args.Skip(gmail ? 5 : 2).ToArray();
            // A source that is neither an existing file nor an existing folder rejects the whole
            // command line, and Main then prints the usage.
            if ((!gmail && !office365) || sources.Any(source => !File.Exists(source) && !Directory.Exists(source)))
            {
                return null;
            }

            // The variable is filled only when it is unset, so a value already set before the
            // start is kept, as the mapping test relies on.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("LOCALAPPDATA")))
            {
                Environment.SetEnvironmentVariable("LOCALAPPDATA", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            }
            // Each run gets its own temp folder, named with a 32-hex-digit GUID, so runs never
            // share files.
            string tempPath = Path.Combine(Path.GetTempPath(), "SyviNex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tempPath);

            TreeView treeView = new TreeView();
            treeView.CheckBoxes = true;
            // Root nodes hold a full path and child nodes hold a bare name, so with this separator
            // a node's FullPath rebuilds a real path.
            treeView.PathSeparator = Path.DirectorySeparatorChar.ToString();
            List<sourceFileList> sourceFileListData = new List<sourceFileList>();
            MBOXFileReader google_takeout_reader = null;
            foreach (string source in sources)
            {
                // The trailing separator is trimmed so that GetFileName("C:\Mail\") gives "Mail"
                // rather than "", and so that AddFolder's root == path test matches.
                string path = Path.GetFullPath(source).TrimEnd(Path.DirectorySeparatorChar);
                sourceFileList item = new sourceFileList();
                // A folder keeps its whole name, while "Saved.mbox" gives "Saved".
                item.FileName = Directory.Exists(path) ? Path.GetFileName(path) : Path.GetFileNameWithoutExtension(path);
                item.FolderList = new List<clsFolderList>();
                if (Directory.Exists(path))
                {
                    item.FilePath = path;
                    AddFolder(item.FolderList, treeView.Nodes, path, path);
                }
                else
                {
                    MBOXFileReader reader = new MBOXFileReader();
                    reader.tempPath = tempPath;
                    // The mbox is read in full here only to learn whether any of its messages
                    // comes from Takeout. The reader writes its files under tempPath.
                    if (reader.MboxReader(path).Any(message => message.google_takeout))
                    {
                        google_takeout_reader = reader;
                    }
                    // The source row of an mbox file shows its folder, not the file itself.
                    item.FilePath = Path.GetDirectoryName(path);
                    // With a null root, only this one node is added: the sibling files of the mbox
                    // are not scanned.
                    clsFolderList folder = AddFolder(item.FolderList, treeView.Nodes, item.FilePath, null);
                    folder.MboxFileList.Add(path);
                    folder.TreeNode.Nodes.Add(Path.GetFileName(path)).Checked = true;
                }
                sourceFileListData.Add(item);
            }

            // A Takeout export must be the only source. The temp folder is removed before
            // returning null, because Main then exits with the usage.
            if (google_takeout_reader != null && sources.Length > 1)
            {
                Directory.Delete(tempPath, true);
                return null;
            }

            if (gmail)
            {
                MigrateToGmail form = new MigrateToGmail();
                form.imapclientservices = new ImapClient(args[1], port, args[3], args[4]);
                form.MailBoxList = new List<string> { args[3] };
                form.defaultusername = args[3];
                form.sourceFileListData = sourceFileListData;
                form.treeView = treeView;
                form.tempPath = tempPath;
                form.google_takeout = google_takeout_reader != null;
                form._google_takeout_mboxfile_reader = google_takeout_reader;
                // Per the Gmail tests, this mode copies at most 30 messages a folder.
                form.SoftwareAs = "Demo";
                return form;
            }
            else
            {
                MigrateToOffice365 form = new MigrateToOffice365();
                // The first mailbox listed is the default for a source whose name matches no
                // mailbox.
                form.MailBoxList = args[1].Split(',').ToList();
                form.defaultusername = form.MailBoxList[0];
                form._access_paramiter = new AccessParameters();
                form._access_paramiter._login_type = "MFA";
                form._access_paramiter.enterprise_client_id = ConfigurationManager.AppSettings["ClientId"];
                form._access_paramiter.enterprise_tenant_id = ConfigurationManager.AppSettings["TenantId"];
                form._access_paramiter.http_client_factory = new Office365SignInStandIn(form.defaultusername);
                form.sourceFileListData = sourceFileListData;
                form.treeView = treeView;
                form.tempPath = tempPath;
                form.google_takeout = google_takeout_reader != null;
                form._google_takeout_mboxfile_reader = google_takeout_reader;
                form.SoftwareAs = "Demo";
                return form;
            }
        }

        /// <summary>
        /// Adds the folder (with its subfolders when root is given) as checked tree nodes and as clsFolderList items.
        /// </summary>
        private static clsFolderList AddFolder(List<clsFolderList> folderList, TreeNodeCollection nodes, string path, string root)
        {
            clsFolderList folder = new clsFolderList();
            folder.FullPath = path;
            // Only the top node shows the full path; below it, a node shows just its folder name.
            folder.TreeNode = nodes.Add(root == null || root == path ? path : Path.GetFileName(path));
            folder.TreeNode.Checked = true;
            folder.MimeFileList = new List<string>();
            folder.MboxFileList = new List<string>();
            folderList.Add(folder);
            if (root != null)
            {
                // Only the files directly in this folder are read here; subfolders are added by
                // the recursion below. The files are sorted so the order is stable.
                folder.MimeFileList.AddRange(Directory.GetFiles(path, "*.eml").OrderBy(file => file));
                foreach (string mbox in Directory.GetFiles(path, "*.mbox").OrderBy(file => file))
                {
                    folder.MboxFileList.Add(mbox);
                    folder.TreeNode.Nodes.Add(Path.GetFileName(mbox)).Checked = true;
                }
                foreach (string subfolder in Directory.GetDirectories(path).OrderBy(dir => dir))
                {
                    // All folders go into one flat list, each parent before its children.
                    AddFolder(folderList, folder.TreeNode.Nodes, subfolder, root);
                }
            }
            return folder;
        }
    }
}
