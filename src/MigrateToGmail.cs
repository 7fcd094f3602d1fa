/*
 * Uploads messages from prepared source files into folders of an IMAP account, and shows progress
 * per source file and per folder in two list views. The host sets the public properties before the
 * form loads: a connected ImapClient, the source file list, the folder tree, the temp path and the
 * edition. The load handler matches each source file to a mailbox and flattens the tree, so that
 * checked nodes decide which folders are copied. Import Now runs LoadData on a BackgroundWorker,
 * which creates each destination folder path, selects it, and appends each message file, retrying
 * on timeout replies. An optional mapping dialog rewrites folder names before they are created.
 */
using Aspose.Email;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using BrightIdeasSoftware;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using vsoftware_comman_api;

namespace SyviNex
{
    /// <summary>
    /// The instance fields are shared between the UI thread and the worker thread. The worker reads
    /// cancel_process, CurrentFolder and tempLog, while the Cancel button and the progress helpers
    /// use them on the UI side. Controls are changed through Invoke whenever the caller is off the
    /// UI thread.
    /// </summary>
    public class MigrateToGmail : Form
    {
        private string rootFolder = "Inbox";
        /// <summary>
        /// LoadData polls this between files, folders and messages. The Cancel button sets it on
        /// the UI thread, and each run clears it at the start. A cancel takes effect at the next
        /// check and never interrupts an append already in progress.
        /// </summary>
        private bool cancel_process = false;
        /// <summary>
        /// Flat list of every node in treeView, filled once on Load by BuildTreeNodeList.
        /// CheckFolderForSave searches it linearly, so a folder is uploaded only if its node is in
        /// this list and checked.
        /// </summary>
        private List<TreeNode> ListTreeNode = new List<TreeNode>();
        /// <summary>
        /// Fallback source for InitFolderPathID. When folder creation fails, the entry named
        /// exactly "Inbox" from this collection is used instead; if the collection is null, the
        /// result stays null.
        /// </summary>
        private ImapFolderInfoCollection folderInfoColl;
        private PersonalStorage personalStorage;
        private PersonalStorage pst;
        /// <summary>
        /// Destination folder for the messages being uploaded. It is replaced before each source
        /// folder or mbox file, and ImportMailItems(string) reads its Name to choose the append
        /// target.
        /// </summary>
        private ImapFolderInfo CurrentFolder;
        private FolderInfo currentFolder;
        private List<savingLogProgress> MessageLog;
        /// <summary>
        /// Log row for the folder being processed. Progress_Step1 creates it, LoadData raises its
        /// saved_message_count, and the progress helpers redraw it with RefreshObject.
        /// </summary>
        private savingLogProgress tempLog;
        /// <summary>
        /// Location of the mapping file handed to FolderMappingReplace. It is set to
        /// FolderMapping.ini under %LOCALAPPDATA% each time the mapping checkbox becomes checked.
        /// </summary>
        private string MappingPath = "";
        /// <summary>
        /// Source-to-destination name pairs that getFolderPath applies in list order with plain
        /// substring Replace. _addandcheckMappingItems keeps entries unique by source_folder, and
        /// the whole list is replaced by the dialog's list when the mapping dialog closes.
        /// </summary>
        private List<MappingFolderReplace> _mappingFolders = new List<MappingFolderReplace>();
        /// <summary>
        /// CreateFolder turns this on when a path level fails within its retry budget, and it then
        /// stays on for the life of the form. From then on, every destination path not already
        /// starting with "inbox" (ignoring case) is nested under Inbox.
        /// </summary>
        private bool prefixInbox = false;
        /// <summary>
        /// Top-level destination folder for the current source file, taken from its FileName.
        /// LoadData places every folder of that file beneath it and copies it into each new log
        /// row.
        /// </summary>
        private string DestinationStoreName = "";
        private string SourceOSTPath = "";
        private IContainer components;

        /// <summary>
        /// Edition string checked in LoadData. "Demo" stops MIME uploads after 30 converted
        /// messages per folder. Any value other than "Full" stops mbox and Takeout uploads after 30
        /// items per file or folder.
        /// </summary>
        public string SoftwareAs { get; set; }
        public Product pd { get; set; }
        /// <summary>
        /// Folder list of the source file being processed. LoadData reassigns it from each
        /// sourceFileList entry before walking it.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }
        /// <summary>
        /// Shared IMAP client used for every folder check, creation, selection and append, so it
        /// must be connected before Import Now is pressed. CreateFolder and LoadData double its
        /// Timeout after timeout errors, and the raised value carries over to all later calls.
        /// </summary>
        public ImapClient imapclientservices { get; set; }
        /// <summary>
        /// Mailbox given during Load to source files whose name matched no entry in MailBoxList.
        /// </summary>
        public string defaultusername { get; set; }
        public string usertype { get; set; }
        /// <summary>
        /// Source files shown in the top list. Load fills in missing Mailbox values, and LoadData
        /// walks the files in order, setting each Status to Running and then to Completed or
        /// Cancel.
        /// </summary>
        public List<sourceFileList> sourceFileListData { get; set; }
        /// <summary>
        /// Working directory for the temporary .eml files written by ImportMailItems(MapiMessage),
        /// and for the message files MBOXFileReader extracts from mbox files.
        /// </summary>
        public string tempPath { get; set; }

        /// <summary>
        /// Folder tree whose checked nodes choose what gets uploaded. It must be set before the
        /// form loads, because Load walks its Nodes outside any try block.
        /// </summary>
        public TreeView treeView { get; set; }

        /// <summary>
        /// Chooses the LoadData branch. True uploads the folders from
        /// _google_takeout_mboxfile_reader; false walks each source file's FolderList.
        /// </summary>
        public bool google_takeout { get; set; }
        /// <summary>
        /// Supplies GoogleTakeOutFolderList and _emlPathList for the Takeout branch, and seeds
        /// mapping entries when the mapping checkbox is checked.
        /// </summary>
        public MBOXFileReader _google_takeout_mboxfile_reader { get; set; }

        /// <summary>
        /// Destination mailboxes that Load compares with source file names, matching on the part
        /// before '@' and ignoring case.
        /// </summary>
        public List<string> MailBoxList { get; set; }

        public bool connecting_thread
        {
            get;
            set;
        }

        /// <summary>
        /// The constructor only lays out controls. All data comes from the public properties, which
        /// the caller must set before showing the form because the Load handler reads them.
        /// </summary>
        public MigrateToGmail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The button's caption doubles as its mode: LoadData switches it to "Cancel" while running
        /// and back to "Exit" when done. In Cancel mode the handler only raises cancel_process, and
        /// the worker stops at its next check. In Exit mode it closes the form.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (buttonCancel.Text== "Cancel")
            {
                cancel_process = true;
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// This method gets the size of an object in bytes.
        /// </summary>
        private int GetObjectSize(object TestObject)
        {
            // Serializes the object with BinaryFormatter into memory and returns the stream
            // length. Any failure, such as a type BinaryFormatter refuses, yields 0; callers then
            // fall back to the file's size on disk.
            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                MemoryStream ms = new MemoryStream();
                bf.Serialize(ms, TestObject);
                return ms.ToArray().Length;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// This method formats byte count in bytes, KB, MB etc. to strings.
        /// </summary>
        private string GetFileSize(double byteCount)
        {
            // Picks the largest 1024-based unit the count reaches and formats it with "##.##",
            // which keeps at most two decimals and drops trailing zeros. For example, 1536 gives
            // "1.5 KB" and 1048576 gives "1 MB". Counts from 1 to 1023 print as they are with "
            // Bytes", and zero or negative counts keep "0 Bytes".
            string size = "0 Bytes";
            if (byteCount >= 1073741824.0)
                size = String.Format("{0:##.##}", byteCount / 1073741824.0) + " GB";
            else if (byteCount >= 1048576.0)
                size = String.Format("{0:##.##}", byteCount / 1048576.0) + " MB";
            else if (byteCount >= 1024.0)
                size = String.Format("{0:##.##}", byteCount / 1024.0) + " KB";
            else if (byteCount > 0 && byteCount < 1024.0)
                size = byteCount.ToString() + " Bytes";

            return size;
        }

        /// <summary>
        /// Starts the upload on a new BackgroundWorker so the form keeps responding. The Import Now
        /// button is disabled first, and LoadData re-enables it after working through a non-empty
        /// source list. No RunWorkerCompleted handler is attached, so all completion UI work
        /// happens inside LoadData.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                BackgroundWorker LoadDataBackgroundWorker = new BackgroundWorker();
                LoadDataBackgroundWorker.DoWork += new DoWorkEventHandler(LoadData);
                buttonMigration.Enabled = false;
                LoadDataBackgroundWorker.RunWorkerAsync();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Prepares the form from the caller's data. Each source file without a Mailbox is marked
        /// Pending and matched to a MailBoxList entry: the part of its FileName before '@' is
        /// compared with the part of each mailbox before '@', ignoring case. The first match wins;
        /// otherwise defaultusername is used. Files that already have a Mailbox keep it and their
        /// Status.
        /// </summary>
        private void MigrateToGmail_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (sourceFileList item in sourceFileListData)
                {
                    if (string.IsNullOrEmpty(item.Mailbox))
                    {
                        try
                        {
                            item.Status = "Pending";
                            bool found_user = false;
                            string filename = item.FileName;
                            string[] _temp_filename = filename.Split('@');
                            // A file name without '@' is compared whole.
                            if (_temp_filename.Count() > 1)
                            {
                                filename = _temp_filename[0];
                            }
                            foreach (string email_item in MailBoxList)
                            {
                                try
                                {
                                    // An entry without '@' leaves this empty, so it can only match
                                    // an empty file name.
                                    string _temp_email = "";
                                    string[] _temp_emailid_s = email_item.Split('@');
                                    if (_temp_emailid_s.Count() > 1)
                                    {
                                        _temp_email = _temp_emailid_s[0];
                                    }

                                    if (filename.ToLower() == _temp_email.ToLower())
                                    {
                                        found_user = true;
                                        item.Mailbox = email_item;
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // With no match, the file falls back to the default mailbox, so every
                            // processed row shows a destination.
                            if (!found_user)
                            {
                                item.Mailbox = defaultusername;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }

            // Shows all rows, matched or not. LoadData later updates these same row objects and
            // redraws them.
            objectListView1.AddObjects(sourceFileListData);

            // Flattens the whole tree, each root followed by its subtree, so CheckFolderForSave
            // can look up any node by FullPath without recursion.
            foreach (TreeNode node in treeView.Nodes)
            {
                ListTreeNode.Add(node);
                BuildTreeNodeList(ListTreeNode, node);
            }
        }

        /// <summary>
        /// This function is recursive: it loads all child TreeView nodes into one list
        /// </summary>
        public void BuildTreeNodeList(List<TreeNode> Nodes, TreeNode Node)
        {
            // Pre-order walk: each child is added before its own children, so a parent always
            // comes before its descendants in the list.
            foreach (TreeNode nodeItem in Node.Nodes)
            {
                Nodes.Add(nodeItem);
                BuildTreeNodeList(Nodes, nodeItem);
            }
        }
        /// <summary>
        /// Makes sure a destination folder path exists on the IMAP server and returns its info, or
        /// returns null on an unhandled failure. The path is normalized, split on '\' and '/', and
        /// each prefix is checked and created level by level, joined with the server's delimiter,
        /// so every parent exists before its child is created. For example, Store\Inbox\Work with
        /// delimiter "/" ensures "Store", then "Store/Inbox", then "Store/Inbox/Work".
        /// </summary>
        private ImapFolderInfo CreateFolder(string folderPath, string FolderType)
        {
            try
            {
                // Counts failures across the whole call. The first six failing levels each restart
                // the path from the top with prefixInbox on; later failures let the loop move on
                // to the next level.
                int retryInterval = 0;
                // Rewrites every occurrence of the exact upper-case "INBOX" to "Inbox"; other
                // casings are left as they are.
                folderPath = folderPath.Replace("INBOX", "Inbox");
                ImapFolderInfo folder = null;
                string _tmpfolder;

                while (true)
                {
                    // Checked on every pass, so after a retry turns on prefixInbox, the rebuilt
                    // path sits under Inbox. The lower-case StartsWith test keeps a path that
                    // already begins with inbox from being nested a second time.
                    if (prefixInbox && !(folderPath.ToLower().StartsWith("inbox")))
                    {
                        folderPath = PathCombine("Inbox", folderPath);
                    }

                    // On Windows, PathCombine joins with '\', so any '/' left in the path is
                    // treated as part of a name and becomes a space instead of an extra level. On
                    // other platforms '/' stays and is split on below.
                    if (Path.DirectorySeparatorChar == '\\')
                    {
                        folderPath = folderPath.Replace("/", " ");
                    }
                    // Square brackets and the prefix "=?UTF-8?Q?" are stripped from the path
                    // before any level is sent to the server.
                    folderPath = folderPath.Replace("[", "");
                    folderPath = folderPath.Replace("]", "");
                    folderPath = folderPath.Replace("=?UTF-8?Q?", "");
                    _tmpfolder = "";
                    bool retry = false;

                    try
                    {
                        // RemoveEmptyEntries drops leading or doubled separators, so \Store\\Inbox
                        // yields just Store and Inbox.
                        string[] _path = folderPath.Split(new string[] { @"\", @"/" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string pathPart in _path)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(pathPart))
                                {
                                    _tmpfolder += pathPart;
                                    if (!imapclientservices.ExistFolder(_tmpfolder))
                                    {
                                        imapclientservices.CreateFolder(_tmpfolder);
                                    }

                                    // Levels are joined with the server's own delimiter, not the
                                    // local separators. The trailing delimiter left after the last
                                    // level is trimmed after the loop.
                                    _tmpfolder += imapclientservices.Delimiter;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A timeout doubles the client Timeout before retrying, for
                                // example 30000 becomes 60000, and the larger value stays for all
                                // later calls.
                                if (ex.Message.ToLower().Contains("timeout"))
                                {
                                    imapclientservices.Timeout += imapclientservices.Timeout;
                                }

                                // Within the budget, the whole path is rebuilt from scratch with
                                // the Inbox prefix turned on. Past the budget, the failing level
                                // is passed over and the loop goes on.
                                if (retryInterval <= 5)
                                {
                                    retryInterval++;
                                    prefixInbox = true;
                                    retry = true;
                                    break;
                                }
                                else
                                {
                                    retryInterval++;
                                }
                            }
                        }

                        // retry restarts the while loop, which rebuilds _tmpfolder from the start;
                        // otherwise the path is finished.
                        if (retry)
                        {
                            continue;
                        }
                        break;
                    }
                    catch
                    {
                        // Errors outside the per-level handling end the loop with whatever levels
                        // were built.
                        break;
                    }
                }

                // Removes the trailing delimiter, taken to be a single character. If no level was
                // built, _tmpfolder is empty, Substring throws, and the outer catch returns null.
                folderPath = _tmpfolder.Substring(0, _tmpfolder.Length - 1);

                // Final lookup fetches the folder info for the full path, creating the folder
                // first if it is still missing.
                if (imapclientservices.ExistFolder(folderPath))
                {
                    folder = imapclientservices.GetFolderInfo(folderPath);
                }
                else
                {
                    imapclientservices.CreateFolder(folderPath);
                    folder = imapclientservices.GetFolderInfo(folderPath);
                }

                return folder;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Wraps CreateFolder with a fallback. When creation returns null or throws, the first
        /// folder named exactly "Inbox" in folderInfoColl is used, so messages land in Inbox
        /// instead of being dropped. With no collection the result is null, and LoadData skips that
        /// folder.
        /// </summary>
        private ImapFolderInfo InitFolderPathID(string folderpath, string folderType)
        {
            ImapFolderInfo _mainFolder = null;

            try
            {
                _mainFolder = CreateFolder(folderpath, folderType);
                if (_mainFolder == null && folderInfoColl != null)
                {
                    foreach (ImapFolderInfo item in folderInfoColl)
                    {
                        if (item.Name == "Inbox")
                        {
                            _mainFolder = item;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                if (folderInfoColl != null)
                {
                    foreach (ImapFolderInfo item in folderInfoColl)
                    {
                        if (item.Name == "Inbox")
                        {
                            _mainFolder = item;
                            break;
                        }
                    }
                }
            }

            return _mainFolder;
        }

        /// <summary>
        /// Joins each non-empty piece of append, split on '\' and '/', onto sourcePath with
        /// Path.Combine, so mixed separators come out in the platform's form. On Windows,
        /// PathCombine("Store", "/Inbox//Work") gives Store\Inbox\Work. An empty sourcePath yields
        /// just the joined pieces, and a null or empty append returns sourcePath unchanged.
        /// </summary>
        private string PathCombine(string sourcePath, string append)
        {
            if (!string.IsNullOrEmpty(append))
            {
                string[] appendItems = append.Split('\\', '/');
                foreach (string item in appendItems)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        sourcePath = Path.Combine(sourcePath, item);
                    }
                }
            }

            return sourcePath;
        }

        /// <summary>
        /// Starts a log row for a folder: builds a fresh tempLog with the store name, folder path
        /// and item count, adds it to the log list and scrolls to it. The progress bar Maximum
        /// becomes counter + 1 because ReportingMessage only sets Value when Maximum &gt; index.
        /// With 10 messages, Maximum is 11, so index 10 is still shown.
        /// </summary>
        private void Progress_Step1(string path, int counter)
        {
            // Assigned before the Invoke, so the worker's later updates to saved_message_count go
            // to this same row object.
            tempLog = new savingLogProgress();
            tempLog.mailbox_name = DestinationStoreName;
            tempLog.folder_path = path;
            tempLog.loaded_message_count = counter;
            tempLog.saved_message_count = 0;

            // The same steps run directly on the UI thread, or are marshaled through Invoke when
            // called from the worker.
            if (progressBar1.InvokeRequired)
            {
                progressBar1.Invoke(new MethodInvoker(delegate
                {
                    progressBar1.Maximum = counter + 1;

                    toolStripStatusL1.Text = "Loading Message : ( " + path + " )";

                    if (tempLog != null)
                    {
                        fastObjectListView1.AddObject(tempLog);
                        fastObjectListView1.RefreshObject(tempLog);
                        fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                    }
                }));
            }
            else
            {
                if (tempLog != null)
                {
                    fastObjectListView1.AddObject(tempLog);
                    fastObjectListView1.RefreshObject(tempLog);
                    fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                }

                toolStripStatusL1.Text = "Loading Message : ( " + path + " )";
                progressBar1.Maximum = counter + 1;
            }
        }

        /// <summary>
        /// Shows "Saving Message i/counter" with the subject and redraws the current log row;
        /// nothing is shown when Subject is null. On the Invoke path it also moves the progress bar
        /// to i.
        /// </summary>
        private void Progress_Step2(int i, int counter, string Subject)
        {
            if (label1.InvokeRequired)
            {
                label1.Invoke(new MethodInvoker(delegate
                {
                    progressBar1.Value = i;

                    if (Subject != null)
                    {
                        toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + Subject.ToString() + " )";

                        if (tempLog != null)
                        {
                            fastObjectListView1.RefreshObject(tempLog);
                        }
                    }

                }));
            }
            else
            {
                if (Subject != null)
                {
                    toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + Subject.ToString() + " )";

                    if (tempLog != null)
                    {
                        fastObjectListView1.RefreshObject(tempLog);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text after the last '\' or '/', ignoring trailing separators. For example,
        /// C:\Data\Sent.mbox gives "Sent.mbox" and Data\ gives "Data". A string made only of
        /// separators gives null.
        /// </summary>
        public string GetLastPathSegment(string path)
        {
            return path
            .Split(new[] { @"\", @"/" }, StringSplitOptions.RemoveEmptyEntries)
            .LastOrDefault();
        }

        /// <summary>
        /// Sets a label's text from any thread and repaints it at once; a null label is ignored.
        /// </summary>
        private void printLabel(Label _label, string msg)
        {
            if (_label != null)
            {
                if (_label.InvokeRequired)
                {
                    _label.Invoke(new MethodInvoker(delegate
                    {
                        _label.Text = msg;
                        _label.Refresh();
                    }));
                }
                else
                {
                    _label.Text = msg;
                    _label.Refresh();
                }
            }
        }
        /// <summary>
        /// Worker-thread body of the upload. It locks the source list and turns the exit button
        /// into a cancel button. For each source file it either walks the FolderList (loose MIME
        /// files first, then the folder's mbox files) or, in Takeout mode, walks the Takeout
        /// folders, and then marks the file Completed or Cancel. Exceptions are swallowed at each
        /// level, so one bad message, folder or file does not stop the others.
        /// </summary>
        private void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // Cleared at the start so a cancel from an earlier run does not stop this one.
            cancel_process = false;
            List<string> f_list = null;

            if (buttonMigration.InvokeRequired)
            {
                buttonMigration.Invoke(new MethodInvoker(delegate
                {
                    objectListView1.Enabled = false;
                    buttonCancel.Text = "Cancel";
                }));
            }
            else
            {
                objectListView1.Enabled = false;
                buttonCancel.Text = "Cancel";
            }

            // With an empty list nothing is uploaded; only the final block below runs, re-enabling
            // the source list and restoring the Exit caption.
            if (sourceFileListData.Count > 0)
            {
                try
                {
                    foreach (sourceFileList sofList in sourceFileListData)
                    {
                        // After a cancel, later files are skipped entirely and keep their current
                        // status.
                        if (!cancel_process)
                        {
                            if (!google_takeout)
                            {
                                // Per-file state used by Progress_Step1 and the path building
                                // below is set before any folder is touched.
                                SourceOSTPath = sofList.FilePath;
                                FolderList = sofList.FolderList;
                                DestinationStoreName = sofList.FileName;
                                if (FolderList != null && (!cancel_process))
                                {
                                    if (buttonMigration.InvokeRequired)
                                    {
                                        buttonMigration.Invoke(new MethodInvoker(delegate
                                        {
                                            buttonMigration.Enabled = false;
                                            sofList.Status = "Running";
                                            objectListView1.RefreshObject(sofList);
                                        }));
                                    }
                                    else
                                    {
                                        buttonMigration.Enabled = false;
                                        sofList.Status = "Running";
                                        objectListView1.RefreshObject(sofList);
                                    }
                                    try
                                    {
                                        foreach (clsFolderList clsFLItem in FolderList)
                                        {
                                            if ((!cancel_process) && clsFLItem.TreeNode != null)
                                            {
                                                // The destination path is the folder's FullPath with
                                                // the source file path cut out, placed under the
                                                // store name. A FullPath of the file path followed
                                                // by \Inbox\Work becomes <FileName>\Inbox\Work, and
                                                // the file's own root maps to the store name alone.
                                                string __path = clsFLItem.FullPath;
                                                string _path_new = "";
                                                __path = __path.Replace(sofList.FilePath, "");
                                                if (string.IsNullOrEmpty(__path))
                                                {
                                                    _path_new = __path = DestinationStoreName;
                                                }
                                                else
                                                {
                                                    _path_new = PathCombine(DestinationStoreName, __path);
                                                }

                                                // With mapping on, the name replacements and the
                                                // removal of the store root names apply to the whole
                                                // destination path.
                                                if (checkBoxMappingFolder.Checked)
                                                {
                                                    _path_new = getFolderPath(_path_new);
                                                }


                                                int counter = 0;
                                                // A null MimeFileList leaves counter at 0 and f_list
                                                // null; the upload test below checks MimeFileList
                                                // again before using it.
                                                try
                                                {
                                                    f_list = clsFLItem.MimeFileList;
                                                    counter = f_list.Count;
                                                }
                                                catch
                                                {

                                                }

                                                // A log row is added for every folder with a tree
                                                // node, even one that is unchecked or has no files,
                                                // before the checked-node test runs.
                                                Progress_Step1(__path, counter);
                                                // Uploads only when the folder's tree node FullPath
                                                // matches a node in ListTreeNode that is checked.
                                                if (CheckFolderForSave(clsFLItem.TreeNode.FullPath) && (!cancel_process) && clsFLItem.MimeFileList != null)
                                                {
                                                    CurrentFolder = InitFolderPathID(_path_new, "folder");
                                                    if (CurrentFolder != null && (!cancel_process))
                                                    {
                                                        try
                                                        {
                                                            if (counter > 0)
                                                            {
                                                                int i = 0;
                                                                // Selecting and subscribing the folder is best
                                                                // effort. Failures are ignored, and appends still
                                                                // target CurrentFolder.Name.
                                                                try
                                                                {
                                                                    imapclientservices.SelectFolder(CurrentFolder.Name);
                                                                    imapclientservices.SubscribeFolder(imapclientservices.CurrentFolder.Name);
                                                                }
                                                                catch (Exception)
                                                                {

                                                                }

                                                                foreach (string item in f_list)
                                                                {
                                                                    // Demo edition: the folder's loop stops once 30
                                                                    // messages have been converted.
                                                                    if (SoftwareAs == "Demo" && i > 29)
                                                                    {
                                                                        break;
                                                                    }

                                                                    if ((!cancel_process))
                                                                    {
                                                                        try
                                                                        {
                                                                            if (File.Exists(item))
                                                                            {
                                                                                // Each file is loaded and converted only to read its
                                                                                // subject and size. The upload itself sends the
                                                                                // original file from disk through
                                                                                // ImportMailItems(string).
                                                                                MailMessage msg = MailMessage.Load(item);
                                                                                if (msg != null)
                                                                                {
                                                                                    MapiMessage message = MapiMessage.FromMailMessage(msg);
                                                                                    if (message != null)
                                                                                    {
                                                                                        // i counts converted messages, not files, so missing
                                                                                        // or unreadable files do not advance the progress.
                                                                                        i++;

                                                                                        tempLog.saved_message_count = i;

                                                                                        bool send_status = true;
                                                                                        // The size comes from serializing the MapiMessage,
                                                                                        // with the file length used when serialization
                                                                                        // yields 0.
                                                                                        long mailsize = GetObjectSize(message);
                                                                                        if (mailsize == 0)
                                                                                        {
                                                                                            mailsize = GetFileSize(item);
                                                                                        }

                                                                                        // For these two hosts, messages larger than 26214400
                                                                                        // bytes are skipped without an upload attempt; other
                                                                                        // hosts receive every message.
                                                                                        if (imapclientservices.Host == "imap.gmail.com" || imapclientservices.Host == "imap.mail.yahoo.com")
                                                                                        {
                                                                                            if (((mailsize > 26000000) && (mailsize > 26214400)))
                                                                                            {
                                                                                                send_status = false;
                                                                                            }
                                                                                        }

                                                                                        if (send_status)
                                                                                        {
                                                                                            // The long mailsize goes to the double overload
                                                                                            // through implicit conversion, so a size of 1572864
                                                                                            // shows "1.5 MB" on the size label.
                                                                                            string _str = GetFileSize(mailsize);

                                                                                            printLabel(labelItemSize, "Mail Size : " + _str);

                                                                                            // ImportMailItems returns "Success" or "Error: ..."
                                                                                            // text, and only replies containing "timeout" are
                                                                                            // retried. retryInterval++ < 5 tests the value
                                                                                            // before incrementing, so at most 5 retries follow
                                                                                            // the first attempt, and a cancel also ends
                                                                                            // retrying.
                                                                                            int retryInterval = 0;
                                                                                            while (true)
                                                                                            {
                                                                                                string str = ImportMailItems(item);

                                                                                                tempLog.saved_message_count = i;
                                                                                                string progressReport;
                                                                                                // The status line and progress bar only update when
                                                                                                // the message has a subject.
                                                                                                if (message.Subject != null)
                                                                                                {
                                                                                                    progressReport = str + " -- Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject.ToString() + " )";
                                                                                                    ReportingMessage(progressReport, i, tempLog);
                                                                                                }

                                                                                                if (str.ToLower().Contains("timeout") && !cancel_process && retryInterval++ < 5)
                                                                                                {
                                                                                                    // Each timeout retry doubles the client Timeout for
                                                                                                    // all later calls too, for example 20000, then
                                                                                                    // 40000, then 80000.
                                                                                                    imapclientservices.Timeout += imapclientservices.Timeout;
                                                                                                    string progressReport2 = "Please wait reupload " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject.ToString() + " )";
                                                                                                    ReportingMessage(progressReport2, i, tempLog);
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    break;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                        catch
                                                                        {

                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {

                                                        }
                                                    }
                                                }

                                                // A folder's mbox files are handled after its loose
                                                // MIME files, and each one goes into its own
                                                // subfolder of the folder's destination path.
                                                if (clsFLItem.MboxFileList != null && clsFLItem.MboxFileList.Count > 0)
                                                {
                                                    int i = 0;
                                                    foreach (string item2 in clsFLItem.MboxFileList)
                                                    {
                                                        // Passes only if a checked node in ListTreeNode has
                                                        // a FullPath equal to this mbox file path.
                                                        if ((!cancel_process) && (CheckFolderForSave(item2)) && (!cancel_process))
                                                        {
                                                            if (File.Exists(item2))
                                                            {
                                                                // The subfolder name is the file name cut at its
                                                                // first dot: "Sent.mbox" gives "Sent", and
                                                                // "Old.Sent.mbox" gives "Old".
                                                                string _parfolder = GetLastPathSegment(item2);

                                                                if (!string.IsNullOrEmpty(_parfolder) && _parfolder.Contains('.'))
                                                                {
                                                                    _parfolder = _parfolder.Split('.')[0];
                                                                }

                                                                string newFolder = PathCombine(_path_new, _parfolder);
                                                                try
                                                                {
                                                                    // With mapping on, only this subfolder name is
                                                                    // remapped and joined to the already-mapped parent.
                                                                    // __path is also updated so the log row shows the
                                                                    // new path.
                                                                    if (checkBoxMappingFolder.Checked)
                                                                    {
                                                                        __path = newFolder = PathCombine(_path_new, getFolderPath(_parfolder));
                                                                    }

                                                                    CurrentFolder = InitFolderPathID(newFolder, "folder");
                                                                    if (CurrentFolder != null)
                                                                    {
                                                                        try
                                                                        {
                                                                            imapclientservices.SelectFolder(CurrentFolder.Name);
                                                                            imapclientservices.SubscribeFolder(imapclientservices.CurrentFolder.Name);
                                                                        }
                                                                        catch (Exception)
                                                                        {

                                                                        }

                                                                        // Each mbox file is split into individual message
                                                                        // files under tempPath; the returned list drives the
                                                                        // count, the log row and the uploads.
                                                                        MBOXFileReader mbreader = new MBOXFileReader();
                                                                        mbreader.tempPath = tempPath;
                                                                        List<mbox_mime_items> allItems = mbreader.MboxReader(item2, false, null, toolStripStatusL1);
                                                                        counter = allItems.Count;
                                                                        // counter now holds this file's message count, and a
                                                                        // new log row replaces tempLog for it.
                                                                        Progress_Step1(__path, counter);
                                                                        if (counter > 0)
                                                                        {
                                                                            i = 0;
                                                                            foreach (mbox_mime_items itemMboxMime in allItems)
                                                                            {
                                                                                // i is counted before the edition check, so in
                                                                                // non-Full editions the 31st item triggers the break
                                                                                // and at most 30 are tried.
                                                                                i++;
                                                                                if (cancel_process)
                                                                                {
                                                                                    break;
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (SoftwareAs != "Full")
                                                                                    {
                                                                                        if (i > 30)
                                                                                        {
                                                                                            break;
                                                                                        }
                                                                                    }
                                                                                }

                                                                                tempLog.saved_message_count = i;

                                                                                try
                                                                                {
                                                                                    if (File.Exists(itemMboxMime.email_file_path))
                                                                                    {
                                                                                        MailMessage _mailmsg = MailMessage.Load(itemMboxMime.email_file_path);

                                                                                        if (_mailmsg != null)
                                                                                        {
                                                                                            MapiMessage message = MapiMessage.FromMailMessage(_mailmsg);

                                                                                            if (message != null)
                                                                                            {
                                                                                                // Contacts, tasks, sticky notes, appointments and
                                                                                                // activities are skipped by a case-insensitive
                                                                                                // substring test on MessageClass; they still count
                                                                                                // toward i.
                                                                                                if (!message.MessageClass.ToLower().Contains("contact") && !message.MessageClass.ToLower().Contains("task") && !message.MessageClass.ToLower().Contains("stickynote") && !message.MessageClass.ToLower().Contains("appointment") && !message.MessageClass.ToLower().Contains("activity"))
                                                                                                {
                                                                                                    try
                                                                                                    {
                                                                                                        bool send_status = true;
                                                                                                        long mailsize = GetObjectSize(message);
                                                                                                        if (mailsize == 0)
                                                                                                        {
                                                                                                            mailsize = GetFileSize(itemMboxMime.email_file_path);
                                                                                                        }

                                                                                                        if (imapclientservices.Host == "imap.gmail.com" || imapclientservices.Host == "imap.mail.yahoo.com")
                                                                                                        {
                                                                                                            if ((mailsize > 26000000) && (mailsize > 26214400))
                                                                                                            {
                                                                                                                send_status = false;
                                                                                                            }
                                                                                                        }

                                                                                                        if (send_status)
                                                                                                        {
                                                                                                            string _str = GetFileSize(mailsize);
                                                                                                            printLabel(labelItemSize, "Mail Size : " + _str);
                                                                                                            int retryInterval = 0;
                                                                                                            while (true)
                                                                                                            {
                                                                                                                string str = ImportMailItems(itemMboxMime.email_file_path);

                                                                                                                tempLog.saved_message_count = i;
                                                                                                                string progressReport;
                                                                                                                if (message.Subject != null)
                                                                                                                {
                                                                                                                    progressReport = str + " -- Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject.ToString() + " )";
                                                                                                                    ReportingMessage(progressReport, i, tempLog);
                                                                                                                }

                                                                                                                if (str.ToLower().Contains("timeout") && !cancel_process && retryInterval++ < 5)
                                                                                                                {
                                                                                                                    imapclientservices.Timeout += imapclientservices.Timeout;
                                                                                                                    string progressReport2 = "Please wait reupload " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject.ToString() + " )";
                                                                                                                    ReportingMessage(progressReport2, i, tempLog);
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    break;
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                    catch
                                                                                                    {

                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }

                                                                                    }
                                                                                }
                                                                                catch
                                                                                {

                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                catch (Exception x2)
                                                                {
                                                                    Console.WriteLine(x2.Message);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            else if (_google_takeout_mboxfile_reader != null)
                            {
                                // Takeout mode: each Takeout folder name selects its messages from
                                // the reader's shared list and is mapped to a server path by
                                // getFolderPath. The folder gets a log row only after its server
                                // folder exists. This loop reads nothing from the current sofList.
                                foreach (string folderPath in _google_takeout_mboxfile_reader.GoogleTakeOutFolderList)
                                {
                                    try
                                    {
                                        int i = 0;
                                        int itemCount = 0;
                                        // Uses an exact, case-sensitive folder_name match. A
                                        // folder with no matching items gives an empty list and is
                                        // skipped.
                                        List<mbox_mime_items> _items = SortingMimeItemsList(_google_takeout_mboxfile_reader._emlPathList, folderPath);

                                        if (_items != null)
                                        {
                                            int counter = _items.Count();
                                            if (counter > 0)
                                            {
                                                // getFolderPath applies the mappings only when the
                                                // checkbox is checked, but it always drops the store
                                                // root names and normalizes separators.
                                                string _path = getFolderPath(folderPath);
                                                CurrentFolder = InitFolderPathID(_path, "folder");
                                                if (CurrentFolder != null)
                                                {
                                                    try
                                                    {
                                                        imapclientservices.SelectFolder(CurrentFolder.Name);
                                                        imapclientservices.SubscribeFolder(imapclientservices.CurrentFolder.Name);
                                                    }
                                                    catch (Exception)
                                                    {

                                                    }

                                                    Progress_Step1(folderPath, counter);

                                                    foreach (mbox_mime_items item in _items)
                                                    {
                                                        i++;
                                                        itemCount++;
                                                        string importMailStatus = "";
                                                        tempLog.saved_message_count = i;

                                                        if (cancel_process)
                                                        {
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            if (SoftwareAs != "Full")
                                                            {
                                                                if (i > 30)
                                                                {
                                                                    break;
                                                                }
                                                            }
                                                        }

                                                        try
                                                        {
                                                            if (File.Exists(item.email_file_path))
                                                            {
                                                                MailMessage _mailmsg = MailMessage.Load(item.email_file_path);
                                                                if (_mailmsg != null)
                                                                {
                                                                    bool send_status = true;
                                                                    // Unlike the other branches, this measures the
                                                                    // MailMessage itself and does no message-class
                                                                    // filtering.
                                                                    long mailsize = GetObjectSize(_mailmsg);
                                                                    if (mailsize == 0)
                                                                    {
                                                                        mailsize = GetFileSize(item.email_file_path);
                                                                    }

                                                                    if (imapclientservices.Host == "imap.gmail.com" || imapclientservices.Host == "imap.mail.yahoo.com")
                                                                    {
                                                                        if ((mailsize > 26000000) && (mailsize > 26214400))
                                                                        {
                                                                            send_status = false;
                                                                        }
                                                                    }

                                                                    if (send_status)
                                                                    {
                                                                        string _str = GetFileSize(mailsize);
                                                                        printLabel(labelItemSize, "Mail Size : " + _str);
                                                                        int retryInterval = 0;
                                                                        while (true)
                                                                        {
                                                                            importMailStatus = ImportMailItems(item.email_file_path);

                                                                            tempLog.saved_message_count = i;
                                                                            string progressReport;
                                                                            if (_mailmsg.Subject != null)
                                                                            {
                                                                                progressReport = importMailStatus + " -- Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + _mailmsg.Subject.ToString() + " )";
                                                                                ReportingMessage(progressReport, i, tempLog);
                                                                            }

                                                                            if (importMailStatus.ToLower().Contains("timeout") && !cancel_process && retryInterval++ < 5)
                                                                            {
                                                                                imapclientservices.Timeout += imapclientservices.Timeout;
                                                                                string progressReport2 = "Please wait reupload " + i.ToString() + "/" + counter.ToString() + ": ( " + _mailmsg.Subject.ToString() + " )";
                                                                                ReportingMessage(progressReport2, i, tempLog);
                                                                            }
                                                                            else
                                                                            {
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {

                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }

                            // Final status for this file: Cancel if a cancel arrived at any point
                            // during it, otherwise Completed, even when individual messages
                            // failed.
                            if (buttonMigration.InvokeRequired)
                            {
                                buttonMigration.Invoke(new MethodInvoker(delegate
                                {
                                    if (cancel_process)
                                    {
                                        sofList.Status = "Cancel";
                                    }
                                    else
                                    {
                                        sofList.Status = "Completed";
                                    }

                                    objectListView1.RefreshObject(sofList);
                                }));
                            }
                            else
                            {
                                if (cancel_process)
                                {
                                    sofList.Status = "Cancel";
                                }
                                else
                                {
                                    sofList.Status = "Completed";
                                }

                                objectListView1.RefreshObject(sofList);
                            }
                        }
                    }

                    // After the last file, Import Now is re-enabled and the progress bar is reset
                    // to zero.
                    if (buttonMigration.InvokeRequired)
                    {
                        buttonMigration.Invoke(new MethodInvoker(delegate
                        {
                            buttonMigration.Enabled = true;
                            progressBar1.Value = 0;
                            toolStripStatusL1.Text = "Gmail or IMAP Account Import process has been completed successfully";
                        }));
                    }
                    else
                    {
                        buttonMigration.Enabled = true;
                        progressBar1.Value = 0;
                        toolStripStatusL1.Text = "Gmail or IMAP Account Import process has been completed successfully";
                    }
                }
                catch
                {

                }
            }

            // Runs after the main work whether or not the list was empty. The source list becomes
            // editable again, and the caption returns to "Exit", so the next button2_Click closes
            // the form.
            if (buttonMigration.InvokeRequired)
            {
                buttonMigration.Invoke(new MethodInvoker(delegate
                {
                    objectListView1.Enabled = true;
                    buttonCancel.Text = "Exit";
                }));
            }
            else
            {
                objectListView1.Enabled = true;
                buttonCancel.Text = "Exit";
            }
        }

        /// <summary>
        /// Returns the file's length in bytes, or 0 when the file is missing, unreadable or the
        /// path is invalid. It serves as the fallback when serialization gives no size.
        /// </summary>
        private long GetFileSize(string filePath)
        {
            long filesize = 0;
            try
            {
                FileInfo fileInfo = new FileInfo(filePath);
                filesize = fileInfo.Length;
            }
            catch
            {

            }

            return filesize;
        }

        /// <summary>
        /// Shows a status message, moves the progress bar and redraws the log row from any thread.
        /// The bar only moves when 0 &lt; index &lt; Maximum; with Maximum = counter + 1 from
        /// Progress_Step1, that allows every index from 1 to counter. Any exception, including one
        /// from Invoke, is swallowed.
        /// </summary>
        private void ReportingMessage(string message, int index, savingLogProgress tempLog)
        {
            try
            {
                if (toolStripStatusL1.InvokeRequired)
                {
                    toolStripStatusL1.Invoke(new MethodInvoker(delegate
                    {
                        if (message != null)
                        {
                            toolStripStatusL1.Text = message;
                            toolStripStatusL1.Refresh();
                        }

                        if (index > 0 && progressBar1.Maximum > index)
                        {
                            progressBar1.Value = index;
                        }

                        if (tempLog != null)
                        {
                            fastObjectListView1.RefreshObject(tempLog);
                        }
                    }));
                }
                else
                {
                    if (message != null)
                    {
                        toolStripStatusL1.Text = message;
                        toolStripStatusL1.Refresh();
                    }

                    if (index > 0 && progressBar1.Maximum > index)
                    {
                        progressBar1.Value = index;
                    }

                    if (tempLog != null)
                    {
                        fastObjectListView1.RefreshObject(tempLog);
                    }
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Turns a source folder path into a server folder path. With the checkbox checked, each
        /// mapping with a non-empty source_folder is applied in list order as a plain substring
        /// Replace. A later mapping therefore sees the output of earlier ones, and "Sent" also
        /// rewrites part of "Sent Items". The two store root names are then removed and the path is
        /// rebuilt from its non-empty pieces, so Top of Personal Folders\Inbox becomes Inbox.
        /// </summary>
        private string getFolderPath(string folderPath)
        {
            try
            {
                string[] f_s;
                try
                {
                    if (checkBoxMappingFolder.Checked)
                    {
                        if (_mappingFolders != null && _mappingFolders.Count > 0)
                        {
                            foreach (MappingFolderReplace item in _mappingFolders)
                            {
                                if (!string.IsNullOrEmpty(item.source_folder))
                                {
                                    folderPath = folderPath.Replace(item.source_folder, item.destination_folder);
                                }
                            }
                        }
                    }
                }
                catch
                {

                }

                folderPath = folderPath.Replace("Top of Personal Folders", "");
                folderPath = folderPath.Replace("Top of Information Store", "");

                // Only '\' is split on here. A '/' inside a piece is still split by PathCombine,
                // so it also becomes a level break.
                f_s = folderPath.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
                folderPath = "";
                foreach (string f_s_item in f_s)
                {
                    folderPath = PathCombine(folderPath, f_s_item);
                }

                return folderPath;
            }
            catch
            {

            }

            // On an unexpected error, the path is returned with whatever changes were already
            // made.
            return folderPath;
        }

        /// <summary>
        /// Keeps the items whose folder_name equals search exactly, in their original order. A null
        /// list gives an empty list, never null.
        /// </summary>
        public List<mbox_mime_items> SortingMimeItemsList(List<mbox_mime_items> all_items_List, string search)
        {
            List<mbox_mime_items> _temp_items = new List<mbox_mime_items>();
            try
            {
                if (all_items_List != null)
                {
                    foreach (var item in all_items_List)
                    {
                        if (item.folder_name == search)
                        {
                            _temp_items.Add(item);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            return _temp_items;
        }

        /// <summary>
        /// Uploads a MapiMessage into the folder selected on the client when CurrentFolder is set.
        /// The status text from ImportMailItems is discarded and exceptions are swallowed.
        /// </summary>
        private void ImportOffice365Server(string itemType, MapiMessage message)
        {
            try
            {
                if (CurrentFolder != null)
                {
                    try
                    {
                        if (itemType == "IPF.Note" || itemType == "IPM.Note")
                        {
                            ImportMailItems(message);
                        }
                        else
                        {
                            ImportMailItems(message);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Saves the MapiMessage as an .eml file with a random hex name in tempPath, then appends
        /// that file to the folder currently selected on the client. The temp file is deleted after
        /// a successful append. On an append error it remains, and the text "Error: " plus the
        /// exception message is returned.
        /// </summary>
        private string ImportMailItems(MapiMessage message)
        {
            try
            {
                string tmppath = PathCombine(tempPath, GetFormNumber() + ".eml");
                message.Save(tmppath, Aspose.Email.SaveOptions.DefaultEml);

                try
                {
                    if (imapclientservices.CurrentFolder != null && !string.IsNullOrEmpty(imapclientservices.CurrentFolder.Name))
                    {
                        imapclientservices.AppendMessage(imapclientservices.CurrentFolder.Name, tmppath);
                        File.Delete(tmppath);
                        return "Success";
                    }
                }
                catch (Exception Ex)
                {
                    return "Error: " + Ex.Message;
                }
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }

            return "Success";
        }

        /// <summary>
        /// Appends a message file from disk, unchanged, to CurrentFolder by name, whichever folder
        /// the client has selected. LoadData inspects the returned text: "Success"; "Error: " plus
        /// the exception message, retried when it contains "timeout"; or "Error: no folder
        /// selected" when CurrentFolder is null or unnamed.
        /// </summary>
        private string ImportMailItems(string MimePath)
        {
            try
            {
                if (CurrentFolder != null && !string.IsNullOrEmpty(CurrentFolder.Name))
                {
                    imapclientservices.AppendMessage(CurrentFolder.Name, MimePath);
                    return "Success";
                }
            }
            catch (Exception Ex)
            {
                return "Error: " + Ex.Message;
            }

            return "Error: no folder selected";
        }

        /// <summary>
        /// Builds a short name by XOR-ing the four 32-bit words of a new GUID and formatting the
        /// result as upper-case hex without leading zeros, so it is 1 to 8 characters long.
        /// </summary>
        public string GetFormNumber()
        {
            byte[] bytes = Guid.NewGuid().ToByteArray();
            uint _uid = BitConverter.ToUInt32(bytes, 0) ^ BitConverter.ToUInt32(bytes, 4) ^ BitConverter.ToUInt32(bytes, 8) ^ BitConverter.ToUInt32(bytes, 12);
            return _uid.ToString("X");
        }

        /// <summary>
        /// Returns the Checked state of the first node in ListTreeNode whose FullPath equals
        /// fullpath, or false when no node matches. The comparison is exact and case-sensitive.
        /// </summary>
        private bool CheckFolderForSave(string fullpath)
        {
            bool status = false;

            foreach (TreeNode item in ListTreeNode)
            {
                if (item.FullPath == fullpath)
                {
                    if (item.Checked)
                    {
                        status = true;
                    }
                    else
                    {
                        status = false;
                    }
                    break;
                }
            }
            return status;
        }

        /// <summary>
        /// Adds a mapping only if no existing entry has the same source_folder. The first entry for
        /// a name wins, so entries kept from an earlier dialog are not overwritten when the
        /// checkbox is checked again.
        /// </summary>
        private void _addandcheckMappingItems(MappingFolderReplace _newitems)
        {
            bool status = false;
            foreach (MappingFolderReplace _mappingitems in _mappingFolders)
            {
                if (_mappingitems.source_folder == _newitems.source_folder)
                {
                    status = true;
                    break;
                }
            }

            if (!status)
            {
                _mappingFolders.Add(_newitems);
            }
        }

        /// <summary>
        /// When the box becomes checked, this builds default mappings for every folder name and
        /// opens the mapping dialog. Unchecking does nothing here, but getFolderPath and LoadData
        /// read the box, so mappings stop applying while it is unchecked. Each default maps a name
        /// to itself with '$', '{', '}', '(' and ')' removed and the ends trimmed, so "{Drafts} "
        /// maps to "Drafts".
        /// </summary>
        private void checkBoxMappingFolder_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxMappingFolder.Checked)
            {
                if(_mappingFolders == null)
                {
                    _mappingFolders = new List<MappingFolderReplace>();
                }

                // The mapping file sits in the user's local application data folder; the dialog
                // receives this path along with the list.
                MappingPath = PathCombine(Environment.ExpandEnvironmentVariables("%LOCALAPPDATA%"), "FolderMapping.ini");

                if (_mappingFolders == null)
                {
                    _mappingFolders = new List<MappingFolderReplace>();
                }

                try
                {
                    if (sourceFileListData != null)
                    {
                        foreach (sourceFileList item in sourceFileListData)
                        {
                            // In Takeout mode the whole Takeout path is the source name. The
                            // folder list is the same for every source file, so later passes only
                            // produce duplicates, which _addandcheckMappingItems drops.
                            if (google_takeout)
                            {
                                if (_google_takeout_mboxfile_reader != null && _google_takeout_mboxfile_reader.GoogleTakeOutFolderList != null)
                                {
                                    foreach (string FolderPath in _google_takeout_mboxfile_reader.GoogleTakeOutFolderList)
                                    {
                                        string value = FolderPath;
                                        value = value.Replace("$", "");
                                        value = value.Replace("{", "");
                                        value = value.Replace("}", "");
                                        value = value.Replace("(", "");
                                        value = value.Replace(")", "");
                                        value = value.Trim();

                                        MappingFolderReplace _mappingFolders_temp = new MappingFolderReplace();
                                        _mappingFolders_temp.source_folder = FolderPath;
                                        _mappingFolders_temp.destination_folder = value;
                                        _addandcheckMappingItems(_mappingFolders_temp);

                                    }
                                }
                            }
                            else
                            {
                                if (item.FolderList != null)
                                {
                                    foreach (clsFolderList fl_item in item.FolderList)
                                    {
                                        if (fl_item.TreeNode != null && fl_item.FullPath != null)
                                        {
                                            if (fl_item.FullPath != null)
                                            {
                                                // The source name is the last path segment cut at
                                                // its first dot, the same cut LoadData applies to
                                                // mbox file names.
                                                string _parfolder = fl_item.FullPath;
                                                _parfolder = _parfolder.Split('\\', '/').LastOrDefault();
                                                if (_parfolder.Contains('.'))
                                                {
                                                    _parfolder = _parfolder.Split('.')[0];
                                                }

                                                string value = _parfolder;
                                                value = value.Replace("$", "");
                                                value = value.Replace("{", "");
                                                value = value.Replace("}", "");
                                                value = value.Replace("(", "");
                                                value = value.Replace(")", "");
                                                value = value.Trim();

                                                MappingFolderReplace _mappingFolders_temp = new MappingFolderReplace();
                                                _mappingFolders_temp.source_folder = _parfolder;
                                                _mappingFolders_temp.destination_folder = value;
                                                _addandcheckMappingItems(_mappingFolders_temp);
                                            }
                                            if (fl_item.MboxFileList != null)
                                            {
                                                foreach (string fl_MboxFileList_item in fl_item.MboxFileList)
                                                {
                                                    string _parfolder = fl_MboxFileList_item;
                                                    _parfolder = _parfolder.Split('\\', '/').LastOrDefault();
                                                    if (_parfolder.Contains('.'))
                                                    {
                                                        _parfolder = _parfolder.Split('.')[0];
                                                    }

                                                    string value = _parfolder;
                                                    value = value.Replace("$", "");
                                                    value = value.Replace("{", "");
                                                    value = value.Replace("}", "");
                                                    value = value.Replace("(", "");
                                                    value = value.Replace(")", "");
                                                    value = value.Trim();

                                                    MappingFolderReplace _mappingFolders_temp = new MappingFolderReplace();
                                                    _mappingFolders_temp.source_folder = _parfolder;
                                                    _mappingFolders_temp.destination_folder = value;
                                                    _addandcheckMappingItems(_mappingFolders_temp);
                                                }
                                            }
                                        }
                                    }


                                }
                            }
                        }
                    }
                }
                catch
                {

                }


                // The dialog receives the current list and the file path. When it closes, whatever
                // list it holds is taken back, so its edits drive getFolderPath.
                FolderMappingReplace folderMappingForm = new FolderMappingReplace();
                folderMappingForm._mappingFolders = _mappingFolders;
                folderMappingForm.MappingPath = MappingPath;
                folderMappingForm.StartPosition = FormStartPosition.CenterParent;
                folderMappingForm.FormClosed += new FormClosedEventHandler((_, arg) =>
                {
                    try
                    {
                        _mappingFolders = folderMappingForm._mappingFolders;
                    }
                    catch
                    {
                    }
                });

                // Modal: the checkbox handler waits here until the dialog closes.
                folderMappingForm.ShowDialog();
            }

        }


        #region UI Panel Design

        /// <summary>
        /// Declares the GDI call that creates a rounded-rectangle region and returns its handle.
        /// </summary>
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn
        (
            int nLeftRect,     // x-coordinate of upper-left corner
            int nTopRect,      // y-coordinate of upper-left corner
            int nRightRect,    // x-coordinate of lower-right corner
            int nBottomRect,   // y-coordinate of lower-right corner
            int nWidthEllipse, // width of ellipse
            int nHeightEllipse // height of ellipse
        );
        #endregion

        /// <summary>
        /// Disposes the designer components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The AspectName values bind the top list's columns to FilePath, Mailbox
        /// and Status of each source file, and the log list's columns to folder_path,
        /// loaded_message_count and saved_message_count. That is why LoadData changes those members
        /// and then calls RefreshObject. Both button Click events, the checkbox CheckedChanged
        /// event and the form's Load handler are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrateToGmail));
            objectListView1 = new BrightIdeasSoftware.FastObjectListView();
            FilePath = new BrightIdeasSoftware.OLVColumn();
            olvColumn2 = new BrightIdeasSoftware.OLVColumn();
            olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            fastObjectListView1 = new BrightIdeasSoftware.FastObjectListView();
            olvColumn3 = new BrightIdeasSoftware.OLVColumn();
            olvColumn4 = new BrightIdeasSoftware.OLVColumn();
            olvColumn5 = new BrightIdeasSoftware.OLVColumn();
            progressBar1 = new ProgressBar();
            toolStripStatusL1 = new Label();
            buttonCancel = new Button();
            buttonMigration = new Button();
            panel1 = new Panel();
            labelItemSize = new Label();
            panel4 = new Panel();
            checkBoxMappingFolder = new CheckBox();
            label1 = new Label();
            panel3 = new Panel();
            panel2 = new Panel();
            materialLabel2 = new Label();
            ((ISupportInitialize)objectListView1).BeginInit();
            ((ISupportInitialize)fastObjectListView1).BeginInit();
            panel1.SuspendLayout();
            panel4.SuspendLayout();
            panel3.SuspendLayout();
            panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // objectListView1
            // 
            this.objectListView1.AllColumns.Add(this.FilePath);
            this.objectListView1.AllColumns.Add(this.olvColumn2);
            this.objectListView1.AllColumns.Add(this.olvColumn1);
            this.objectListView1.AllowColumnReorder = true;
            this.objectListView1.AllowDrop = true;
            this.objectListView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.objectListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FilePath,
            this.olvColumn2,
            this.olvColumn1});
            this.objectListView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.objectListView1.Dock = System.Windows.Forms.DockStyle.Top;
            this.objectListView1.FullRowSelect = true;
            this.objectListView1.GridLines = true;
            this.objectListView1.HeaderWordWrap = true;
            this.objectListView1.HideSelection = false;
            this.objectListView1.IncludeColumnHeadersInCopy = true;
            this.objectListView1.Location = new System.Drawing.Point(0, 43);
            this.objectListView1.Name = "objectListView1";
            this.objectListView1.RowHeight = 20;
            this.objectListView1.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.objectListView1.ShowGroups = false;
            this.objectListView1.ShowImagesOnSubItems = true;
            this.objectListView1.Size = new System.Drawing.Size(673, 165);
            this.objectListView1.TabIndex = 4;
            this.objectListView1.UseCompatibleStateImageBehavior = false;
            this.objectListView1.UseSubItemCheckBoxes = true;
            this.objectListView1.View = System.Windows.Forms.View.Details;
            this.objectListView1.VirtualMode = true;
            // 
            // FilePath
            // 
            this.FilePath.AspectName = "FilePath";
            this.FilePath.CellPadding = null;
            this.FilePath.Text = "File Path";
            this.FilePath.Width = 215;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "Mailbox";
            this.olvColumn2.CellPadding = null;
            this.olvColumn2.Text = "User Mailbox";
            this.olvColumn2.Width = 189;
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "Status";
            this.olvColumn1.CellPadding = null;
            this.olvColumn1.Text = "Status";
            this.olvColumn1.Width = 64;
            // 
            // fastObjectListView1
            // 
            this.fastObjectListView1.AllColumns.Add(this.olvColumn3);
            this.fastObjectListView1.AllColumns.Add(this.olvColumn4);
            this.fastObjectListView1.AllColumns.Add(this.olvColumn5);
            this.fastObjectListView1.AllowColumnReorder = true;
            this.fastObjectListView1.AllowDrop = true;
            this.fastObjectListView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fastObjectListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn3,
            this.olvColumn4,
            this.olvColumn5});
            this.fastObjectListView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.fastObjectListView1.Dock = System.Windows.Forms.DockStyle.Top;
            this.fastObjectListView1.FullRowSelect = true;
            this.fastObjectListView1.GridLines = true;
            this.fastObjectListView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.fastObjectListView1.HeaderWordWrap = true;
            this.fastObjectListView1.HideSelection = false;
            this.fastObjectListView1.IncludeColumnHeadersInCopy = true;
            this.fastObjectListView1.Location = new System.Drawing.Point(0, 249);
            this.fastObjectListView1.Name = "fastObjectListView1";           
            this.fastObjectListView1.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.fastObjectListView1.ShowGroups = false;
            this.fastObjectListView1.ShowImagesOnSubItems = true;
            this.fastObjectListView1.Size = new System.Drawing.Size(673, 145);
            this.fastObjectListView1.TabIndex = 7;
            this.fastObjectListView1.UseCompatibleStateImageBehavior = false;
            this.fastObjectListView1.UseExplorerTheme = true;
            this.fastObjectListView1.UseFiltering = true;
            this.fastObjectListView1.View = System.Windows.Forms.View.Details;
            this.fastObjectListView1.VirtualMode = true;
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = "folder_path";
            this.olvColumn3.CellPadding = null;
            this.olvColumn3.FillsFreeSpace = true;
            this.olvColumn3.Text = "Folder Path";
            this.olvColumn3.Width = 181;
            // 
            // olvColumn4
            // 
            this.olvColumn4.AspectName = "loaded_message_count";
            this.olvColumn4.CellPadding = null;
            this.olvColumn4.Text = "Folders Item";
            this.olvColumn4.Width = 120;
            // 
            // olvColumn5
            // 
            this.olvColumn5.AspectName = "saved_message_count";
            this.olvColumn5.CellPadding = null;
            this.olvColumn5.Text = "Saved Item";
            this.olvColumn5.Width = 120;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(0, 534);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(2);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(676, 5);
            this.progressBar1.TabIndex = 65;
            // 
            // toolStripStatusL1
            // 
            this.toolStripStatusL1.BackColor = System.Drawing.Color.White;
            this.toolStripStatusL1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripStatusL1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.toolStripStatusL1.Location = new System.Drawing.Point(0, 496);
            this.toolStripStatusL1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.toolStripStatusL1.Name = "toolStripStatusL1";
            this.toolStripStatusL1.Size = new System.Drawing.Size(676, 38);
            this.toolStripStatusL1.TabIndex = 66;
            this.toolStripStatusL1.Text = "-------";
            this.toolStripStatusL1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Black;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.ForeColor = System.Drawing.Color.White;
            this.buttonCancel.Location = new System.Drawing.Point(339, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(96, 38);
            this.buttonCancel.TabIndex = 68;
            this.buttonCancel.Text = "Exit";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // buttonMigration
            // 
            this.buttonMigration.BackColor = System.Drawing.Color.Navy;
            this.buttonMigration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMigration.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMigration.ForeColor = System.Drawing.Color.White;
            this.buttonMigration.Location = new System.Drawing.Point(181, 4);
            this.buttonMigration.Name = "buttonMigration";
            this.buttonMigration.Size = new System.Drawing.Size(152, 38);
            this.buttonMigration.TabIndex = 67;
            this.buttonMigration.Text = "Import Now";
            this.buttonMigration.UseVisualStyleBackColor = false;
            this.buttonMigration.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.labelItemSize);
            this.panel1.Controls.Add(this.fastObjectListView1);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.objectListView1);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(3, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(673, 483);
            this.panel1.TabIndex = 71;
            // 
            // labelItemSize
            // 
            this.labelItemSize.AutoSize = true;
            this.labelItemSize.Location = new System.Drawing.Point(9, 406);
            this.labelItemSize.Name = "labelItemSize";
            this.labelItemSize.Size = new System.Drawing.Size(55, 13);
            this.labelItemSize.TabIndex = 9;
            this.labelItemSize.Text = "----------------";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.checkBoxMappingFolder);
            this.panel4.Controls.Add(this.label1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 208);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(673, 41);
            this.panel4.TabIndex = 8;
            // 
            // checkBoxMappingFolder
            // 
            this.checkBoxMappingFolder.AutoSize = true;
            this.checkBoxMappingFolder.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxMappingFolder.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.checkBoxMappingFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxMappingFolder.ForeColor = System.Drawing.Color.Black;
            this.checkBoxMappingFolder.Location = new System.Drawing.Point(359, 12);
            this.checkBoxMappingFolder.Name = "checkBoxMappingFolder";
            this.checkBoxMappingFolder.Size = new System.Drawing.Size(302, 18);
            this.checkBoxMappingFolder.TabIndex = 75;
            this.checkBoxMappingFolder.Text = "Rename Folder Name and Replace with Mapping Folders";
            this.checkBoxMappingFolder.UseVisualStyleBackColor = false;
            this.checkBoxMappingFolder.CheckedChanged += new System.EventHandler(this.checkBoxMappingFolder_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Migration Logs - Status";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel3.Controls.Add(this.buttonMigration);
            this.panel3.Controls.Add(this.buttonCancel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 437);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(673, 46);
            this.panel3.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.materialLabel2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(673, 43);
            this.panel2.TabIndex = 1;
            // 
            // materialLabel2
            // 
            this.materialLabel2.AutoSize = true;
            this.materialLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.materialLabel2.Location = new System.Drawing.Point(9, 12);
            this.materialLabel2.Name = "materialLabel2";
            this.materialLabel2.Size = new System.Drawing.Size(230, 17);
            this.materialLabel2.TabIndex = 76;
            this.materialLabel2.Text = "Gmail or IMAP Account - Migrations";
            // 
            // MigrateToGmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(676, 539);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStripStatusL1);
            this.Controls.Add(this.progressBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MigrateToGmail";
            this.Text = "Migrate To Gmail or IMAP Account";
            this.Load += new System.EventHandler(this.MigrateToGmail_Load);
            ((ISupportInitialize)objectListView1).EndInit();
            ((ISupportInitialize)fastObjectListView1).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel3.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Top list of source files with their mailbox and status; LoadData disables it while
        /// running.
        /// </summary>
        private FastObjectListView objectListView1;
        private OLVColumn FilePath;
        private OLVColumn olvColumn2;
        private OLVColumn olvColumn1;
        /// <summary>
        /// Log list; Progress_Step1 adds one row per folder or mbox file.
        /// </summary>
        private FastObjectListView fastObjectListView1;
        private OLVColumn olvColumn3;
        private OLVColumn olvColumn4;
        private OLVColumn olvColumn5;
        /// <summary>
        /// Progress_Step1 resets Maximum for each folder, and ReportingMessage moves Value within
        /// it.
        /// </summary>
        private ProgressBar progressBar1;
        /// <summary>
        /// Plain Label used as the status line for loading, saving and retry messages.
        /// </summary>
        private Label toolStripStatusL1;
        /// <summary>
        /// The caption switches between "Exit" and "Cancel" and decides what button2_Click does.
        /// </summary>
        private Button buttonCancel;
        private Button buttonMigration;
        private Panel panel1;
        private Panel panel3;
        private Panel panel2;
        private Label materialLabel2;
        private Panel panel4;
        private Label label1;
        /// <summary>
        /// LoadData and getFolderPath read its Checked state from the worker thread, and checking
        /// it opens the mapping dialog.
        /// </summary>
        private CheckBox checkBoxMappingFolder;
        /// <summary>
        /// Shows the size of the message being uploaded, set through printLabel.
        /// </summary>
        private Label labelItemSize;
    }
}
