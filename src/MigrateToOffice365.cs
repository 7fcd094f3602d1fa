/*
 * Uploads mail from prepared local sources into Exchange mailboxes over EWS. The caller fills the
 * public properties (sources, mailbox list, folder tree, access parameters) before the form loads.
 * Loading pairs each source with a mailbox and flattens the tree so checked folders can be looked
 * up by path. Import Now runs LoadData on a BackgroundWorker: it walks each source's folders,
 * resolves or creates the destination folder path, then uploads each MIME or mbox message,
 * retrying while the server reports it is busy. Shared fields such as tempLog, cancel_process and
 * ews_refresh carry progress, cancellation and token state between the worker and the UI helpers.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using BrightIdeasSoftware;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using vsoftware_comman_api;
using Application = System.Windows.Forms.Application;
using Contact = Microsoft.Exchange.WebServices.Data.Contact;
using EmailAddress = Microsoft.Exchange.WebServices.Data.EmailAddress;
using EmailMessage = Microsoft.Exchange.WebServices.Data.EmailMessage;
using Folder = Microsoft.Exchange.WebServices.Data.Folder;
using Task = Microsoft.Exchange.WebServices.Data.Task;

namespace SyviNex
{
    public partial class MigrateToOffice365 : Form
    {
        /// <summary>
        /// Edition switch read by LoadData. "Demo" caps the MIME and mbox loops at 30 messages per
        /// folder. In takeout mode, any value other than "Full" applies the same cap.
        /// </summary>
        public string SoftwareAs { get; set; } = null;
        /// <summary>
        /// Rebuilt by LoadData for each source with that source's mailbox. Its EWS_CurrentFolder
        /// holds the current upload target, and RefreshTokan pushes a renewed ExchangeService into
        /// it when one is built.
        /// </summary>
        private O365_Lib o365_Lib = null;
        public Product pd { get; set; }
        /// <summary>
        /// Points at the folder list of the source being processed; LoadData replaces it for each
        /// source file.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }
        /// <summary>
        /// Fallback mailbox that loading assigns to any source whose file name matches no entry of
        /// MailBoxList.
        /// </summary>
        public string defaultusername { get; set; }
        public string usertype { get; set; }
        public string tempPath { get; set; }
        /// <summary>
        /// Folder tree whose check boxes decide what is uploaded. It must be set before the form
        /// loads, because the node walk there sits outside any try block.
        /// </summary>
        public TreeView treeView { get; set; }
        /// <summary>
        /// Rows of the upper list, each with file path, target mailbox, status and folder list.
        /// Loading fills empty mailboxes, mapping edits change Mailbox, and LoadData sets Status to
        /// Running, Completed or Cancel.
        /// </summary>
        public List<sourceFileList> sourceFileListData { get; set; }
        public List<string> MailBoxList { get; set; }
        public bool connecting_thread { get; set; }
        /// <summary>
        /// EWS connection used for uploads. If it is null, LoadData takes the one held in
        /// _access_paramiter or asks RefreshTokan to build one; token renewal later swaps its
        /// credentials.
        /// </summary>
        public ExchangeService exservices { get; set; }
        /// <summary>
        /// Login state: login type, token result, expiry time and its own ExchangeService.
        /// RefreshTokan reads and rewrites it on every progress report.
        /// </summary>
        public AccessParameters _access_paramiter { get; set; }
        /// <summary>
        /// Location of FolderMapping.ini under %LOCALAPPDATA%. It is set when the mapping check box
        /// is ticked and handed to the mapping dialog.
        /// </summary>
        string MappingPath = "";
        /// <summary>
        /// Source-to-destination folder name pairs. While the mapping check box is checked,
        /// getFolderPath applies them as plain substring replacements in list order.
        /// </summary>
        List<MappingFolderReplace> _mappingFolders = new List<MappingFolderReplace>();
        /// <summary>
        /// Switches LoadData from each source's own folder list to the folder and message lists
        /// held by _google_takeout_mboxfile_reader.
        /// </summary>
        public bool google_takeout { get; set; } = false;
        public MBOXFileReader _google_takeout_mboxfile_reader { get; set; }



        #region Variables

        private sourceFileList CurrentSource;
        /// <summary>
        /// Set by the Cancel button on the UI thread and polled by the worker between folders and
        /// messages. A message already uploading therefore finishes before the run stops. LoadData
        /// clears it at the start of each run.
        /// </summary>
        private bool cancel_process;
        /// <summary>
        /// The open mailbox mapping dialog, or null. The null test in ColumnMapping stops a second
        /// dialog from opening, and the dialog's close handler resets it to null.
        /// </summary>
        EWS_Mapping szFrmMapping = null;
        /// <summary>
        /// Target mailbox of the source being processed. When it is set, CreateFolder starts from
        /// that mailbox's root instead of the signed-in user's.
        /// </summary>
        private string currentmailbox = "";
        PersonalStorage personalStorage;
        PersonalStorage pst;
        private Folder CurrentFolder;
        FolderInfo currentFolder;
        Folder ContactCurrentFolder;
        Folder CalendarCurrentFolder;
        Folder TaskCurrentFolder;
        Folder NotesCurrentFolder;
        /// <summary>
        /// Every node of treeView in pre-order, built once at load. CheckFolderForSave can then
        /// find a node by FullPath without walking the tree.
        /// </summary>
        List<System.Windows.Forms.TreeNode> ListTreeNode = new List<System.Windows.Forms.TreeNode>();
        List<savingLogProgress> MessageLog;
        /// <summary>
        /// Log row of the lower list for the folder now uploading. Progress_Step1 replaces it. The
        /// save loops raise its saved_message_count before the UI helpers redraw it.
        /// </summary>
        savingLogProgress tempLog;
        /// <summary>
        /// File name of the current source. It becomes the first segment of each destination folder
        /// path and the mailbox_name on new log rows.
        /// </summary>
        string DestinationStoreName = "";
        public MigrateToOffice365()
        {
            InitializeComponent();
            // Clips the white content panel to a rounded rectangle with 4-pixel corner ellipses.
            // The panel size is read once here, so the clip is fixed at the designer size.
            panelDesktop.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, panelDesktop.Width, panelDesktop.Height, 4, 4));
        }
        /// <summary>
        /// Path of the source being processed; LoadData sets it for each file.
        /// </summary>
        string SourceOSTPath = "";
        string foldername = "";
     
        #region [ Window Loaded Events ]
        private void MigrateToOffice365_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (var sourceFile in sourceFileListData)
                {
                    // Only rows without a mailbox are touched. Mailboxes chosen earlier survive,
                    // and those rows keep their status.
                    if (string.IsNullOrEmpty(sourceFile.Mailbox))
                    {
                        try
                        {
                            sourceFile.Status = "Pending";
                            var find = false;
                             var filename = sourceFile.FileName;
                            // A file name without '@' is compared whole. With several '@', only
                            // the text before the first one is kept.
                            var datasplit = filename.Split('@');
                            if (datasplit.Count()>1)
                            {
                                filename = datasplit[0];
                            }

                            foreach (var mailbox in MailBoxList)
                            {
                                try
                                {
                                    // A mailbox without '@' leaves this empty, so it can only
                                    // match a file name that is itself empty.
                                    var mailboxsplit = "";
                                    var mailboxnamesplit = mailbox.Split('@');
                                    if (mailboxnamesplit.Count() > 1)
                                    {
                                        mailboxsplit = mailboxnamesplit[0];
                                    }

                                    if (filename.ToLower()== mailboxsplit.ToLower())
                                    {
                                        find = true;
                                        sourceFile.Mailbox = mailbox;
                                        break;
                                    }
                                }
                                catch { }
                            }

                            if (!find)
                            {
                                sourceFile.Mailbox = defaultusername;
                            }
                        }
                        catch { }
                    }

                }
            }catch { }
           
            // Rows are added after mapping, so the list shows the chosen mailboxes at once.
            objectListView1.AddObjects(sourceFileListData);
            // Takes roots first, then each subtree depth-first, giving the pre-order list that
            // CheckFolderForSave scans.
            foreach (System.Windows.Forms.TreeNode Node in treeView.Nodes)
            {
                ListTreeNode.Add(Node);
                BuildTreeNodeList(ListTreeNode, Node);
            }
        }

        /// <summary>
        /// Appends the descendants of Node to Nodes depth-first; the caller adds Node itself.
        /// </summary>
        public void BuildTreeNodeList(List<System.Windows.Forms.TreeNode> Nodes, System.Windows.Forms.TreeNode Node)
        {
            foreach (System.Windows.Forms.TreeNode tn in Node.Nodes)
            {
                Nodes.Add(tn);
                BuildTreeNodeList(Nodes, tn);
            }
        }
     
        #endregion
        /// <summary>
        /// This button doubles as Exit. While LoadData runs it reads "Cancel" and only raises the
        /// flag the worker polls; otherwise it closes the form.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (buttonCancel.Text == "Cancel")
            {
                cancel_process = true;
            }
            else
            {
                Close();
            }
        }
        /// <summary>
        /// Returns the first source whose FilePath equals the argument exactly. With no match it
        /// returns a new empty sourceFileList, so callers never get null.
        /// </summary>
        public sourceFileList getSourceFileNode(string filepath)
        {
            sourceFileList sofList = new sourceFileList();
            foreach (var list in sourceFileListData)
            {
                try
                {
                    if (list.FilePath == filepath)
                    {
                        sofList = list;
                        break;
                    }
                }
                catch  { }
            }
            return sofList;

        }
        /// <summary>
        /// Writes the chosen mailbox into every source row whose FilePath equals source, and
        /// redraws each one. Nothing changes while MailBoxList is empty.
        /// </summary>
        public void ChangeMappingField(string source, string destination)
        {
            if (MailBoxList.Count > 0)
            {
                foreach (var list in sourceFileListData)
                {
                    if (list.FilePath == source)
                    {
                        list.Mailbox = destination;
                        objectListView1.RefreshObject(list);                       
                    }
                }
            }
        }
        /// <summary>
        /// Opens the mailbox mapping dialog for the selected row, selecting the first row when none
        /// is selected. The first column supplies the file path and the second the mailbox. The
        /// dialog is modal; on close, if it reports a change, the new pair is written back through
        /// ChangeMappingField.
        /// </summary>
        public void ColumnMapping()
        {
            if (objectListView1.Items.Count > 0)
            {
                if (objectListView1.SelectedItem == null)
                {
                    objectListView1.Items[0].Selected = true;
                    objectListView1.Select();
                }
                if (objectListView1.SelectedItem != null)
                {
                    // Text is the first column, FilePath. SubItems[1] is the User Mailbox column,
                    // in the designer's column order.
                    string source = objectListView1.SelectedItem.Text.ToString();
                    string destination = objectListView1.SelectedItem.SubItems[1].Text.ToString();
                    if (source !=  "" && MailBoxList.Count > 0 )
                    {
                        if (szFrmMapping == null)
                        {
                            var sofList = getSourceFileNode(source);
                            szFrmMapping = new EWS_Mapping();
                            szFrmMapping.Owner = this;
                            szFrmMapping.CurrentPSTFile = source;
                            szFrmMapping.OutlookMappingText = destination;
                            szFrmMapping.MailBoxList = MailBoxList;
                            szFrmMapping.exservices = exservices;

                            szFrmMapping.StartPosition = FormStartPosition.CenterParent;
                            // Runs when the dialog closes. Clearing szFrmMapping lets the next
                            // click open a fresh dialog.
                            szFrmMapping.FormClosed += new FormClosedEventHandler((_,arg) =>
                            {
                                if (szFrmMapping != null && szFrmMapping.changeAction)
                                {
                                    var fileloc = szFrmMapping.CurrentPSTFile;
                                    var mailbox = szFrmMapping.OutlookMappingText;
                                    ChangeMappingField(fileloc, mailbox);
                                }
                                szFrmMapping = null;
                                Enabled = true;
                                

                            });
                            szFrmMapping.ShowDialog();
                        }
                    }
                }
            }
        }
        #region [ ListView Event ]

        /// <summary>
        /// Pressing Enter on the list opens the mapping dialog, the same as a click.
        /// </summary>
        private void objectListView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                ColumnMapping();
            }
        }

        private void objectListView1_Click(object sender, EventArgs e)
        {
            ColumnMapping();
        }

        #endregion

        /// <summary>
        /// Uses strict bounds: a value equal to start or end returns false.
        /// </summary>
        private bool IsBetween(DateTime toTest, DateTime start, DateTime end)
        {
            return start < toTest && toTest < end;
        }

        /// <summary>
        /// Decides whether a folder is uploaded. The first flattened node whose FullPath equals
        /// fullpath exactly gives its Checked state. With no such node the answer is false, so the
        /// folder is skipped.
        /// </summary>
        private bool CheckFolderForSave(string fullpath)
        {
            bool blnaction = false;
            foreach (var trvfolder in ListTreeNode)
            {
                if (trvfolder.FullPath == fullpath)
                {
                    if (trvfolder.Checked)
                    {
                        blnaction = true;
                        break;
                    }
                    else
                    {
                        blnaction = false;
                        break;
                    }

                }

            }
            return blnaction;
        }
        #region Extracting mail items from OST file
        /// <summary>
        /// Appends each non-empty segment of append, split on either slash, to sourcePath with
        /// Path.Combine. Example: ("Store", "\\Inbox/Old//2019") gives Store\Inbox\Old\2019. An
        /// empty sourcePath yields only the segments, joined.
        /// </summary>
        private string PathCombine(string sourcePath, string append)
        {
            if (String.IsNullOrEmpty(append) == false)
            {
                string[] appendarray = append.Split(new char[] { '\\', '/' });
                foreach (var segment in appendarray)
                {
                    if (String.IsNullOrEmpty(segment) == false)
                    {
                        sourcePath = Path.Combine(sourcePath, segment);
                    }
                }

            }
            return sourcePath;
        }
        /// <summary>
        /// Deletes a folder's files, then its subfolders when recursive, then the folder itself.
        /// Every single delete failure is swallowed. The result is false only when the folder is
        /// missing or something outside those steps throws, so true does not prove the folder is
        /// gone.
        /// </summary>
        public static bool EraseDirectory(string folderPath, bool recursive)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                    return false;

                try
                {
                    foreach (var filePath in Directory.GetFiles(folderPath))
                    {
                        try
                        {
                            File.Delete(filePath);
                        }
                        catch { }
                    }

                }
                catch { }

                if (recursive)
                {
                    try
                    {
                        foreach (var innerfolderPath in Directory.GetDirectories(folderPath))
                        {
                            try
                            {
                                EraseDirectory(innerfolderPath, recursive);
                            }
                            catch { }
                        }
                    }
                    catch { }
                }

                try
                {
                    Directory.Delete(folderPath);
                }
                catch { }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the last non-empty segment, splitting on either slash. "C:\Mail\Inbox.mbox"
        /// gives "Inbox.mbox", a trailing slash is ignored, and an empty path gives null.
        /// </summary>
        public string GetLastPathSegment(string path)
        {
            return path.Split(new[] { @"\", "/" }, StringSplitOptions.RemoveEmptyEntries)
                       .LastOrDefault();
        }
        #endregion

        /// <summary>
        /// Starts a new log row for a folder, with its item count, and shows it. The bar maximum is
        /// counter + 1, so a later Value equal to counter stays in range; for 25 items the maximum
        /// is 26. tempLog is replaced before the UI work, so the helpers that follow refresh this
        /// new row.
        /// </summary>
        private void Progress_Step1(string path,int counter)
        {
            tempLog = new savingLogProgress();
            tempLog.mailbox_name = DestinationStoreName;
            tempLog.folder_path = path;
            tempLog.loaded_message_count = counter;
            tempLog.saved_message_count = 0;
            if (progressBar1.InvokeRequired)
            {
                progressBar1.Invoke(new MethodInvoker(() =>
                {
                    // Runs on the UI thread through Invoke; the lambda reads the tempLog field
                    // that was just assigned on the worker.
                    progressBar1.Maximum = counter + 1;
                    toolStripStatusL1.Text = "Loading Message : ( " + path + " )";
                    if ((tempLog != null))
                    {
                        fastObjectListView1.AddObject(tempLog);
                        fastObjectListView1.RefreshObject(tempLog);
                        fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                    }
                  
                }));
            }
            else
            {
                if ((tempLog != null))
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
        /// Shows "Saving Message i/counter" with the subject and redraws the current log row.
        /// Nothing is shown when the subject is null.
        /// </summary>
        private void Progress_Step2(int i, int counter, string Subject)
        {
            if (label1.InvokeRequired)
            {
                label1.Invoke(new MethodInvoker(() =>
                {
                    // i never exceeds counter, which Progress_Step1 kept one below the bar
                    // maximum.
                    progressBar1.Value = i;
                    if (Subject != null)
                    {
                        toolStripStatusL1.Text = "Saving Message " + (i).ToString() + "/" + counter.ToString() + ": ( " + Subject.ToString() + " )";                      
                    

                        if ((tempLog != null))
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
                    toolStripStatusL1.Text = "Saving Message " + (i).ToString() + "/" + counter.ToString() + ": ( " + Subject.ToString() + " )";               
                    if ((tempLog != null))
                    {
                        fastObjectListView1.RefreshObject(tempLog);
                    }
                }
            }
        }

        /// <summary>
        /// True while a token refresh or an EWS rebuild is in progress. LoadData polls it once per
        /// second before it starts uploading.
        /// </summary>
        bool ews_refresh = false;

        /// <summary>
        /// Keeps the EWS token alive for MFA logins. It does nothing for other login types or when
        /// _access_paramiter is null. With a live service it renews the token when fewer than 10
        /// minutes remain. Without one it gets a token and builds a new ExchangeService. The label
        /// ends up showing mailbox, expiry time and minutes left.
        /// </summary>
        private async void RefreshTokan()
        {
            string TokanStatus = "Please wait ....";
            DateTime now = DateTime.Now;
            double difference = 0;
            if (_access_paramiter != null)
            {
                if (_access_paramiter._login_type == "MFA")
                {
                    if (_access_paramiter.exservices != null)
                    {
                        try
                        {
                            // If the expiry cannot be read, difference stays 0. That is below 10,
                            // so a refresh is forced.
                            TokanStatus = _access_paramiter.currentmailbox + " Tokan Expire Time : " + _access_paramiter.session_expire_time.LocalDateTime.ToString();
                            difference = _access_paramiter.session_expire_time.LocalDateTime.Subtract(now).TotalMinutes;
                            TokanStatus += " (Minute :" + difference.ToString() + ")";
                        } catch { }
                        try
                        {
                            // Example: expiry 14:05 and now 14:00 give a difference of 5 minutes,
                            // so the token is renewed. At an expiry of 14:20 the difference is 20
                            // and nothing happens.
                            if (difference < 10)
                            {
                                ews_refresh = true;
                                if (labelTokan.InvokeRequired)
                                {
                                    labelTokan.Invoke(new MethodInvoker(() =>
                                    {
                                        labelTokan.Text = "Please wait -- refresh access token";
                                    }));
                                }
                                else
                                {
                                    labelTokan.Text = "Please wait -- refresh access token";
                                }

                                if (_access_paramiter != null)
                                {
                                    try
                                    {

                                        Microsoft.Identity.Client.AuthenticationResult authResult = null;
                                        try
                                        {
                                            // Being async void, the method returns to its caller
                                            // at this await, with ews_refresh still true until the
                                            // token arrives.
                                            authResult = _access_paramiter.authResult = await _access_paramiter.RefreshAccessToken(authResult, _access_paramiter);
                                            if (authResult != null)
                                            {
                                                // Only the credentials are swapped. The existing
                                                // service keeps its URL, headers and timeout.
                                                _access_paramiter.exservices.Credentials = new OAuthCredentials(authResult.AccessToken);
                                                exservices = _access_paramiter.exservices;
                                            }

                                            if (labelTokan.InvokeRequired)
                                            {
                                                labelTokan.Invoke(new MethodInvoker(() =>
                                                {
                                                    labelTokan.Text = "Refresh tokan Successfully: " + _access_paramiter.authResult.Account.Username;
                                                }));
                                            }
                                            else
                                            {
                                                labelTokan.Text = "Refresh tokan Successfully: " + _access_paramiter.authResult.Account.Username;
                                            }
                                            ews_refresh = false;
                                        }
                                        catch (MsalException mex)
                                        {
                                            printLabel(labelTokan, "Error acquiring access token: " + mex.Message);
                                        }
                                    }
                                    catch (Exception ex) { printLabel(labelTokan, ex.Message); }
                                }
                            }

                        }
                        catch (Exception ex) { labelTokan.Text = ex.Message; }
                    }
                    else
                    {
                        try
                        {
                            if (labelTokan.InvokeRequired)
                            {
                                labelTokan.Invoke(new MethodInvoker(() =>
                                {
                                    labelTokan.Text = "Please wait -- refresh access token";
                                }));
                            }
                            else
                            {
                                labelTokan.Text = "Please wait -- refresh access token";
                            }
                            if (_access_paramiter == null)
                            {
                                _access_paramiter = new AccessParameters();
                            }
                            try
                            {
                                Microsoft.Identity.Client.AuthenticationResult authResult = null;
                                try
                                {
                                    ews_refresh = true;
                                    PublicClientApplicationOptions pb = new PublicClientApplicationOptions();
                                    pb.ClientId = _access_paramiter.enterprise_client_id;
                                    pb.TenantId = _access_paramiter.enterprise_tenant_id;
                                    var tenanttype = "common";
                                    _access_paramiter.Tenant_type = tenanttype;
                                    var app =
                                        PublicClientApplicationBuilder.CreateWithApplicationOptions(pb)
                                        .WithAuthority(AzureCloudInstance.AzurePublic, tenanttype, true)
                                        .Build();

                                    // _delete_action picks a fresh token request over a refresh.
                                    // Both calls block on .Result here.
                                    if (_access_paramiter._delete_action)
                                    {
                                        _access_paramiter.authResult = authResult = _access_paramiter.GetAccessToken(_access_paramiter).Result;
                                    }
                                    else
                                    {
                                        _access_paramiter.authResult = authResult = _access_paramiter.RefreshAccessToken(authResult, _access_paramiter).Result;
                                    }
                                    var accounts = app.GetAccountsAsync().Result;

                                    ews_refresh = false;
                                }
                                catch (MsalException mex)
                                {
                                    MessageBox.Show("Error acquiring access token: " + mex.Message, "Error",
                               MessageBoxButtons.OK, MessageBoxIcon.Error);

                                }

                                try
                                {
                                    if (authResult != null)
                                    {
                                        /* Configure the ExchangeService object with 
                                            * the endpoint for the Exchange Web Services (EWS) and
                                            * the access token that is acquired by MSAL */
                                        _access_paramiter.exservices = new ExchangeService();
                                        // Fixed EWS endpoint of Exchange Online. The anchor
                                        // mailbox header added next names the signed-in account,
                                        // and that account's mailbox is what the service accesses.
                                        _access_paramiter.exservices.Url = new Uri("https://outlook.office365.com/EWS/Exchange.asmx");
                                        _access_paramiter.exservices.Credentials = new OAuthCredentials(authResult.AccessToken);
                                        // Include x-anchormailbox header
                                        _access_paramiter.exservices.HttpHeaders.Add("X-AnchorMailbox", authResult.Account.Username);
                                        // This is the account that the user has signed into and the mailbox that will be accessed
                                        Mailbox userMailbox = new Mailbox(authResult.Account.Username);
                                        try
                                        {
                                            // A FindFolders call on the message root checks that
                                            // the new token works. The 900000 ms (15 minute)
                                            // timeout is set only if that call succeeds.
                                            FolderView fv = new FolderView(Int32.MaxValue);
                                            var folders = _access_paramiter.exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, fv);
                                            _access_paramiter.exservices.Timeout = 900000;
                                        }
                                        catch (Exception ex)
                                        {

                                            MessageBox.Show(ex.Message, "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                }
                                catch (MsalException mex)
                                {
                                    MessageBox.Show("Error acquiring access token: " + mex.Message, "Error",
                               MessageBoxButtons.OK, MessageBoxIcon.Error);

                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                            ews_refresh = false;

                            // The new service is shared with the form and with o365_Lib, so later
                            // uploads use it.
                            if (_access_paramiter.exservices != null)
                            {
                                exservices = _access_paramiter.exservices;
                                if (o365_Lib != null)
                                {
                                    o365_Lib.exservices = exservices;
                                }
                            }

                        }
                        catch (Exception ex) { MessageBox.Show(ex.Message); }
                        try
                        {
                            TokanStatus = _access_paramiter.currentmailbox + " Tokan Expire Time : " + _access_paramiter.session_expire_time.LocalDateTime.ToString();
                            difference = _access_paramiter.session_expire_time.LocalDateTime.Subtract(now).TotalMinutes;
                            TokanStatus += " (Minute :" + difference.ToString() + ")";
                        }
                        catch { }
                    }
                   
                    // Final status line, shaped like "user Tokan Expire Time : <time> (Minute
                    // :42)".
                    if (labelTokan.InvokeRequired)
                    {
                        labelTokan.Invoke(new MethodInvoker(() =>
                        {
                            labelTokan.Text = TokanStatus;
                        }));
                    }
                    else
                    {
                        labelTokan.Text = TokanStatus;
                    }
                }
            }
        }

        /// <summary>
        /// Runs a token check, then on the UI thread shows the message, moves the bar and redraws a
        /// log row. It is called for every uploaded mbox or takeout message, so the token is
        /// checked that often. index 0 leaves the bar alone, and a value at or over the maximum is
        /// ignored: with maximum 11, index 10 is shown and 11 is not. Any exception is swallowed.
        /// </summary>
        private void ReportingMessage(string message, int index, savingLogProgress tempLog)
        {
            try
            {
                RefreshTokan();
                if (toolStripStatusL1.InvokeRequired)
                {
                    toolStripStatusL1.Invoke(new MethodInvoker(() =>
                    {
                        if (message != null)
                        {
                            toolStripStatusL1.Text = message;
                            toolStripStatusL1.Refresh();
                        }
                        if (index > 0)
                        {
                            if (progressBar1.Maximum > index)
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
                    if (index > 0)

                    {
                        if (progressBar1.Maximum > index)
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
        /// Turns a source path into a destination path. When mapping is ticked, each pair replaces
        /// every occurrence of its source text, in list order and case-sensitively. Then the two
        /// store-root names are removed and the path is rebuilt without empty segments. Example:
        /// "Store\Top of Personal Folders\Inbox" becomes "Store\\Inbox", then "Store\Inbox". On an
        /// exception, folderPath comes back as far as it was changed.
        /// </summary>
        private string getFolderPath(string folderPath)
        {
            try
            {
                try
                {
                    if (checkBoxMappingFolder.Checked == true)
                    {
                        if (_mappingFolders != null)
                        {
                            if (_mappingFolders.Count > 0)
                            {
                                foreach (var item in _mappingFolders)
                                {
                                    if (!string.IsNullOrEmpty(item.source_folder))
                                    {
                                        // This is plain substring replacement, so a pair for
                                        // "Sent" also rewrites the "Sent" inside "Sent Old".
                                        folderPath = folderPath.Replace(item.source_folder, item.destination_folder);
                                    }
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
                // Only backslashes split here. PathCombine then also splits any forward slashes
                // inside the segments.
                string[] PathList = folderPath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                string FullPath = "";
                foreach (string Segments in PathList)
                {
                    FullPath = PathCombine(FullPath, Segments);
                }
                return FullPath;

            }
            catch { }
            return folderPath;

        }
        /// <summary>
        /// Worker body. It ensures an EWS service exists, switches Exit to Cancel, then processes
        /// each source in order against its mailbox. Normal mode walks the source's folder list and
        /// uploads checked folders' MIME files and mbox files. Takeout mode walks the reader's
        /// folder list instead. It has no await, so it runs to the end on the worker thread and
        /// reaches controls through Invoke.
        /// </summary>
        private async void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (exservices == null)
            {

                if (_access_paramiter.exservices != null)
                {
                    exservices = _access_paramiter.exservices;
                }
                else
                {
                    // RefreshTokan sets ews_refresh while it works, and this loop polls once per
                    // second until it clears. DoEvents here pumps the worker thread's messages,
                    // not the UI thread's.
                    RefreshTokan();
                    while (ews_refresh)
                    {
                        Application.DoEvents();
                        Thread.Sleep(1000);
                    }

                }
            }
            if (buttonMigration.InvokeRequired)
            {
                buttonMigration.Invoke(new MethodInvoker(() =>
                {
                    buttonCancel.Text = "Cancel";
                }));
            }
            else
            {
                buttonCancel.Text = "Cancel";
            }
            List<string> mime_list = null;
            // Cleared here so a run after a cancelled one starts fresh.
            cancel_process = false;
            
       
            if (sourceFileListData.Count > 0)
            {
                try
                {
                
                    // Sources run one after another. Once cancel_process is set, the remaining
                    // sources are skipped, but each still gets a status.
                    foreach (var sofList in sourceFileListData)
                    {
                        if (cancel_process == false)
                        {
                            MessageLog = new List<savingLogProgress>();
                            SourceOSTPath = sofList.FilePath;
                            currentmailbox = sofList.Mailbox;
                            // A new O365_Lib for each source binds uploads to that source's
                            // mailbox.
                            o365_Lib = new O365_Lib(exservices, _access_paramiter, currentmailbox);
                            if (google_takeout == false)
                            {
                                this.FolderList = sofList.FolderList;
                                DestinationStoreName = sofList.FileName;
                                CurrentSource = sofList;

                                if (this.FolderList != null)
                                {
                                    if (buttonMigration.InvokeRequired)
                                    {
                                        buttonMigration.Invoke(new MethodInvoker(() =>
                                        {
                                            buttonMigration.Enabled = false;
                                            sofList.Status = "Running";
                                        }));
                                    }
                                    else
                                    {
                                        buttonMigration.Enabled = false;
                                        sofList.Status = "Running";

                                    }

                                    try
                                    {
                                        if (this.FolderList != null)
                                        {
                                            foreach (clsFolderList folderList in this.FolderList)
                                            {
                                                if (folderList.TreeNode != null)
                                                {
                                                    var FolderPath = folderList.FullPath;
                                                    var fullpath = "";
                                                    var itemcounter = 0;
                                                    // Strips the source file path from the folder's full
                                                    // path, leaving the path inside the source. Example:
                                                    // file C:\x.pst with folder C:\x.pst\Inbox leaves
                                                    // \Inbox, which combined with the store name x.pst
                                                    // gives x.pst\Inbox. When nothing is left, the store
                                                    // name alone is used.
                                                    FolderPath = FolderPath.Replace(sofList.FilePath, "");
                                                    if (string.IsNullOrEmpty(FolderPath))
                                                    {
                                                        fullpath = FolderPath = DestinationStoreName;
                                                    }
                                                    else
                                                    {
                                                        fullpath = PathCombine(DestinationStoreName, FolderPath);
                                                    }
                                                    // Mapping and root stripping apply to the combined
                                                    // path, so a mapping can also rename the store
                                                    // segment.
                                                    fullpath = getFolderPath(fullpath);
                                                    // The tree is matched by the node's own FullPath,
                                                    // not by the computed destination path.
                                                    if (CheckFolderForSave(folderList.TreeNode.FullPath) && cancel_process == false)
                                                    {
                                                        try
                                                        {
                                                            // A null MimeFileList throws here and leaves
                                                            // itemcounter at 0, so the folder's MIME part is
                                                            // skipped.
                                                            mime_list = folderList.MimeFileList;
                                                            itemcounter = mime_list.Count;
                                                        }
                                                        catch { }

                                                        if (itemcounter > 0)
                                                        {
                                                            Progress_Step1(FolderPath, itemcounter);
                                                            if (folderList.MimeFileList != null && string.IsNullOrEmpty(FolderPath) == false && string.IsNullOrEmpty(fullpath) == false && cancel_process == false)
                                                            {
                                                                try
                                                                {
                                                                    if (itemcounter > 0)
                                                                    {
                                                                        int cindex = 0;

                                                                        // Resolves or creates the destination folder, with
                                                                        // up to six tries. cindex runs from 0 to 5; each
                                                                        // miss raises the timeout and sleeps about 10
                                                                        // seconds. After the sixth miss the loop gives up
                                                                        // with EWS_CurrentFolder still null.
                                                                        while(true)
                                                                        {
                                                                            if (exservices != null)
                                                                            {
                                                                                o365_Lib.EWS_CurrentFolder = o365_Lib.InitFolderPathID(fullpath, "");
                                                                            }
                                                                            if (o365_Lib.EWS_CurrentFolder != null || cindex == 5)
                                                                            {
                                                                                break;
                                                                            }
                                                                            else
                                                                            {
                                                                                cindex++;
                                                                             
                                                                                exservices.Timeout = 800000;
                                                                                ReportingMessage("Please wait - Creating Folders", 0, tempLog);
                                                                                System.Threading.Thread.Sleep(9999);
                                                                            }
                                                                        }
                                                                               

                                                                        // count is 1-based. It drives both the progress text
                                                                        // and the saved count on the log row.
                                                                        int count = 0;
                                                                        foreach (string myfile in mime_list)
                                                                        {
                                                                            count++;
                                                                            // In Demo, count reaches 31 before the break, so at
                                                                            // most 30 messages are sent per folder.
                                                                            if (this.SoftwareAs == "Demo")
                                                                            {
                                                                                if (count > 30)
                                                                                {
                                                                                    break;
                                                                                }
                                                                            }
                                                                            if (cancel_process == true)
                                                                            {
                                                                                break;
                                                                            }
                                                                            string mimelogs = "";
                                                                            int progress = 0;
                                                                            // Per-message retry loop. A result containing
                                                                            // "error" and the busy text waits 10 seconds and
                                                                            // uploads again, for as long as that text comes
                                                                            // back. Any other error, a clean result, a missing
                                                                            // file or a load failure moves on to the next
                                                                            // message.
                                                                            while (true)
                                                                            {
                                                                                try
                                                                                {
                                                                                    if (File.Exists(myfile))
                                                                                    {
                                                                                        var mailmessage = Aspose.Email.MailMessage.Load(myfile);
                                                                                        if (mailmessage != null)
                                                                                        {
                                                                                            MapiMessage mapiMessage = MapiMessage.FromMailMessage(mailmessage);
                                                                                            if (mapiMessage != null)
                                                                                            {

                                                                                                // With no service or no folder the upload is
                                                                                                // skipped. mimelogs stays empty, and the loop exits
                                                                                                // as it does after a clean result.
                                                                                                if (exservices != null && o365_Lib.EWS_CurrentFolder != null)
                                                                                                {
                                                                                                    mimelogs = o365_Lib.ImportMailItems(o365_Lib.EWS_CurrentFolder.Id, mapiMessage);
                                                                                                }
                                                                                                // Counts messages attempted; it is set before the
                                                                                                // upload result is checked.
                                                                                                tempLog.saved_message_count = count;
                                                                                                Progress_Step2(count, itemcounter, mapiMessage.Subject);
                                                                                                if (mimelogs.ToLower().Contains("error"))
                                                                                                {
                                                                                                    if (mimelogs.ToLower().Contains("the server cannot service this request right now"))
                                                                                                    {
                                                                                                        progress++;
                                                                                                        var log = "Please wait - uploading again - Attept - " + progress.ToString() + Environment.NewLine;
                                                                                                        log += mimelogs.Replace("--", Environment.NewLine);
                                                                                                        ReportingMessage(log, count, tempLog);

                                                                                                        System.Threading.Thread.Sleep(10000);
                                                                                                        continue;
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    break;
                                                                                                }

                                                                                            }

                                                                                        }

                                                                                    }
                                                                                    break;
                                                                                }
                                                                                catch { break; }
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
                                                    // Mbox files are handled after the MIME files,
                                                    // whether or not the folder's own node was checked.
                                                    // Each mbox file is gated by its own path in the
                                                    // tree.
                                                    if (folderList.MboxFileList != null)
                                                    {
                                                        if (folderList.MboxFileList != null && folderList.MboxFileList.Count > 0)
                                                        {
                                                            int count = 0;
                                                            foreach (var mbox_file in folderList.MboxFileList)
                                                            {
                                                                try
                                                                {
                                                                    // An mbox file is uploaded only if a tree node's
                                                                    // FullPath equals the file path and that node is
                                                                    // checked, and the file exists.
                                                                    if (CheckFolderForSave(mbox_file) && cancel_process == false && File.Exists(mbox_file))
                                                                    {

                                                                        try
                                                                        {
                                                                            // Extract the last segment.
                                                                            string lastSegment = GetLastPathSegment(mbox_file);
                                                                            // The name before the first dot becomes a subfolder:
                                                                            // "Inbox.Old.mbox" gives "Inbox" under fullpath.
                                                                            if (!string.IsNullOrEmpty(lastSegment) && lastSegment.Contains('.'))
                                                                            {
                                                                                lastSegment = lastSegment.Split('.')[0];
                                                                            }

                                                                            // getFolderPath runs on the bare name, so mappings
                                                                            // apply to it before it is appended.
                                                                            var mboxfullpath = PathCombine(fullpath, getFolderPath(lastSegment));
                                                                            // Unpacks the mbox into message files under
                                                                            // tempPath; mime_items lists those files.
                                                                            var mime_items = new MBOXFileReader { tempPath = tempPath }.MboxReader(mbox_file, false, null, toolStripStatusL1);
                                                                            itemcounter = mime_items.Count;
                                                                            if (itemcounter > 0)
                                                                            {
                                                                                int cindex = 0;

                                                                                while (true)
                                                                                {
                                                                                    if (exservices != null)
                                                                                    {
                                                                                        o365_Lib.EWS_CurrentFolder = o365_Lib.InitFolderPathID(mboxfullpath, "");
                                                                                    }
                                                                                    if (o365_Lib.EWS_CurrentFolder != null || cindex == 5)
                                                                                    {
                                                                                        break;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        cindex++;
                                                                                    
                                                                                        exservices.Timeout = 800000;
                                                                                        ReportingMessage("Please wait - Creating Folders", 0, tempLog);
                                                                                        System.Threading.Thread.Sleep(9999);
                                                                                    }
                                                                                }
                                                                                // The log row for this mbox is created only now, so
                                                                                // the "Creating Folders" messages above redraw the
                                                                                // previous row.
                                                                                Progress_Step1(fullpath, itemcounter);
                                                                                count = 0;

                                                                                // Single-pass wrapper. The trailing break ends it
                                                                                // after one foreach, and an exception anywhere in
                                                                                // the foreach also ends this file.
                                                                                while (true)
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        foreach (mbox_mime_items items in mime_items)
                                                                                        {
                                                                                            count++;
                                                                                            if (this.SoftwareAs == "Demo")
                                                                                            {
                                                                                                if (count > 30)
                                                                                                {
                                                                                                    break;
                                                                                                }
                                                                                            }
                                                                                            if (cancel_process == true)
                                                                                            {
                                                                                                break;
                                                                                            }
                                                                                            int progress = 0;
                                                                                            // Same retry rule as the MIME path: only the busy
                                                                                            // text repeats the upload, after a 10 second pause.
                                                                                            while (true)
                                                                                            {
                                                                                                try
                                                                                                {
                                                                                                    if (File.Exists(items.email_file_path))
                                                                                                    {

                                                                                                        var mailmessage = Aspose.Email.MailMessage.Load(items.email_file_path);
                                                                                                        MapiMessage mapiMessage = MapiMessage.FromMailMessage(mailmessage);
                                                                                                        if (mapiMessage != null)
                                                                                                        {
                                                                                                            var mimelogs = "";
                                                                                                            if (exservices != null && o365_Lib.EWS_CurrentFolder != null)
                                                                                                            {
                                                                                                                mimelogs = o365_Lib.ImportMailItems(o365_Lib.EWS_CurrentFolder.Id, mapiMessage);
                                                                                                            }
                                                                                                            tempLog.saved_message_count = count;
                                                                                                            if (mapiMessage.Subject != null)
                                                                                                            {
                                                                                                                // Shows each message's result, e.g. "<result> --
                                                                                                                // Saving Message 3/40: ( Subject )".
                                                                                                                var log = mimelogs + " -- Saving Message " + (count).ToString() + "/" + itemcounter.ToString() + ": ( " + mapiMessage.Subject.ToString() + " )";
                                                                                                                ReportingMessage(log, count, tempLog);
                                                                                                            }

                                                                                                            if (mimelogs.ToLower().Contains("error"))
                                                                                                            {
                                                                                                                if (mimelogs.ToLower().Contains("the server cannot service this request right now"))
                                                                                                                {
                                                                                                                    progress++;
                                                                                                                    var log = "Please wait - uploading again - Attept - " + progress.ToString() + Environment.NewLine;
                                                                                                                    log += mimelogs.Replace("--", Environment.NewLine);
                                                                                                                    ReportingMessage(log, count, tempLog);

                                                                                                                    System.Threading.Thread.Sleep(10000);
                                                                                                                    continue;
                                                                                                                }
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                break;
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                    break;
                                                                                                }
                                                                                                catch { break; }
                                                                                            }


                                                                                        }
                                                                                        break;
                                                                                    }
                                                                                    catch { break; };
                                                                                }
                                                                            }

                                                                        }
                                                                        catch
                                                                        {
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
                                        }


                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                            else
                            {
                                // Takeout mode. Each folder name from the reader collects its
                                // messages from the shared list, then follows the same resolve,
                                // upload and retry pattern.
                                if (_google_takeout_mboxfile_reader != null)
                                {
                                    foreach (var folderPath in _google_takeout_mboxfile_reader.GoogleTakeOutFolderList)
                                    {


                                        try
                                        {
                                            var itemcounter = 0;
                                            var count = 0;

                                            // Filters by exact folder_name; the full list is
                                            // scanned once for each folder.
                                            var mime_items = SortingMimeItemsList(_google_takeout_mboxfile_reader._emlPathList, folderPath);
                                            if (mime_items != null)
                                            {
                                                itemcounter = mime_items.Count();
                                                if (itemcounter > 0)
                                                {

                                                    // The folder name goes through mapping and root
                                                    // stripping before it is used as the destination
                                                    // path.
                                                    var strfolderPath = getFolderPath(folderPath);
                                                    int cindex = 0;
                                                    while (true)
                                                    {
                                                        if (exservices != null)
                                                        {
                                                            o365_Lib.EWS_CurrentFolder = o365_Lib.InitFolderPathID(strfolderPath, "");
                                                        }
                                                        if (o365_Lib.EWS_CurrentFolder != null || cindex == 5)
                                                        {
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            cindex++;
                                                          
                                                            exservices.Timeout = 800000;
                                                            ReportingMessage("Please wait - Creating Folders", 0, tempLog);
                                                            System.Threading.Thread.Sleep(9999);
                                                        }
                                                    }
                                                   
                                                    Progress_Step1(folderPath, itemcounter);
                                                    foreach (var mime_item in mime_items)
                                                    {
                                                        count++; int progress = 0;
                                                        // In this mode the count is raised before the cancel
                                                        // and edition checks.
                                                        tempLog.saved_message_count = count;
                                                        if (cancel_process == true)
                                                        {
                                                            break;
                                                        }
                                                        // Here any value other than "Full", not only "Demo",
                                                        // caps a folder at 30 messages.
                                                        if (this.SoftwareAs != "Full")
                                                        {
                                                            if (count > 30)
                                                            {
                                                                break;
                                                            }
                                                        }

                                                        string Log_Value = "";
                                                        try
                                                        {
                                                            if (File.Exists(mime_item.email_file_path))
                                                            {
                                                                // The file is reloaded on each retry. The loaded
                                                                // message's date is passed along with the file path.
                                                                while (true)
                                                                {
                                                                    var mailmessage = Aspose.Email.MailMessage.Load(mime_item.email_file_path);
                                                                    if (mailmessage != null)
                                                                    {
                                                                        if (exservices != null && o365_Lib.EWS_CurrentFolder != null)
                                                                        {
                                                                            Log_Value = o365_Lib.ImportMailItems(o365_Lib.EWS_CurrentFolder.Id, mime_item.email_file_path, mailmessage.Date);
                                                                        }
                                                                        tempLog.saved_message_count = count;
                                                                        if (mailmessage.Subject != null)
                                                                        {
                                                                            var log = Log_Value + " -- Saving Message " + (count).ToString() + "/" + itemcounter.ToString() + ": ( " + mailmessage.Subject.ToString() + " )";

                                                                            ReportingMessage(log, count, tempLog);
                                                                        }

                                                                        if (Log_Value.ToLower().Contains("error"))
                                                                        {
                                                                            if (Log_Value.ToLower().Contains("the server cannot service this request right now"))
                                                                            {
                                                                                progress++;
                                                                                var log = "Please wait - uploading again - Attept - " + progress.ToString() + Environment.NewLine;
                                                                                log += Log_Value.Replace("--", Environment.NewLine);

                                                                                ReportingMessage(log, count, tempLog);
                                                                                System.Threading.Thread.Sleep(10000);
                                                                                continue;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            break;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        break;
                                                                    }
                                                                    // Reached only after an error without the busy text,
                                                                    // which ends the retries for this message.
                                                                    break;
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
                                        catch { }
                                    }
                                }
                            }
                        }

                        // Each source gets status Cancel or Completed. A cancel during one source
                        // marks that source and every later one Cancel.
                        if (buttonMigration.InvokeRequired)
                        {
                            buttonMigration.Invoke(new MethodInvoker(() =>
                            {
                                if (cancel_process == true)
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
                            if (cancel_process == true)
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
                    // After all sources, the button is re-enabled with the caption Completed. A
                    // second click then closes the form instead of importing again.
                    if (buttonMigration.InvokeRequired)
                    {
                        buttonMigration.Invoke(new MethodInvoker(() =>
                        {
                            buttonMigration.Enabled = true;
                            progressBar1.Value = 0;
                            buttonMigration.Text = "Completed";
                            toolStripStatusL1.Text = "Saving process has been completed successfully";

                        }));
                    }
                    else
                    {
                        buttonMigration.Enabled = true;
                        progressBar1.Value = 0;
                        buttonMigration.Text = "Completed";
                        toolStripStatusL1.Text = "Saving process has been completed successfully";
                    }
                }
                catch { }
            }
            // Runs even when there were no sources, restoring the Exit caption.
            if (buttonMigration.InvokeRequired)
            {
                buttonMigration.Invoke(new MethodInvoker(() =>
                {
                    buttonCancel.Text = "Exit";
                }));
            }
            else
            {
                buttonCancel.Text = "Exit";
            }
        }
        /// <summary>
        /// Returns the items whose folder_name equals search exactly, case-sensitively. Null input
        /// gives an empty list.
        /// </summary>
        public List<mbox_mime_items> SortingMimeItemsList(List<mbox_mime_items> all_items_List, string search)
        {
            List<mbox_mime_items> mimeItemsList = new List<mbox_mime_items>();
            try
            {
                if (all_items_List != null)
                {
                    foreach (var item in all_items_List)
                    {
                        if (item.folder_name == search)
                        {
                            mimeItemsList.Add(item);
                        }
                    }
                }
                return mimeItemsList;
            }
            catch (Exception)
            {
            }
            return mimeItemsList;
        }
        /// <summary>
        /// Walks folderPath one segment at a time from the message root. Each child is found by
        /// exact display name and created when missing, and the last folder reached is returned.
        /// The root is currentmailbox's when that is set, otherwise the signed-in user's. A segment
        /// that fails is logged and skipped, so later segments go under the last folder that
        /// worked.
        /// </summary>
        private Folder CreateFolder(string folderPath,string FolderType)
        {
            try
            {
                bool IsContact = false;
                bool IsCalendar = false;
                var FolderList = folderPath.Split(new string[] { "\\", "/" }, StringSplitOptions.None);
                // Type aliases become folder classes. Any other non-empty value is used as the
                // class as given.
                if (FolderType == "Appointment" || FolderType == "calendar")
                {
                    FolderType = "IPF.Appointment";
                }
                else if (FolderType == "Activity" || FolderType == "journal")
                {
                    FolderType = "IPF.Activity";
                }
                else if (FolderType == "Task" || FolderType == "task")
                {
                    FolderType = "IPF.Task";
                }
                else if (FolderType == "Notes" || FolderType == "note")
                {
                    FolderType = "IPF.StickyNote";
                }
                else if (FolderType == "Contact" || FolderType == "contact")
                {
                    FolderType = "IPF.Contact";
                }

                // Only paths containing "contact" or "calendar" track matching folders into
                // ContactCurrentFolder or CalendarCurrentFolder. Each later match, at any level,
                // overwrites the field.
                if (folderPath.ToLower().Contains("contact"))
                {
                    IsContact = true;
                }
                else if (folderPath.ToLower().Contains("calendar"))
                {
                    IsCalendar = true;
                }
                Folder customFolder = null;
                FolderId customfolderID = null;
                // A FolderId with a mailbox targets that mailbox's root. customFolder stays null
                // until a segment matches, so an empty path returns null on this branch.
                if (!string.IsNullOrEmpty(currentmailbox))
                {
                    customfolderID = new FolderId(WellKnownFolderName.MsgFolderRoot, currentmailbox);
                }
                else
                {
                    customFolder = Folder.Bind(exservices, WellKnownFolderName.MsgFolderRoot);
                    customfolderID = customFolder.Id;
                }
                foreach (string str in FolderList)
                {
                    if ((!string.IsNullOrEmpty(str)) && exservices != null)
                    {
                        try
                        {
                            // The view size is Int32.MaxValue, so all children come back from a
                            // single call.
                            var findResults = exservices.FindFolders(customfolderID, new Microsoft.Exchange.WebServices.Data.FolderView(Int32.MaxValue));
                            var folderExists = false;
                            foreach (Folder folder in findResults)
                            {
                                if (IsContact)
                                {
                                    if (folder.FolderClass == "IPF.Contact")
                                    {
                                        ContactCurrentFolder = folder;
                                    }
                                }
                                else if (IsCalendar)
                                {
                                    if (folder.FolderClass == "IPF.Appointment")
                                    {
                                        CalendarCurrentFolder = folder;
                                    }
                                }
                                if (folder.DisplayName == str)
                                {
                                    folderExists = true;
                                    customFolder = folder;
                                    customfolderID = folder.Id;
                                }
                            }
                            if (!folderExists)
                            {
                                // The class is chosen from the segment name only when no type was
                                // given, and once chosen it sticks for every later new segment.
                                // Example: "Calendar\Team" with both missing creates Calendar as
                                // IPF.Appointment and Team with the same class.
                                if (FolderType == "")
                                {
                                    if (str == "Inbox")
                                    {
                                        FolderType = "IPF.Note";
                                    }
                                    else if (str == "Contacts")
                                    {
                                        FolderType = "IPF.Contact";
                                    }
                                    else if (str == "Calendar")
                                    {
                                        FolderType = "IPF.Appointment";
                                    }
                                    else if (str == "Journal")
                                    {
                                        FolderType = "IPF.Activity";
                                    }
                                    else if (str == "Notes")
                                    {
                                        FolderType = "IPF.StickyNote";
                                    }
                                    else if (str == "Tasks")
                                    {
                                        FolderType = "IPF.Task";
                                    }
                                    else
                                    {
                                        FolderType = "IPF.Note";
                                    }
                                }
                                Folder folder = new Microsoft.Exchange.WebServices.Data.Folder(exservices);
                                folder.DisplayName = str;
                                folder.FolderClass = FolderType;
                                // Saves under the current parent; the new folder then becomes the
                                // parent for the next segment.
                                folder.Save(customfolderID);
                                customFolder = folder;
                                customfolderID = folder.Id;
                            }
                        }
                        catch (Exception ex) { Console.WriteLine(ex.Message); }
                    }
                }
                return customFolder;
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); return null; }
        }
        /// <summary>
        /// Finds or creates the path. If an exception escapes CreateFolder, the message is shown
        /// and the Inbox is returned instead.
        /// </summary>
        private Folder InitFolderPathID(string folderpath,string folderType)
        {
           
          
            try
            {
                return CreateFolder(folderpath, folderType);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return Folder.Bind(exservices, WellKnownFolderName.Inbox);
            }
        }

        /// <summary>
        /// Uploads into the CurrentFolder field. It does nothing while that field is null and
        /// swallows any error.
        /// </summary>
        private void ImportOffice365Server(string itemType, MapiMessage message)
        {
            try
            {
                if (CurrentFolder != null)
                {
                    try
                    {
                        ImportMailItems(CurrentFolder.Id, message);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Uploads a message by writing it as EML to a uniquely named temp file under tempPath,
        /// reading the bytes back as MIME content and saving it into the folder. Two extended
        /// properties are set first: one gets the message's delivery time, the other the integer 1.
        /// The temp file is deleted only after a successful save; a save error is swallowed and the
        /// file stays.
        /// </summary>
        private void ImportMailItems(FolderId folder, MapiMessage message)
        {
            try
            {
                var paths = tempPath + "\\temp" + GetFormNumber() + ".eml";
                message.Save(paths, SaveOptions.DefaultEml);

                EmailMessage emailMessage = new EmailMessage(exservices);
                using (FileStream fs = new FileStream(paths, FileMode.Open, FileAccess.Read))
                {
                    byte[] content = new byte[fs.Length];
                    int bytesToRead = (int)fs.Length;
                    int bytesRead = 0;
                    // Read may return fewer bytes than asked for, so the loop continues until all
                    // bytes are read or the stream ends.
                    while (bytesToRead > 0)
                    {
                        int n = fs.Read(content, bytesRead, bytesToRead);
                        if (n == 0) break;
                        bytesRead += n;
                        bytesToRead -= n;
                    }
                    emailMessage.MimeContent = new MimeContent("UTF-8", content);
                    fs.Close();
                }
             
                ExtendedPropertyDefinition PR_MESSAGE_FLAGS = new ExtendedPropertyDefinition(
                 0x0E07,
              MapiPropertyType.Integer
          );

                emailMessage.SetExtendedProperty(new ExtendedPropertyDefinition(0x0E06, MapiPropertyType.SystemTime), message.DeliveryTime);
                emailMessage.SetExtendedProperty(PR_MESSAGE_FLAGS, 1);

                try
                {
                    emailMessage.Save(folder);
                    File.Delete(paths);
                }
                catch (Exception) { }
                emailMessage = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Folds a new GUID's 16 bytes into 32 bits by XOR of its four words and returns them as
        /// uppercase hex without padding, so names run from 1 to 8 characters. Example: words 1, 2,
        /// 4 and 8 give 15, returned as "F".
        /// </summary>
        public string GetFormNumber()
        {
            byte[] buffer = Guid.NewGuid().ToByteArray();
            uint i = BitConverter.ToUInt32(buffer, 0) ^ BitConverter.ToUInt32(buffer, 4) ^ BitConverter.ToUInt32(buffer, 8) ^ BitConverter.ToUInt32(buffer, 12);
            return i.ToString("X");
        }
        /// <summary>
        /// Copies a MAPI contact into an EWS contact, one field group at a time, and saves it. Each
        /// group sits in its own try, so a failure skips only the rest of that group and the
        /// contact is still saved. Empty source values leave the fields unset.
        /// </summary>
        private void ImportContactItems(FolderId folder, MapiContact mContact)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Contact contact = new Microsoft.Exchange.WebServices.Data.Contact(exservices);
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry work = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry home = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry other = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.EmailAddress EmailAddress1 = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress EmailAddress2 = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress EmailAddress3 = new Microsoft.Exchange.WebServices.Data.EmailAddress();

                var DisplayName = mContact.NameInfo.DisplayName;
                if (!string.IsNullOrEmpty(DisplayName))
                {
                    try
                    {
                        contact.DisplayName = DisplayName;
                    }
                    catch { }
                }
                try
                {
                    contact.GivenName = mContact.NameInfo.GivenName;
                    contact.MiddleName = mContact.NameInfo.MiddleName;
                    contact.Surname = mContact.NameInfo.Surname;
                    // Files the contact as last name, comma, first name.
                    contact.FileAsMapping = FileAsMapping.LastCommaFirst;
                }
                catch { }
                try
                {
                    var CompanyName = mContact.ProfessionalInfo.CompanyName;
                    if (!string.IsNullOrEmpty(CompanyName))
                    {
                        contact.CompanyName = CompanyName;
                    }
                    var Department = mContact.ProfessionalInfo.DepartmentName;
                    if (!string.IsNullOrEmpty(Department))
                    {
                        contact.Department = Department;
                    }
                    var Manager = mContact.ProfessionalInfo.ManagerName;
                    if (!string.IsNullOrEmpty(Manager))
                    {
                        contact.Manager = Manager;
                    }
                    var OfficeLocation = mContact.ProfessionalInfo.OfficeLocation;
                    if (!string.IsNullOrEmpty(OfficeLocation))
                    {
                        contact.OfficeLocation = OfficeLocation;
                    }
                    var Profession = mContact.ProfessionalInfo.Profession;
                    if (!string.IsNullOrEmpty(Profession))
                    {
                        contact.Profession = Profession;
                    }
                    var Title = mContact.ProfessionalInfo.Title;
                    if (!string.IsNullOrEmpty(Title))
                    {
                        contact.JobTitle = Title;
                    }
                    var AssistantName = mContact.ProfessionalInfo.Assistant;
                    if (!string.IsNullOrEmpty(AssistantName))
                    {
                        contact.AssistantName = AssistantName;
                    }

                    var HomePage = mContact.PersonalInfo.PersonalHomePage;
                    var BusinessHomePage = mContact.PersonalInfo.BusinessHomePage;
                    if (!string.IsNullOrEmpty(BusinessHomePage))
                    {
                        contact.BusinessHomePage = BusinessHomePage;
                    }
                    var SpouseName = mContact.PersonalInfo.SpouseName;
                    if (!string.IsNullOrEmpty(SpouseName))
                    {
                        contact.SpouseName = SpouseName;
                    }
                    // Address is written first, and Street then overwrites it when present, so
                    // Street wins if both exist.
                    var street = mContact.PhysicalAddresses.HomeAddress.Address;
                    if (!string.IsNullOrEmpty(street))
                    {
                        home.Street = street;
                    }

                    var City = mContact.PhysicalAddresses.HomeAddress.City;
                    if (!string.IsNullOrEmpty(City))
                    {
                        home.City = City;
                    }
                    var Country = mContact.PhysicalAddresses.HomeAddress.Country;
                    if (!string.IsNullOrEmpty(Country))
                    {
                        home.CountryOrRegion = Country;
                    }
                    var CountryCode = mContact.PhysicalAddresses.HomeAddress.CountryCode;
                    if (!string.IsNullOrEmpty(CountryCode))
                    {
                        home.CountryOrRegion += CountryCode;
                    }
                    var PostalCode = mContact.PhysicalAddresses.HomeAddress.PostalCode;
                    if (!string.IsNullOrEmpty(PostalCode))
                    {
                        home.PostalCode = PostalCode;
                    }
                    var POB = mContact.PhysicalAddresses.HomeAddress.PostOfficeBox;
                    var State = mContact.PhysicalAddresses.HomeAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(State))
                    {
                        home.State = State;
                    }
                    var Street = mContact.PhysicalAddresses.HomeAddress.Street;
                    if (!string.IsNullOrEmpty(Street))
                    {
                        home.Street = Street;
                    }


                    var street1 = mContact.PhysicalAddresses.WorkAddress.Address;
                    if (!string.IsNullOrEmpty(street1))
                    {
                        work.Street = street1;
                    }

                    var City1 = mContact.PhysicalAddresses.WorkAddress.City;
                    if (!string.IsNullOrEmpty(City1))
                    {
                        work.City = City1;
                    }
                    var Country1 = mContact.PhysicalAddresses.WorkAddress.Country;
                    if (!string.IsNullOrEmpty(Country1))
                    {
                        work.CountryOrRegion = Country1;
                    }
                    var CountryCode1 = mContact.PhysicalAddresses.WorkAddress.CountryCode;
                    var PostalCode1 = mContact.PhysicalAddresses.WorkAddress.PostalCode;
                    if (!string.IsNullOrEmpty(PostalCode1))
                    {
                        work.PostalCode = PostalCode1;
                    }
                    var POB1 = mContact.PhysicalAddresses.WorkAddress.PostOfficeBox;
                    var State1 = mContact.PhysicalAddresses.WorkAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(State1))
                    {
                        work.State = State1;
                    }
                    var Street1 = mContact.PhysicalAddresses.WorkAddress.Street;
                    if (!string.IsNullOrEmpty(Street1))
                    {
                        work.Street = Street1;
                    }

                    var street2 = mContact.PhysicalAddresses.OtherAddress.Address;
                    if (!string.IsNullOrEmpty(street2))
                    {
                        other.Street = street2;
                    }

                    var City2 = mContact.PhysicalAddresses.OtherAddress.City;
                    if (!string.IsNullOrEmpty(City2))
                    {
                        other.City = City2;
                    }
                    var Country2 = mContact.PhysicalAddresses.OtherAddress.Country;
                    if (!string.IsNullOrEmpty(Country2))
                    {
                        other.CountryOrRegion = Country2;
                    }
                    var CountryCode2 = mContact.PhysicalAddresses.OtherAddress.CountryCode;
                    var PostalCode2 = mContact.PhysicalAddresses.OtherAddress.PostalCode;
                    if (!string.IsNullOrEmpty(PostalCode2))
                    {
                        other.PostalCode = PostalCode2;
                    }
                    var POB2 = mContact.PhysicalAddresses.OtherAddress.PostOfficeBox;
                    var State2 = mContact.PhysicalAddresses.OtherAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(State2))
                    {
                        other.State = State2;
                    }
                    var Street2 = mContact.PhysicalAddresses.OtherAddress.Street;
                    if (!string.IsNullOrEmpty(Street2))
                    {
                        other.Street = Street2;
                    }

                    // All three address entries are assigned, even when they are empty.
                    contact.PhysicalAddresses[PhysicalAddressKey.Home] = home;
                    contact.PhysicalAddresses[PhysicalAddressKey.Business] = work;
                    contact.PhysicalAddresses[PhysicalAddressKey.Other] = other;
                }
                catch { }
                try
                {
                    // An email slot is filled only if its name or its address is present, so empty
                    // slots stay unset.
                    var EmailAddresses = false;
                    var EmailName1 = mContact.ElectronicAddresses.Email1.DisplayName;
                    if (!string.IsNullOrEmpty(EmailName1))
                    {
                        EmailAddress1.Name = EmailName1;
                        EmailAddresses = true;
                    }
                    var EmailAddress = mContact.ElectronicAddresses.Email1.EmailAddress;
                    if (!string.IsNullOrEmpty(EmailAddress))
                    {
                        EmailAddress1.Address = EmailAddress;
                        EmailAddresses = true;
                    }

                    var EmailAddresses2 = false;
                    var EmailName2 = mContact.ElectronicAddresses.Email2.DisplayName;
                    if (!string.IsNullOrEmpty(EmailName2))
                    {
                        EmailAddress2.Name = EmailName2;
                        EmailAddresses2 = true;
                    }
                    var EmailAddress4 = mContact.ElectronicAddresses.Email2.EmailAddress;
                    if (!string.IsNullOrEmpty(EmailAddress4))
                    {
                        EmailAddress2.Address = EmailAddress4;
                        EmailAddresses2 = true;
                    }

                    var EmailAddresses3 = false;
                    var EmailName3 = mContact.ElectronicAddresses.Email3.DisplayName;
                    if (!string.IsNullOrEmpty(EmailName3))
                    {
                        EmailAddress3.Name = EmailName3;
                        EmailAddresses3 = true;
                    }
                    var EmailAddress5 = mContact.ElectronicAddresses.Email3.EmailAddress;
                    if (!string.IsNullOrEmpty(EmailAddress5))
                    {
                        EmailAddress3.Address = EmailAddress5;
                        EmailAddresses3 = true;
                    }
                    if (EmailAddresses)
                        contact.EmailAddresses[Microsoft.Exchange.WebServices.Data.EmailAddressKey.EmailAddress1] = EmailAddress1;
                    if (EmailAddresses2)
                        contact.EmailAddresses[EmailAddressKey.EmailAddress2] = EmailAddress2;
                    if (EmailAddresses3)
                        contact.EmailAddresses[EmailAddressKey.EmailAddress3] = EmailAddress3;
                }
                catch { }

                try
                {
                    var PhoneNumber = mContact.Telephones.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = PhoneNumber;
                    }

                    var PhoneNumber1 = mContact.Telephones.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber1))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = PhoneNumber1;
                    }

                    var PhoneNumber2 = mContact.Telephones.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber2))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = PhoneNumber2;
                    }
                    var PhoneNumber3 = mContact.Telephones.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber3))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Callback] = PhoneNumber3;
                    }

                    // Fax numbers come from the electronic addresses, not from the telephone
                    // group.
                    var PhoneNumber4 = mContact.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber4))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomeFax] = PhoneNumber4;
                    }

                    var PhoneNumber5 = mContact.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber5))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessFax] = PhoneNumber5;
                    }
                    var PhoneNumber6 = mContact.Telephones.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber6))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CarPhone] = PhoneNumber6;
                    }

                    var PhoneNumber7 = mContact.Telephones.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber7))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = PhoneNumber7;
                    }

                    var PhoneNumber8 = mContact.Telephones.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber8))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone2] = PhoneNumber8;
                    }
                    var PhoneNumber9 = mContact.Telephones.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber9))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone] = PhoneNumber9;
                    }
                    var PhoneNumber10 = mContact.Telephones.IsdnNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber10))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Isdn] = PhoneNumber10;
                    }
                    var PhoneNumber11 = mContact.Telephones.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber11))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.MobilePhone] = PhoneNumber11;
                    }
                    var PhoneNumber12 = mContact.Telephones.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber12))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = PhoneNumber12;
                    }

                    var PhoneNumber13 = mContact.Telephones.PagerTelephoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber13))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Pager] = PhoneNumber13;
                    }
                    var PhoneNumber14 = mContact.Telephones.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber14))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = PhoneNumber14;
                    }
                    var PhoneNumber15 = mContact.Telephones.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber15))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.RadioPhone] = PhoneNumber15;
                    }
                    var PhoneNumber16 = mContact.Telephones.TelexNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber16))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Telex] = PhoneNumber16;
                    }
                    var PhoneNumber17 = mContact.Telephones.TtyTddPhoneNumber;
                    if (!string.IsNullOrEmpty(PhoneNumber17))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = PhoneNumber17;
                    }
                    var Initials = mContact.NameInfo.Initials;
                    var NickName = mContact.NameInfo.Nickname;
                    if (!string.IsNullOrEmpty(Initials))
                    {
                        contact.Initials = Initials;
                    }
                    if (!string.IsNullOrEmpty(NickName))
                    {
                        contact.NickName = NickName;
                    }
                    var Body = mContact.Body;
                    if (!string.IsNullOrEmpty(Body))
                    {
                        contact.Body = Body;
                    }

                }
                catch { }
                try
                {
                    contact.Save(folder);
                }
                catch (Exception ex) { Console.WriteLine(ex.Message); }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }
        /// <summary>
        /// Copies body, attachments, start, subject, location and end into an EWS appointment and
        /// saves it. A copy failure stops the remaining copying but the save is still tried; save
        /// errors are swallowed.
        /// </summary>
        private void ImportAppointmentItems(FolderId folder, MapiCalendar mAppointment)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Appointment appointment = new Microsoft.Exchange.WebServices.Data.Appointment(exservices);
                try
                {
                    appointment.Body = mAppointment.Body;
                    if (mAppointment.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment attach in mAppointment.Attachments)
                        {
                            try
                            {
                                // One attachment that cannot be added is skipped; the others are
                                // still tried.
                                appointment.Attachments.AddFileAttachment(attach.FileName, attach.BinaryData);
                            }
                            catch { }
                        }
                    }
                    appointment.Start = mAppointment.StartDate;
                    appointment.Subject = mAppointment.Subject;
                    appointment.Location = mAppointment.Location;
                    appointment.End = mAppointment.EndDate;
                }
                catch { }
                try
                {
                    appointment.Save(folder);

                }
                catch (Exception) { }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Stores a note as a message with class IPM.StickyNote, carrying the subject and a text
        /// body. Errors are swallowed.
        /// </summary>
        private void ImportStickyNoteItems(FolderId folder, MapiNote message)
        {
            try
            {
                EmailMessage emailMessage = new EmailMessage(exservices);
                try
                {
                    emailMessage.Body = new MessageBody(BodyType.Text, message.Body);
                    emailMessage.ItemClass = "IPM.StickyNote";
                    emailMessage.Subject = message.Subject;
                }
                catch { }
                try
                {
                    emailMessage.Save(folder);

                }
                catch (Exception) { }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Static, so it uses the service it is given rather than the form's. The cast to MapiTask
        /// throws for a message that is not a task, and the outer catch then drops that message.
        /// </summary>
        private static void ImportActivityItems(ExchangeService service, FolderId folder, MapiMessage message)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task task = new Microsoft.Exchange.WebServices.Data.Task(service);
                MapiTask mMapiTask = (MapiTask)message.ToMapiMessageItem();
                try
                {
                    task.Body = mMapiTask.Body;
                    if (mMapiTask.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment attach in mMapiTask.Attachments)
                        {
                            try
                            {
                                task.Attachments.AddFileAttachment(attach.FileName, attach.BinaryData);
                            }
                            catch { }
                        }
                    }
                    task.StartDate = mMapiTask.StartDate;
                    task.Subject = mMapiTask.Subject;
                    task.DueDate = mMapiTask.DueDate;
                }
                catch { }
                try
                {
                    task.Save(folder);
                }
                catch (Exception) { }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Copies body, attachments, start, subject and due date into an EWS task and saves it.
        /// Errors are swallowed.
        /// </summary>
        private void ImportTaskItems(FolderId folder, MapiTask mMapiTask)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Task task = new Microsoft.Exchange.WebServices.Data.Task(exservices);
                try
                {
                    task.Body = mMapiTask.Body;
                    if (mMapiTask.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment attach in mMapiTask.Attachments)
                        {
                            try
                            {
                                task.Attachments.AddFileAttachment(attach.FileName, attach.BinaryData);
                            }
                            catch { }
                        }
                    }
                    task.StartDate = mMapiTask.StartDate;
                    task.Subject = mMapiTask.Subject;
                    task.DueDate = mMapiTask.DueDate;
                }
                catch { }
                try
                {
                    task.Save(folder);


                }
                catch (Exception) { }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The caption "Import Now" starts LoadData on a BackgroundWorker and disables the button.
        /// After a run the caption is "Completed", so a click closes the form.
        /// </summary>
        private void buttonMigration_Click(object sender, EventArgs e)
        {
            try
            {
                if(buttonMigration.Text == "Import Now")
                {
                    var loadObjects = new BackgroundWorker();
                    loadObjects.DoWork += LoadData;
                    buttonMigration.Enabled = false;
                    loadObjects.RunWorkerAsync();
                }
                else
                {
                    Close();
                }
            }
            catch (Exception) { }
        }
        #endregion

        private void panel3_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Opens the mapping dialog for the selected row.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ColumnMapping();
        }

        /// <summary>
        /// Adds a mapping unless one with the same source_folder is already listed, so the first
        /// pair for a name wins.
        /// </summary>
        private void _addandcheckMappingItems(MappingFolderReplace _newitems)
        {
            bool _exists = false;
            foreach (var item in _mappingFolders)
            {
                if (item.source_folder == _newitems.source_folder)
                {
                    _exists = true;
                    break;
                }
            }
            if (_exists == false)
            {
                _mappingFolders.Add(_newitems);
            }
        }
        /// <summary>
        /// When ticked, proposes a mapping for every source folder name and opens the mapping
        /// dialog. Unticking does nothing here; getFolderPath reads Checked and then ignores the
        /// list. Proposed names drop $, braces and parentheses and are trimmed: "Inbox (2).mbox"
        /// gives source "Inbox (2)" and destination "Inbox 2".
        /// </summary>
        private void checkBoxMappingFolder_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxMappingFolder.Checked == true)
            {
                if (_mappingFolders == null)
                {
                    _mappingFolders = new List<MappingFolderReplace>();
                }
                MappingPath = PathCombine(Environment.ExpandEnvironmentVariables("%LOCALAPPDATA%"), "FolderMapping.ini");

                if (_mappingFolders == null)
                {
                    _mappingFolders = new List<MappingFolderReplace>();
                }
                try
                {
                    if (sourceFileListData != null)
                    {
                        foreach (var item in sourceFileListData)
                        {
                            // Takeout folder names are used whole. The loop repeats once per
                            // source row, and _addandcheckMappingItems drops the duplicates.
                            if (google_takeout == true)
                            {
                                if (_google_takeout_mboxfile_reader != null)
                                {
                                    if (_google_takeout_mboxfile_reader.GoogleTakeOutFolderList != null)
                                    {
                                        foreach (string folderList in _google_takeout_mboxfile_reader.GoogleTakeOutFolderList)
                                        {
                                            var destinationFolder = folderList;
                                            destinationFolder = destinationFolder.Replace("$", "");
                                            destinationFolder = destinationFolder.Replace("{", "");
                                            destinationFolder = destinationFolder.Replace("}", "");
                                            destinationFolder = destinationFolder.Replace("(", "");
                                            destinationFolder = destinationFolder.Replace(")", "");
                                            destinationFolder = destinationFolder.Trim();
                                            var _mappingitem = new MappingFolderReplace();
                                            _mappingitem.source_folder = folderList;
                                            _mappingitem.destination_folder = destinationFolder;
                                            _addandcheckMappingItems(_mappingitem);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (item.FolderList != null)
                                {
                                    foreach (var folderList in item.FolderList)
                                    {
                                        if (folderList.TreeNode != null && folderList.FullPath != null)
                                        {
                                            if (folderList.FullPath != null)
                                            {
                                                var oldpath = folderList.FullPath;

                                                // Takes the last path segment up to its first dot,
                                                // so "Inbox.Old" proposes "Inbox".
                                                oldpath = oldpath.Split('\\', '/').LastOrDefault();
                                                if (oldpath.Contains('.'))
                                                {
                                                    oldpath = oldpath.Split('.')[0];
                                                }
                                                var destinationFolder = oldpath;

                                                destinationFolder = destinationFolder.Replace("$", "");
                                                destinationFolder = destinationFolder.Replace("{", "");
                                                destinationFolder = destinationFolder.Replace("}", "");
                                                destinationFolder = destinationFolder.Replace("(", "");
                                                destinationFolder = destinationFolder.Replace(")", "");
                                                destinationFolder = destinationFolder.Trim();
                                                var _mappingitem = new MappingFolderReplace();
                                                _mappingitem.source_folder = oldpath;
                                                _mappingitem.destination_folder = destinationFolder;
                                                _addandcheckMappingItems(_mappingitem);
                                            }

                                            if (folderList.MboxFileList != null)
                                            {
                                                foreach (var mboxitem in folderList.MboxFileList)
                                                {
                                                    var oldpath = mboxitem;

                                                    oldpath = oldpath.Split('\\', '/').LastOrDefault();
                                                    if (oldpath.Contains('.'))
                                                    {
                                                        oldpath = oldpath.Split('.')[0];
                                                    }
                                                    var destinationFolder = oldpath;

                                                    destinationFolder = destinationFolder.Replace("$", "");
                                                    destinationFolder = destinationFolder.Replace("{", "");
                                                    destinationFolder = destinationFolder.Replace("}", "");
                                                    destinationFolder = destinationFolder.Replace("(", "");
                                                    destinationFolder = destinationFolder.Replace(")", "");
                                                    destinationFolder = destinationFolder.Trim();
                                                    var _mappingitem = new MappingFolderReplace();
                                                    _mappingitem.source_folder = oldpath;
                                                    _mappingitem.destination_folder = destinationFolder;
                                                    _addandcheckMappingItems(_mappingitem);
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
                // Modal dialog. On close, the form adopts the dialog's list, edits included.
                var folderMappingForm = new FolderMappingReplace();
                folderMappingForm._mappingFolders = _mappingFolders;
                folderMappingForm.MappingPath = MappingPath;
                folderMappingForm.StartPosition = FormStartPosition.CenterParent;
                folderMappingForm.FormClosed += new FormClosedEventHandler((_, arg) =>
                {
                    try
                    {
                        _mappingFolders = folderMappingForm._mappingFolders;
                    }
                    catch { }
                });
                folderMappingForm.ShowDialog();
            }

        }

        /// <summary>
        /// Sets a label's text from any thread, invoking when needed. A null label is ignored.
        /// </summary>
        private void printLabel(Label _label, string msg)
        {
            if (_label != null)
            {
                if (_label.InvokeRequired)
                {
                    _label.Invoke(new MethodInvoker(() =>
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
        /// Opens a help web page with the shell's default handler.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.support-site.example/setting/disable-ews-throttling-in-exchange-online.html");
        }
        #region [ Create rectangle window ]

        /// <summary>
        /// GDI call that returns a region handle for a rounded rectangle; the constructor passes it
        /// to Region.FromHrgn.
        /// </summary>
        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        private static extern IntPtr CreateRoundRectRgn
        (
            int nLeftRect,
            int nTopRect,
            int nRightRect,
            int nBottomRect,
            int nWidthEllipse,
            int nHeightEllipse
        );

        #endregion
    }
}
