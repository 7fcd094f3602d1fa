using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyviNex.Tests
{
    public class GmailTests
    {
        /// <summary>
        /// The Gmail arguments come first, then the sources.
        /// </summary>
        private static Form Start(params string[] sources)
        {
            return Ui.Start(Ui.Gmail.Concat(sources).ToArray());
        }

        [Fact]
        public void Import_copies_a_folder_of_eml_files_with_its_subfolder()
        {
            string folder = Ui.NewDir("Eml");
            Ui.WriteEml(folder, "First", "Second");
            Directory.CreateDirectory(Path.Combine(folder, "Sub"));
            Ui.WriteEml(Path.Combine(folder, "Sub"), "Third");
            string name = Path.GetFileName(folder);

            using (Form form = Start(folder))
            {
                Ui.Import(form);

                // Column 2 of a row is its Status.
                Assert.Equal("Completed", Ui.Rows(form)[0][2]);
                // Two rows are expected here, one for the folder and one for Sub.
                Assert.Equal(2, Ui.Get<ListView>(form, "fastObjectListView1").Items.Count);
            }
            // The destination folder takes the source folder's name, and a subfolder sits below it
            // under "/".
            Assert.Equal(new[] { "First", "Second" }, Ui.ImapSubjects(name));
            Assert.Equal(new[] { "Third" }, Ui.ImapSubjects(name + "/Sub"));
        }

        [Fact]
        public void Import_copies_each_mbox_file_into_a_folder_of_its_name()
        {
            string folder = Ui.NewDir("Mbox");
            // Each mbox becomes a folder of its file name below the source folder.
            Ui.WriteMbox(Path.Combine(folder, "One.mbox"), Ui.Message("A", Ui.Date), Ui.Message("B", Ui.Date));
            Ui.WriteMbox(Path.Combine(folder, "Two.mbox"), Ui.Message("C", Ui.Date));
            string name = Path.GetFileName(folder);

            using (Form form = Start(folder))
            {
                Ui.Import(form);
            }
            Assert.Equal(new[] { "A", "B" }, Ui.ImapSubjects(name + "/One"));
            Assert.Equal(new[] { "C" }, Ui.ImapSubjects(name + "/Two"));
        }

        [Fact]
        public void Import_copies_a_Takeout_export_into_a_folder_a_label()
        {
            // The label is a unique temp folder name, so each run starts from a fresh IMAP folder
            // on the server.
            string label = Path.GetFileName(Ui.NewDir("Label"));
            string mbox = Ui.WriteMbox(Path.Combine(Ui.NewDir("takeout"), "All mail.mbox"),
                Ui.Message("A", Ui.Date, label + ",Inbox"), Ui.Message("B", Ui.Date, label + "/Trips"), Ui.Message("C", Ui.Date, label));

            using (Form form = Start(mbox))
            {
                Ui.Click(form, "buttonMigration");
                Ui.Import(form);
            }
            // A lands only in its first label, "label", and never in Inbox.
            Assert.Equal(new[] { "A", "C" }, Ui.ImapSubjects(label));
            Assert.Equal(new[] { "B" }, Ui.ImapSubjects(label + "/Trips"));
        }

        [Fact]
        public void Cancel_stops_the_copy_and_Exit_closes()
        {
            string folder = Ui.NewDir("Cancel");
            // These are 25 messages, M10 to M34. That is below the demo limit of 30, so only
            // Cancel can leave some uncopied.
            Ui.WriteEml(folder, Enumerable.Range(10, 25).Select(i => "M" + i).ToArray());

            Form form = Start(folder);
            Ui.Click(form, "buttonMigration");
            // The button reads Cancel while the copy runs and Exit once it has stopped.
            Ui.WaitFor(() => Ui.Get<Button>(form, "buttonCancel").Text == "Cancel");
            Ui.Click(form, "buttonCancel");
            Ui.WaitFor(() => Ui.Get<Button>(form, "buttonCancel").Text == "Exit");

            Assert.Equal("Cancel", Ui.Rows(form)[0][2]);
            Assert.True(Ui.ImapSubjects(Path.GetFileName(folder)).Count < 25);
            // The same button, now reading Exit, closes the window.
            Ui.Click(form, "buttonCancel");
            Assert.True(form.IsDisposed || !form.Visible);
        }

        [Fact]
        public void Demo_copies_at_most_30_messages_a_folder()
        {
            string folder = Ui.NewDir("Demo");
            // These are 35 messages, M10 to M44, so 5 more than the demo limit in both the folder
            // and the mbox.
            string[] subjects = Enumerable.Range(10, 35).Select(i => "M" + i).ToArray();
            Ui.WriteEml(folder, subjects);
            Ui.WriteMbox(Path.Combine(folder, "Box.mbox"), subjects.Select(s => Ui.Message(s, Ui.Date)).ToArray());
            string name = Path.GetFileName(folder);

            using (Form form = Start(folder))
            {
                Ui.Import(form);
            }
            Assert.Equal(30, Ui.ImapSubjects(name).Count);
            Assert.Equal(30, Ui.ImapSubjects(name + "/Box").Count);
        }
    }
}
