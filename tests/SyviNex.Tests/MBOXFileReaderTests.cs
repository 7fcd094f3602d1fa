using Aspose.Email;
using System.IO;
using System.Linq;
using Xunit;

namespace SyviNex.Tests
{
    public class MBOXFileReaderTests
    {
        [Fact]
        public void MboxReader_writes_one_eml_a_message()
        {
            string dir = Ui.NewDir("mbox");
            string mbox = Ui.WriteMbox(Path.Combine(dir, "a.mbox"), Ui.Message("One", Ui.Date), Ui.Message("Two", Ui.Date), Ui.Message("Three", Ui.Date));
            File.WriteAllText(mbox, File.ReadAllText(mbox).TrimEnd('\n'));

            MBOXFileReader reader = new MBOXFileReader { tempPath = dir };
            var items = reader.MboxReader(mbox);

            Assert.Equal(new[] { "One", "Two", "Three" }, items.Select(i => MailMessage.Load(i.email_file_path).Subject));
            Assert.All(items, i => Assert.StartsWith(dir, i.email_file_path));
            Assert.All(items, i => Assert.False(i.google_takeout));
            Assert.EndsWith("Body of Three", File.ReadAllText(items[2].email_file_path).TrimEnd());
        }

        [Fact]
        public void MboxReader_gives_Takeout_messages_their_first_label_as_folder()
        {
            string dir = Ui.NewDir("takeout");
            string mbox = Ui.WriteMbox(Path.Combine(dir, "All mail.mbox"),
                Ui.Message("A", Ui.Date, "Work,Inbox"), Ui.Message("B", Ui.Date, "Projects/2026"), Ui.Message("C", Ui.Date, "Work"));

            MBOXFileReader reader = new MBOXFileReader { tempPath = dir };
            var items = reader.MboxReader(mbox);

            // The first label names the folder, with "/" turned into "\", so "Projects/2026" gives
            // "Projects\2026".
            Assert.Equal(new[] { "Work", "Projects\\2026", "Work" }, items.Select(i => i.folder_name));
            Assert.Equal(new[] { "Work", "Inbox" }, items[0].labels);
            Assert.All(items, i => Assert.True(i.google_takeout));
            // Each folder is listed once, in first-seen order: Work is not repeated.
            Assert.Equal(new[] { "Work", "Projects\\2026" }, reader.GoogleTakeOutFolderList);
        }

        [Fact]
        public void MboxReader_splits_vmbx_on_From_header_and_reads_nothing_from_other_files()
        {
            string dir = Ui.NewDir("other");
            string vmbx = Path.Combine(dir, "a.vmbx");
            // This file has no "From " separator lines, so it must be split on each message's
            // From: header instead.
            File.WriteAllText(vmbx, Ui.Message("One", Ui.Date) + Ui.Message("Two", Ui.Date) + "\n");
            string text = Path.Combine(dir, "notes.mbox");
            // The file does not begin with a From line, so it must not count as an mbox, even
            // though a later line starts with "From ".
            File.WriteAllText(text, "Subject: not an mbox\n\nFrom here on\n");

            MBOXFileReader reader = new MBOXFileReader { tempPath = dir };

            Assert.Equal(new[] { "One", "Two" }, reader.MboxReader(vmbx).Select(i => MailMessage.Load(i.email_file_path).Subject));
            Assert.False(reader.checkMbox(text));
            Assert.Empty(reader.MboxReader(text));
        }
    }
}
