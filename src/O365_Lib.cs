/*
 * Writes into one Exchange Online mailbox through an ExchangeService. InitFolderPathID walks a
 * folder path down from the mailbox's top folder and reuses or creates each level. ImportMailItems
 * with a MapiMessage saves it to a temporary EML file and passes that file to the path overload,
 * which uploads the raw MIME with the delivery time set. Failures come back as null or an "Error:
 * " string rather than as exceptions.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;
using System;
using System.IO;

namespace SyviNex
{
    /// <summary>
    /// Creates folders and saves messages in one Exchange Online mailbox over EWS.
    /// </summary>
    public class O365_Lib
    {
        private AccessParameters access_paramiter;
        private string currentmailbox;

        public ExchangeService exservices { get; set; }
        public Folder EWS_CurrentFolder { get; set; }

        public O365_Lib(ExchangeService exservices, AccessParameters access_paramiter, string currentmailbox)
        {
            this.exservices = exservices;
            this.access_paramiter = access_paramiter;
            this.currentmailbox = currentmailbox;
        }

        /// <summary>
        /// Finds or creates each folder of folderpath under the mailbox's root and returns the last one.
        /// </summary>
        public Folder InitFolderPathID(string folderpath, string folderType)
        {
            try
            {
                Folder customFolder = null;
                FolderId customfolderID = new FolderId(WellKnownFolderName.MsgFolderRoot, currentmailbox);
                // Both separators count and empty parts are dropped, so "\Inbox/2020\" gives
                // Inbox, then 2020; a path with no names returns null, just as a failure does.
                foreach (string str in folderpath.Split(new string[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    customFolder = null;
                    // Only the direct children of the current level are searched, and the first
                    // one with the exact display name is reused.
                    foreach (Folder folder in exservices.FindFolders(customfolderID, new FolderView(Int32.MaxValue)))
                    {
                        if (folder.DisplayName == str)
                        {
                            customFolder = folder;
                            break;
                        }
                    }
                    if (customFolder == null)
                    {
                        customFolder = new Folder(exservices);
                        customFolder.DisplayName = str;
                        // folderType applies only to folders created here; a reused folder keeps
                        // its own class.
                        customFolder.FolderClass = string.IsNullOrEmpty(folderType) ? "IPF.Note" : folderType;
                        customFolder.Save(customfolderID);
                    }
                    customfolderID = customFolder.Id;
                }
                return customFolder;
            }
            catch (Exception ex)
            {
                // Folders created before the failure stay in the mailbox.
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        public string ImportMailItems(FolderId folder, MapiMessage message)
        {
            // GetTempFileName creates the file, and finally deletes it after the upload has read
            // it, whether or not the upload worked.
            string paths = Path.GetTempFileName();
            try
            {
                message.Save(paths, SaveOptions.DefaultEml);
                return ImportMailItems(folder, paths, message.DeliveryTime);
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
            finally
            {
                File.Delete(paths);
            }
        }

        public string ImportMailItems(FolderId folder, string emlPath, DateTime date)
        {
            try
            {
                EmailMessage emailMessage = new EmailMessage(exservices);
                emailMessage.MimeContent = new MimeContent("UTF-8", File.ReadAllBytes(emlPath));
                // 0x0E06 is the delivery time, so the item shows the source's date instead of the
                // upload time.
                emailMessage.SetExtendedProperty(new ExtendedPropertyDefinition(0x0E06, MapiPropertyType.SystemTime), date);
                emailMessage.SetExtendedProperty(new ExtendedPropertyDefinition(0x0E07, MapiPropertyType.Integer), 1);
                // Save creates the item in the folder without sending it.
                emailMessage.Save(folder);
                return "Success";
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
        }
    }
}
