using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyviNex.Tests
{
    public class MappingTests
    {
        [Fact]
        public void EWS_Mapping_sends_a_source_to_the_chosen_mailbox()
        {
            string store = Ui.NewStore();
            string folder = Ui.NewDir("Mapped");
            Ui.WriteEml(folder, "First");

            using (Form form = Ui.Start("office365", "a@example.com,b@example.com", folder))
            {
                // The handler is set before the click because the dialog is modal: its timer ticks
                // inside the dialog's own message loop.
                Ui.OnDialog<EWS_Mapping>(dialog =>
                {
                    Ui.Control<ComboBox>(dialog).SelectedItem = "b@example.com";
                    Ui.Control<Button>(dialog, b => b.Text == "OK").PerformClick();
                });
                Ui.Click(form, "button1");

                // Column 1 of a row is the User Mailbox.
                Assert.Equal("b@example.com", Ui.Rows(form)[0][1]);
                Ui.Import(form);
            }
            Assert.Equal(new[] { "First" }, Ui.StoreSubjects(Path.Combine(store, "b@example.com", Path.GetFileName(folder))));
            Assert.False(Directory.Exists(Path.Combine(store, "a@example.com", Path.GetFileName(folder))));
        }

        [Fact]
        public void FolderMappingReplace_renames_the_destination_and_keeps_the_names_for_next_time()
        {
            string appData = Ui.NewDir("appdata");
            // This is set before the start, which keeps a value already present, so
            // FolderMapping.ini is written into this test folder.
            Environment.SetEnvironmentVariable("LOCALAPPDATA", appData);
            string folder = Ui.NewDir("Source");
            Ui.WriteEml(folder, "First");
            string name = Path.GetFileName(folder);
            string renamed = "Renamed" + name;

            using (Form form = Ui.Start(Ui.Gmail.Concat(new[] { folder }).ToArray()))
            {
                // The dialog opens when checkBoxMappingFolder is checked, so the handler is set
                // first.
                Ui.OnDialog<FolderMappingReplace>(dialog =>
                {
                    DataGridView grid = Ui.Control<DataGridView>(dialog);
                    Assert.Equal(name, grid.Rows[0].Cells[0].Value);
                    grid.Rows[0].Cells[1].Value = renamed;
                    Ui.Control<Button>(dialog, b => b.Text == "OK").PerformClick();
                });
                Ui.Get<CheckBox>(form, "checkBoxMappingFolder").Checked = true;
                Ui.Import(form);
            }
            Assert.Equal(new[] { "First" }, Ui.ImapSubjects(renamed));
            // The mapping is saved as a "source=destination" line.
            Assert.Contains(name + "=" + renamed, File.ReadAllLines(Path.Combine(appData, "FolderMapping.ini")));

            // The second start reads the ini back, so the dialog opens already showing the new
            // name.
            using (Form form = Ui.Start(Ui.Gmail.Concat(new[] { folder }).ToArray()))
            {
                object shown = null;
                Ui.OnDialog<FolderMappingReplace>(dialog =>
                {
                    shown = Ui.Control<DataGridView>(dialog).Rows[0].Cells[1].Value;
                    // The dialog is closed without OK, so nothing is changed.
                    dialog.Close();
                });
                Ui.Get<CheckBox>(form, "checkBoxMappingFolder").Checked = true;
                // This is checked only after the Checked setter returns, since the modal dialog
                // blocks until then.
                Assert.Equal(renamed, shown);
            }
        }
    }
}
