/*
 * Lets the user edit a destination name for each source folder and remembers the pairs in a file.
 * The caller fills _mappingFolders and MappingPath, and Load overlays saved names onto matching
 * items and adds one grid row per item in list order. OK copies the edited column back into the
 * same items by row index and rewrites the file with only this list's pairs, so the caller sees
 * the edits in its own objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SyviNex
{
    /// <summary>
    /// Lists each source folder with its destination name to edit, and keeps the pairs in MappingPath,
    /// one "source=destination" a line, for the next time.
    /// </summary>
    public class FolderMappingReplace : Form
    {
        public List<MappingFolderReplace> _mappingFolders = new List<MappingFolderReplace>();
        public string MappingPath = "";

        public FolderMappingReplace()
        {
            InitializeComponent();
        }

        private void FolderMappingReplace_Load(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(MappingPath))
                {
                    foreach (string line in File.ReadAllLines(MappingPath))
                    {
                        // Splits at the first '=' only: "Inbox=Old=Mail" gives source "Inbox" and
                        // destination "Old=Mail"; a line with no '=' is skipped below.
                        string[] pair = line.Split(new char[] { '=' }, 2);
                        foreach (MappingFolderReplace item in _mappingFolders)
                        {
                            // The match is exact and case-sensitive, and a later line for the same
                            // source wins.
                            if (pair.Length == 2 && item.source_folder == pair[0])
                            {
                                item.destination_folder = pair[1];
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            foreach (MappingFolderReplace item in _mappingFolders)
            {
                dataGridView1.Rows.Add(item.source_folder, item.destination_folder);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited; without this, the last typed value is
            // lost.
            dataGridView1.EndEdit();
            List<string> lines = new List<string>();
            for (int i = 0; i < _mappingFolders.Count; i++)
            {
                // A null cell becomes "" and is saved as "source=".
                _mappingFolders[i].destination_folder = Convert.ToString(dataGridView1.Rows[i].Cells[1].Value);
                lines.Add(_mappingFolders[i].source_folder + "=" + _mappingFolders[i].destination_folder);
            }

            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(MappingPath));
                File.WriteAllLines(MappingPath, lines);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            this.Close();
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.SourceFolder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestinationFolder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SourceFolder,
            this.DestinationFolder});
            this.dataGridView1.Location = new System.Drawing.Point(12, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(460, 260);
            this.dataGridView1.TabIndex = 0;
            // 
            // SourceFolder
            // 
            this.SourceFolder.HeaderText = "Source Folder";
            this.SourceFolder.Name = "SourceFolder";
            this.SourceFolder.ReadOnly = true;
            // 
            // DestinationFolder
            // 
            this.DestinationFolder.HeaderText = "Destination Folder";
            this.DestinationFolder.Name = "DestinationFolder";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(397, 282);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 28);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // FolderMappingReplace
            // 
            this.ClientSize = new System.Drawing.Size(484, 322);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FolderMappingReplace";
            this.Text = "Mapping Folders";
            this.Load += new System.EventHandler(this.FolderMappingReplace_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn SourceFolder;
        private DataGridViewTextBoxColumn DestinationFolder;
        private Button buttonOK;
    }
}
