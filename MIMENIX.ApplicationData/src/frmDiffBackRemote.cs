/*
 * Dialog that shows a ucFileDifferences filled from the given difference document, with captions
 * for the backup and for the remote path. It closes when the control raises Accepted or Cancelled
 * and records the choice in UserAction.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace MIMENIX.ApplicationData
{
    /// <summary>
    /// Shows the differences of the start-up backup and the remote directory (ucFileDifferences)
    /// and asks whether the working copy may still be saved there.
    /// </summary>
    internal class frmDiffBackRemote : Form
    {
        private Label lblState;
        private ucFileDifferences ucDifferences;

        public frmDiffBackRemote(string p_strRemotePath, XmlDocument p_dom)
        {
            // Must run first, because it creates ucDifferences and lblState, which the following
            // lines use.
            InitializeComponent();
            Text = Properties.Resources.DialogTitle;
            ucDifferences.Initialize(p_dom);
            ucDifferences.ShowDetails(true);
            ucDifferences.SetSourceLabel(Properties.Resources.BackupDirLabel);
            ucDifferences.SetDestinationLabel(Properties.Resources.RemoteDirLabel + " " + p_strRemotePath);
            ucDifferences.Accepted += delegate { UserAction = eUserAction.Accept; Close(); };
            ucDifferences.Cancelled += delegate { UserAction = eUserAction.Cancel; Close(); };
        }

        /// <summary>
        /// Cancel unless Accept was clicked.
        /// </summary>
        public eUserAction UserAction { get; private set; }

        public void SetStateLabel(string p_strState)
        {
            lblState.Text = p_strState;
        }

        /// <summary>
        /// ControlBox is turned off, so the control's own Accept and Cancel buttons are the ways to
        /// close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblState = new System.Windows.Forms.Label();
            this.ucDifferences = new MIMENIX.ApplicationData.ucFileDifferences();
            this.SuspendLayout();
            // 
            // lblState
            // 
            this.lblState.Location = new System.Drawing.Point(12, 9);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(520, 40);
            // 
            // ucDifferences
            // 
            this.ucDifferences.Location = new System.Drawing.Point(12, 52);
            this.ucDifferences.Name = "ucDifferences";
            // 
            // frmDiffBackRemote
            // 
            this.ClientSize = new System.Drawing.Size(544, 334);
            this.Controls.Add(this.ucDifferences);
            this.Controls.Add(this.lblState);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ControlBox = false;
            this.Name = "frmDiffBackRemote";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
