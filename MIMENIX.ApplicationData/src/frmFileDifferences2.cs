/*
 * Dialog that shows a ucFileDifferences2 filled from a difference document and records an
 * acceptance in UserAction. The source and destination paths are appended to captions that the
 * caller supplies.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace MIMENIX.ApplicationData
{
    /// <summary>
    /// Shows the differences of a source and a destination directory (ucFileDifferences2); the
    /// user can only confirm with Ok.
    /// </summary>
    internal class frmFileDifferences2 : Form
    {
        /// <summary>
        /// Kept so that SetSourceLabel and SetDestinationLabel can append the paths; for example,
        /// the label "Source:" with the path D:\A gives "Source: D:\A".
        /// </summary>
        private readonly string m_strSource;
        private readonly string m_strDestination;
        private Label lblState;
        private ucFileDifferences2 ucDifferences;

        public frmFileDifferences2(string p_strSource, string p_strDestination, XmlDocument p_dom)
        {
            m_strSource = p_strSource;
            m_strDestination = p_strDestination;
            InitializeComponent();
            Text = Properties.Resources.DialogTitle;
            ucDifferences.Initialize(p_dom);
            ucDifferences.ShowDetails(true);
            // Only Accepted is handled. Closing the window through its title bar, where the
            // ControlBox stays on, leaves UserAction at its default, Cancel.
            ucDifferences.Accepted += delegate { UserAction = eUserAction.Accept; Close(); };
        }

        /// <summary>
        /// Cancel unless Ok was clicked.
        /// </summary>
        public eUserAction UserAction { get; private set; }

        public void SetSourceLabel(string p_strLabel)
        {
            ucDifferences.SetSourceLabel(p_strLabel + " " + m_strSource);
        }

        public void SetDestinationLabel(string p_strLabel)
        {
            ucDifferences.SetDestinationLabel(p_strLabel + " " + m_strDestination);
        }

        public void SetStateLabel(string p_strState)
        {
            lblState.Text = p_strState;
        }

        private void InitializeComponent()
        {
            this.lblState = new System.Windows.Forms.Label();
            this.ucDifferences = new MIMENIX.ApplicationData.ucFileDifferences2();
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
            // frmFileDifferences2
            // 
            this.ClientSize = new System.Drawing.Size(544, 334);
            this.Controls.Add(this.ucDifferences);
            this.Controls.Add(this.lblState);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFileDifferences2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
