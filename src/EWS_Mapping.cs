/*
 * Lets the user pick the destination mailbox for one source. The caller sets CurrentPSTFile,
 * MailBoxList and OutlookMappingText before showing it, and Load fills the label and list and
 * preselects the current mapping. Only OK with a selection writes the choice back to
 * OutlookMappingText and sets changeAction, so the caller reads changeAction after the dialog
 * closes.
 */
using Microsoft.Exchange.WebServices.Data;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyviNex
{
    /// <summary>
    /// Chooses the Microsoft 365 mailbox that a source is copied into.
    /// </summary>
    public class EWS_Mapping : Form
    {
        public string CurrentPSTFile { get; set; }
        public string OutlookMappingText { get; set; }
        public List<string> MailBoxList { get; set; }
        public ExchangeService exservices { get; set; }
        public bool changeAction { get; set; }

        public EWS_Mapping()
        {
            InitializeComponent();
        }

        private void EWS_Mapping_Load(object sender, EventArgs e)
        {
            labelSource.Text = CurrentPSTFile;
            if (MailBoxList != null)
            {
                comboBoxMailbox.Items.AddRange(MailBoxList.ToArray());
            }
            // A mapping that is not in the list leaves nothing selected, because this list accepts
            // no typed value.
            comboBoxMailbox.SelectedItem = OutlookMappingText;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (comboBoxMailbox.SelectedItem != null)
            {
                OutlookMappingText = comboBoxMailbox.SelectedItem.ToString();
                changeAction = true;
            }
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelSource = new System.Windows.Forms.Label();
            this.comboBoxMailbox = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSource
            // 
            this.labelSource.AutoEllipsis = true;
            this.labelSource.Location = new System.Drawing.Point(12, 12);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(360, 20);
            this.labelSource.TabIndex = 0;
            // 
            // comboBoxMailbox
            // 
            this.comboBoxMailbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMailbox.Location = new System.Drawing.Point(12, 40);
            this.comboBoxMailbox.Name = "comboBoxMailbox";
            this.comboBoxMailbox.Size = new System.Drawing.Size(360, 21);
            this.comboBoxMailbox.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(216, 76);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 28);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(297, 76);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 28);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // EWS_Mapping
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(384, 116);
            this.Controls.Add(this.labelSource);
            this.Controls.Add(this.comboBoxMailbox);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EWS_Mapping";
            this.Text = "Mapping Mailboxes";
            this.Load += new System.EventHandler(this.EWS_Mapping_Load);
            this.ResumeLayout(false);
        }

        private Label labelSource;
        private ComboBox comboBoxMailbox;
        private Button buttonOK;
        private Button buttonCancel;
    }
}
