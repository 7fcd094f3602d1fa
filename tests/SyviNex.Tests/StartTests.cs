using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SyviNex.Tests
{
    public class StartTests
    {
        [Fact]
        public void Gmail_window_lists_each_source_pending_for_the_account()
        {
            string folder = Ui.NewDir("Mail");
            string mbox = Ui.WriteMbox(Path.Combine(Ui.NewDir("mbox"), "Saved.mbox"), Ui.Message("One", Ui.Date));

            // One folder source and one mbox source are given after the five Gmail arguments.
            using (Form form = Ui.Start(Ui.Gmail[0], Ui.Gmail[1], Ui.Gmail[2], Ui.Gmail[3], Ui.Gmail[4], folder, mbox))
            {
                Assert.IsType<MigrateToGmail>(form);
                Assert.Equal(new[] { folder, Ui.ImapUser, "Pending" }, Ui.Rows(form)[0]);
                // The mbox row shows the folder that holds the file.
                Assert.Equal(new[] { Path.GetDirectoryName(mbox), Ui.ImapUser, "Pending" }, Ui.Rows(form)[1]);
            }
        }

        [Fact]
        public void Office365_window_maps_a_source_to_the_mailbox_of_its_name_else_the_first()
        {
            string bob = Path.Combine(Ui.NewDir("x"), "bob");
            Directory.CreateDirectory(bob);
            string other = Ui.NewDir("other");

            using (Form form = Ui.Start("office365", "alice@example.com,bob@example.com", bob, other))
            {
                Assert.IsType<MigrateToOffice365>(form);
                Assert.Equal(new[] { bob, "bob@example.com", "Pending" }, Ui.Rows(form)[0]);
                Assert.Equal(new[] { other, "alice@example.com", "Pending" }, Ui.Rows(form)[1]);
            }
        }

        [Fact]
        public void Wrong_arguments_print_the_usage_and_exit_1()
        {
            Assert.Equal(1, Program.Main(new string[0]));
            // The port is not a number.
            Assert.Equal(1, Program.Main(new[] { "gmail", "127.0.0.1", "not-a-port", "u", "p", Ui.NewDir("a") }));
            // The source does not exist.
            Assert.Equal(1, Program.Main(new[] { "office365", "a@example.com", "/no/such/source" }));
            string takeout = Ui.WriteMbox(Path.Combine(Ui.NewDir("takeout"), "All.mbox"), Ui.Message("One", Ui.Date, "Receipts"));
            // The port is valid here, so only the rule that a Takeout export must be the sole
            // source makes this call fail.
            Assert.Equal(1, Program.Main(new[] { "gmail", "127.0.0.1", "10143", "u", "p", Ui.NewDir("Mail"), takeout }));
        }
    }
}
