using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyviNex.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would, and makes and reads the mail they copy.
    /// </summary>
    internal static class Ui
    {
        public const string ImapUser = "syvinex";
        public static readonly string[] Gmail = { "gmail", "127.0.0.1", "10143", ImapUser, "syvinex-imap" };
        /// <summary>
        /// This is a fixed UTC date; the Office 365 test compares file times against it.
        /// </summary>
        public static readonly DateTime Date = new DateTime(2026, 3, 2, 10, 0, 0, DateTimeKind.Utc);

        public static T Get<T>(object owner, string name)
        {
            // Designer controls are private fields, so they are read by name; a wrong name throws,
            // because GetField then gives null.
            return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// DoEvents keeps the window and its WinForms timers running on this thread. The test fails
        /// after 90 seconds by default.
        /// </summary>
        public static void WaitFor(Func<bool> done, int seconds = 90)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Builds the window as the start does and shows it.</summary>
        public static Form Start(params string[] args)
        {
            Form form = Program.CreateForm(args);
            form.Show();
            // The window fills its source list after it shows, so this waits for at least one row.
            WaitFor(() => Rows(form).Count > 0);
            return form;
        }

        /// <summary>The source rows: File Path, User Mailbox, Status.</summary>
        public static List<string[]> Rows(Form form)
        {
            ListView list = Get<ListView>(form, "objectListView1");
            // Each row holds its sub-item texts: File Path, User Mailbox and Status.
            return list.Items.Cast<ListViewItem>().Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text).ToArray()).ToList();
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        /// <summary>Presses Import Now and waits until every source is done.</summary>
        public static void Import(Form form)
        {
            Click(form, "buttonMigration");
            // Import is done only when every row reads Completed or Cancel and the button reads
            // Exit.
            WaitFor(() => Rows(form).All(row => row[2] == "Completed" || row[2] == "Cancel") && Get<Button>(form, "buttonCancel").Text == "Exit");
        }

        /// <summary>Runs act on the dialog of type T as soon as it shows.</summary>
        public static void OnDialog<T>(Action<T> act) where T : Form
        {
            // A WinForms timer runs act on the UI thread, including inside a modal dialog's loop.
            // It stops at the first match, so one call handles one dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    timer.Stop();
                    act(dialog);
                }
            };
            timer.Start();
        }

        public static T Control<T>(Form form, Func<T, bool> match = null) where T : Control
        {
            // This searches depth-first and throws when no control matches.
            return All(form).OfType<T>().First(c => match == null || match(c));
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>A new folder of that name (made unique) under the temp path.</summary>
        public static string NewDir(string name)
        {
            // The 6-character suffix keeps even the last path part unique, for example
            // "Label3f9a1c". This matters because IMAP folders named after it stay on the server
            // between runs.
            string dir = Path.Combine(Path.GetTempPath(), "syvinex-tests", Guid.NewGuid().ToString("N"), name + Guid.NewGuid().ToString("N").Substring(0, 6));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Message(string subject, DateTime date, string labels = null)
        {
            // The "r" format gives an RFC 1123 date. The X-Gmail-Labels header, when given, comes
            // first and marks a Takeout message.
            return (labels == null ? "" : "X-Gmail-Labels: " + labels + "\n") + "From: sender@example.com\nTo: user@example.com\nSubject: " + subject
                + "\nDate: " + date.ToString("r") + "\nMessage-ID: <" + Guid.NewGuid().ToString("N") + "@example.com>\n\nBody of " + subject + "\n";
        }

        public static void WriteEml(string dir, params string[] subjects)
        {
            foreach (string subject in subjects)
            {
                File.WriteAllText(Path.Combine(dir, subject + ".eml"), Message(subject, Date));
            }
        }

        public static string WriteMbox(string path, params string[] messages)
        {
            // Each message is preceded by a "From " separator line and followed by a blank line.
            File.WriteAllText(path, string.Concat(messages.Select(m => "From sender@example.com Mon Mar  2 10:00:00 2026\n" + m + "\n")));
            return path;
        }

        public static List<string> ImapSubjects(string folder)
        {
            using (ImapClient client = new ImapClient())
            {
                // The test server is reached over a plain connection, without TLS.
                client.Connect("127.0.0.1", 10143, SecureSocketOptions.None);
                client.Authenticate(ImapUser, "syvinex-imap");
                IMailFolder mailFolder = client.GetFolder(folder);
                mailFolder.Open(FolderAccess.ReadOnly);
                // Fetch(0, -1) reads all messages; the subjects are sorted so the order of
                // appending does not matter.
                return mailFolder.Fetch(0, -1, MessageSummaryItems.Envelope).Select(m => m.Envelope.Subject).OrderBy(s => s).ToList();
            }
        }

        /// <summary>A fresh EWS store for the Office 365 window.</summary>
        public static string NewStore()
        {
            string store = NewDir("ews-store");
            // The variable is set for the whole test process, and each test that needs a store
            // sets it anew.
            Environment.SetEnvironmentVariable("EWS_STORE", store);
            return store;
        }

        public static List<string> StoreSubjects(string folder)
        {
            // A folder that was never created gives an empty list rather than an exception.
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.eml").Select(f => MimeMessage.Load(f).Subject).OrderBy(s => s).ToList() : new List<string>();
        }
    }
}
