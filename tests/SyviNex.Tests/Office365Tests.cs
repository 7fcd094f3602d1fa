using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SyviNex.Tests
{
    public class Office365Tests
    {
        private const string Mailbox = "user@example.com";

        [Fact]
        public void Import_copies_a_folder_of_eml_files_into_the_mapped_mailbox()
        {
            // The store holds the messages as .eml files under store\mailbox\folder.
            string store = Ui.NewStore();
            string folder = Ui.NewDir("Eml");
            Ui.WriteEml(folder, "First", "Second");
            Directory.CreateDirectory(Path.Combine(folder, "Sub"));
            Ui.WriteEml(Path.Combine(folder, "Sub"), "Third");
            string root = Path.Combine(store, Mailbox, Path.GetFileName(folder));

            using (Form form = Ui.Start("office365", Mailbox, folder))
            {
                Ui.Import(form);
                Assert.Equal("Completed", Ui.Rows(form)[0][2]);
            }
            Assert.Equal(new[] { "First", "Second" }, Ui.StoreSubjects(root));
            Assert.Equal(new[] { "Third" }, Ui.StoreSubjects(Path.Combine(root, "Sub")));
        }

        [Fact]
        public void Import_copies_each_mbox_file_into_a_folder_of_its_name()
        {
            string store = Ui.NewStore();
            string folder = Ui.NewDir("Mbox");
            Ui.WriteMbox(Path.Combine(folder, "One.mbox"), Ui.Message("A", Ui.Date), Ui.Message("B", Ui.Date));
            Ui.WriteMbox(Path.Combine(folder, "Two.mbox"), Ui.Message("C", Ui.Date));
            string root = Path.Combine(store, Mailbox, Path.GetFileName(folder));

            using (Form form = Ui.Start("office365", Mailbox, folder))
            {
                Ui.Import(form);
            }
            Assert.Equal(new[] { "A", "B" }, Ui.StoreSubjects(Path.Combine(root, "One")));
            Assert.Equal(new[] { "C" }, Ui.StoreSubjects(Path.Combine(root, "Two")));
        }

        [Fact]
        public void Import_copies_a_Takeout_export_a_label_a_folder_keeping_each_date()
        {
            string store = Ui.NewStore();
            DateTime later = Ui.Date.AddDays(3);
            string mbox = Ui.WriteMbox(Path.Combine(Ui.NewDir("takeout"), "All mail.mbox"),
                Ui.Message("A", Ui.Date, "Work,Inbox"), Ui.Message("B", later, "Travel"));

            using (Form form = Ui.Start("office365", Mailbox, mbox))
            {
                Ui.Import(form);
            }
            // Takeout labels become folders directly under the mailbox, with no source folder name
            // between. Single asserts exactly one message per label.
            string a = Directory.GetFiles(Path.Combine(store, Mailbox, "Work"), "*.eml").Single();
            string b = Directory.GetFiles(Path.Combine(store, Mailbox, "Travel"), "*.eml").Single();
            // Each copied file's last write time is set to its message's Date, and B's is three
            // days later than A's.
            Assert.Equal(Ui.Date, File.GetLastWriteTimeUtc(a));
            Assert.Equal(later, File.GetLastWriteTimeUtc(b));
        }

        [Fact]
        public void Import_signs_in_and_a_token_near_its_end_is_renewed()
        {
            Ui.NewStore();
            // An empty source folder still makes Import sign in, with nothing to copy.
            using (Form form = Ui.Start("office365", Mailbox, Ui.NewDir("Empty")))
            {
                Ui.Import(form);
                AccessParameters access = ((MigrateToOffice365)form)._access_paramiter;
                Label token = Ui.Get<Label>(form, "labelTokan");
                // The label text, spelling included, must match exactly.
                Assert.StartsWith(Mailbox + " Tokan Expire Time : ", token.Text);
                Assert.True(access.session_expire_time > DateTimeOffset.Now.AddMinutes(50));

                string first = access.authResult.AccessToken;
                // The expiry is moved to 5 minutes ahead and the private RefreshTokan is called
                // through reflection; the renewal can finish later, hence the wait.
                access.session_expire_time = DateTimeOffset.Now.AddMinutes(5);
                form.GetType().GetMethod("RefreshTokan", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                Ui.WaitFor(() => access.authResult.AccessToken != first);

                Assert.True(access.session_expire_time > DateTimeOffset.Now.AddMinutes(50));
                // Renewing keeps the current mailbox.
                Assert.Equal(Mailbox, access.currentmailbox);
            }

            using (Form form = Ui.Start("office365", Mailbox, Ui.NewDir("Empty")))
            {
                AccessParameters access = ((MigrateToOffice365)form)._access_paramiter;
                access.enterprise_client_id = ""; // an App.config without a ClientId: the sign-in fails
                // This is a WinForms timer, so it ticks on this thread while Import pumps
                // messages. It closes the error window, which would otherwise block the test.
                Timer closeError = new Timer { Interval = 50 };
                closeError.Tick += (sender, e) =>
                {
                    // Any other visible window is taken to be the error.
                    Form error = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                    if (error != null)
                    {
                        closeError.Stop();
                        error.Invoke(new MethodInvoker(error.Close));
                    }
                };
                closeError.Start();
                Ui.Import(form);

                // A failed sign-in leaves no result.
                Assert.Null(access.authResult);
            }
        }
    }
}
