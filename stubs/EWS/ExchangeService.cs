// Stand-in for the EWS Managed API (Microsoft.Exchange.WebServices; NuGet here doesn't serve it)
// and for Exchange Online behind it. A local store takes the server's place: a tree under the
// folder named by the environment variable EWS_STORE (default <temp>/ews-store), a directory a
// mailbox, a directory a mail folder (its FolderClass kept in a .folderclass file), an .eml file a
// saved EmailMessage. A FolderId without a mailbox means the one in HttpHeaders["X-AnchorMailbox"].
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum WellKnownFolderName
    {
        MsgFolderRoot,
        Inbox
    }

    public class ExchangeCredentials
    {
    }

    public class OAuthCredentials : ExchangeCredentials
    {
        public OAuthCredentials(string token)
        {
            Token = token;
        }

        public string Token { get; private set; }
    }

    public class Mailbox
    {
        public Mailbox(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }
    }

    public class FolderView
    {
        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }

        public int PageSize { get; private set; }
    }

    public class FolderId
    {
        /// <summary>A folder that the store made: its path under the store.</summary>
        public FolderId(string uniqueId)
        {
            UniqueId = uniqueId;
        }

        public FolderId(WellKnownFolderName folderName, string mailbox = null)
        {
            FolderName = folderName;
            Mailbox = mailbox;
        }

        public string UniqueId { get; private set; }
        public WellKnownFolderName FolderName { get; private set; }
        public string Mailbox { get; private set; }
    }

    public class ExchangeService
    {
        public Uri Url { get; set; }
        public ExchangeCredentials Credentials { get; set; }
        public IDictionary<string, string> HttpHeaders { get; } = new Dictionary<string, string>();
        public int Timeout { get; set; } = 100000;

        internal static string StoreRoot
        {
            get { return Environment.GetEnvironmentVariable("EWS_STORE") ?? Path.Combine(Path.GetTempPath(), "ews-store"); }
        }

        /// <summary>The store's directory of that folder; a mailbox's well-known folders exist from the start.</summary>
        internal string GetFolderPath(FolderId id)
        {
            // Only a missing Credentials object gives a 401 here, and any token is accepted, even
            // an expired one; Exchange Online rejects an invalid or expired token with a 401.
            if (Credentials == null)
            {
                throw new UnauthorizedAccessException("The request failed. The remote server returned an error: (401) Unauthorized.");
            }
            if (id.UniqueId != null)
            {
                string path = Path.Combine(StoreRoot, id.UniqueId);
                if (!Directory.Exists(path))
                {
                    throw new DirectoryNotFoundException("The specified folder could not be found in the store.");
                }
                return path;
            }
            string mailbox = id.Mailbox;
            if (mailbox == null)
            {
                // Exchange treats X-AnchorMailbox only as a routing hint and a FolderId without a
                // mailbox as the signed-in user's own mailbox; this stub takes the header's
                // mailbox instead.
                HttpHeaders.TryGetValue("X-AnchorMailbox", out mailbox);
            }
            string folder = Path.Combine(StoreRoot, mailbox);
            if (id.FolderName == WellKnownFolderName.Inbox)
            {
                folder = Path.Combine(folder, "Inbox");
            }
            // Any mailbox name gets a directory here, whereas Exchange Online fails a request for
            // a mailbox that does not exist.
            Directory.CreateDirectory(folder);
            return folder;
        }

        internal FolderId GetFolderId(string path)
        {
            return new FolderId(path.Substring(StoreRoot.Length).TrimStart(Path.DirectorySeparatorChar));
        }

        public List<Folder> FindFolders(FolderId parentFolderId, FolderView view)
        {
            List<Folder> folders = new List<Folder>();
            foreach (string path in Directory.GetDirectories(GetFolderPath(parentFolderId)))
            {
                if (folders.Count < view.PageSize)
                {
                    folders.Add(Folder.Load(this, path));
                }
            }
            return folders;
        }

        public List<Folder> FindFolders(WellKnownFolderName parentFolderName, FolderView view)
        {
            return FindFolders(new FolderId(parentFolderName), view);
        }
    }

    public class Folder
    {
        private const string FolderClassFile = ".folderclass";
        private readonly ExchangeService service;

        public Folder(ExchangeService service)
        {
            this.service = service;
        }

        public string DisplayName { get; set; }
        public string FolderClass { get; set; }
        public FolderId Id { get; private set; }

        internal static Folder Load(ExchangeService service, string path)
        {
            string classFile = Path.Combine(path, FolderClassFile);
            return new Folder(service)
            {
                DisplayName = Path.GetFileName(path),
                FolderClass = File.Exists(classFile) ? File.ReadAllText(classFile) : null,
                Id = service.GetFolderId(path)
            };
        }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            return Load(service, service.GetFolderPath(new FolderId(name)));
        }

        /// <summary>Creates the folder under parentFolderId.</summary>
        public void Save(FolderId parentFolderId)
        {
            string path = Path.Combine(service.GetFolderPath(parentFolderId), DisplayName);
            if (Directory.Exists(path))
            {
                // EWS reports a duplicate name with a ServiceResponseException, not an
                // IOException.
                throw new IOException("A folder with the specified name already exists.");
            }
            Directory.CreateDirectory(path);
            File.WriteAllText(Path.Combine(path, FolderClassFile), FolderClass ?? "IPF.Note");
            Id = service.GetFolderId(path);
        }
    }
}
