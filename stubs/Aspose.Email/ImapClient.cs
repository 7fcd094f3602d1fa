// Stand-in for Aspose.Email.Clients.Imap (a paid library that NuGet here doesn't serve): the
// members of ImapClient that MigrateToGmail and the start call, handing the work on to MailKit.
using System.Collections.Generic;
using MailKit;
using MailKit.Security;
using MimeKit;

namespace Aspose.Email.Clients.Imap
{
    public class ImapFolderInfo
    {
        /// <summary>The folder's full name.</summary>
        public string Name { get; set; }
    }

    public class ImapFolderInfoCollection : List<ImapFolderInfo>
    {
    }

    public class ImapClient
    {
        private readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();

        /// <summary>Connects to host:port and logs in.</summary>
        public ImapClient(string host, int port, string username, string password)
        {
            Host = host;
            client.Connect(host, port, SecureSocketOptions.Auto);
            client.Authenticate(username, password);
        }

        public string Host { get; private set; }

        /// <summary>Milliseconds.</summary>
        public int Timeout
        {
            get { return client.Timeout; }
            set { client.Timeout = value; }
        }

        /// <summary>The server's hierarchy separator.</summary>
        public string Delimiter
        {
            get { return client.GetFolder(client.PersonalNamespaces[0]).DirectorySeparator.ToString(); }
        }

        public ImapFolderInfo CurrentFolder { get; private set; }

        public bool ExistFolder(string name)
        {
            try
            {
                client.GetFolder(name);
                return true;
            }
            catch (FolderNotFoundException)
            {
                return false;
            }
        }

        /// <summary>Creates the folder of that full name; its parent must exist.</summary>
        public void CreateFolder(string name)
        {
            int cut = name.LastIndexOf(Delimiter);
            IMailFolder parent = cut < 0 ? client.GetFolder(client.PersonalNamespaces[0]) : client.GetFolder(name.Substring(0, cut));
            parent.Create(name.Substring(cut + 1), true);
        }

        public ImapFolderInfo GetFolderInfo(string name)
        {
            return new ImapFolderInfo { Name = client.GetFolder(name).FullName };
        }

        public void SelectFolder(string name)
        {
            client.GetFolder(name).Open(FolderAccess.ReadWrite);
            CurrentFolder = GetFolderInfo(name);
        }

        public void SubscribeFolder(string name)
        {
            client.GetFolder(name).Subscribe();
        }

        /// <summary>Appends the .eml file to the folder and returns the new message's UID.</summary>
        public string AppendMessage(string folderName, string emlPath)
        {
            return client.GetFolder(folderName).Append(MimeMessage.Load(emlPath))?.ToString();
        }
    }
}
