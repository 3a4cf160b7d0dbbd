using System.Windows.Forms;

namespace MIMENIX.ApplicationData
{
    /// <summary>
    /// Modeless box that shows the current step of a settings transfer.
    /// </summary>
    internal class frmWaitBox : Form
    {
        private Label lblState;

        public frmWaitBox()
        {
            InitializeComponent();
            Text = Properties.Resources.DialogTitle;
        }

        /// <summary>
        /// Shows the step and repaints at once, because the caller keeps the UI thread busy.
        /// </summary>
        public void SetStateLabel(string p_strState)
        {
            lblState.Text = p_strState;
            lblState.Refresh();
        }

        private void InitializeComponent()
        {
            this.lblState = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblState
            // 
            this.lblState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblState.Name = "lblState";
            this.lblState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmWaitBox
            // 
            this.ClientSize = new System.Drawing.Size(360, 80);
            this.ControlBox = false;
            this.Controls.Add(this.lblState);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmWaitBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
