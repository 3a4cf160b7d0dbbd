#region using

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Drawing;

#endregion

namespace MIMENIX.ApplicationData
{
	/// <summary>
	/// Dialog to configure the settings access mode and path for the next session.
	/// </summary>
	internal class frmConfigPath : System.Windows.Forms.Form
	{
		#region Attributes

        /// <summary>
        /// Event to indicate the program that global information needs to be copied to local.
        /// </summary>
        public event EventHandler CopyGlobalToLocal;

        
        /// <summary>
        /// Settings access object under configuration.
        /// </summary>
        private MIMENIXSettingsAccessConfig m_cSettingsAccess;

        /// <summary>
        /// Original read only settings access object.
        /// </summary>
        private MIMENIXSettingsAccessConfig m_cSettingsAccessOrig;

        /// <summary>
        /// Dialog to select directory.
        /// </summary>
        private readonly FolderBrowserDialog m_folderBrowserDialog;

        #endregion

        #region Constructor

		/// <summary>
		/// Constructor to create the window.
		/// </summary>
		public frmConfigPath()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
            InitializeGUI();

            // A single browser instance is kept for the dialog's lifetime, so its selection and
            // description are reset on every browse.
            m_folderBrowserDialog = new FolderBrowserDialog();
		}

        #endregion

        #region GUI

        /// <summary>
        /// Method to initialize the GUI
        /// </summary>
        private void InitializeGUI()
        {
            lblModeNext.Text = Properties.Resources.lblModeNext;
            lblPath.Text     = Properties.Resources.lblPath;
            btCopyGlobal.Text= Properties.Resources.btCopyGlobalToLocal;
            btOK.Text        = Properties.Resources.btOk;
            btCancel.Text    = Properties.Resources.btCancel;


            Text = Properties.Resources.DlgSettingsPathConfig;
        }

		/// <summary>
		/// Initialization routine.  Called from a window that creates this dialog.  Initializes
		/// the window with a copy of the current settings access configuration.
		/// </summary>
		/// <param name="pi_sAppPath">Application path</param>
		/// <param name="pi_objSettingsAccess">Current settings access object, receives the changes on Ok</param>
        public void Initialize(string pi_sAppPath, ref MIMENIXSettingsAccessConfig pi_objSettingsAccess)
        {
            m_cSettingsAccess = new MIMENIXSettingsAccessConfig(pi_sAppPath);
            // Only this caller's object receives the edits, and only when Ok passes its checks.
            // Cancel leaves it unchanged.
            m_cSettingsAccessOrig = pi_objSettingsAccess;

            // Copy for display and changes until cancel or Ok.
            m_cSettingsAccess = new MIMENIXSettingsAccessConfig(pi_objSettingsAccess);
            
            // The combo items must stay in the same order as the access mode values, because the
            // index and the mode are cast to each other. Setting the index here raises
            // SelectedIndexChanged, but that handler does nothing when the index already equals
            // the mode.
            cboNextSession.SelectedIndex = (int)m_cSettingsAccess.NextSettingsAccessMode;
            FillPathTextBox();
            EnableControls();
        }

        #endregion    

        #region Properties

        /// <summary>
        /// Property to return the settings access management object.
        /// </summary>
        public MIMENIXSettingsAccessConfig SettingsAccessObject
        {
            // This returns the working copy. The combo box and browse button edit it directly, so
            // it holds unconfirmed changes even after Cancel.
            get { return m_cSettingsAccess; }
        }

        #endregion    

        #region Event Methods

        /// <summary>
        /// Method to signal that global settings need to be copied to local.
        /// </summary>
        /// <param name="p_oSender">Object triggering event</param>
        /// <param name="e">Event arguments</param>
        private void btCopyGlobal_Click(object p_oSender, EventArgs e)
        {
            // Copy of the settings access carrying the displayed global path.
            MIMENIXSettingsAccessConfig localSettingsAccess = new MIMENIXSettingsAccessConfig(m_cSettingsAccess);
            
            // Check global is set?
            if (txtPath.Text == Properties.Resources.GlobalPathNotSet)
            {
                // When no global path is set, the text box shows a placeholder. An empty path is
                // sent instead, so the placeholder never reaches the handler as a path.
                localSettingsAccess.SetNextSettingsRootPathByAccessMode(eMIMENIXSettingsAccessMode.GlobalReadWrite, string.Empty);
            }
            else
            {
                // This sets the path on a copy, so the dialog's own settings stay untouched. The
                // copy is always switched to GLOBAL_READ_WRITE, even when read only is selected.
                localSettingsAccess.SetNextSettingsRootPathByAccessMode(eMIMENIXSettingsAccessMode.GlobalReadWrite, txtPath.Text);
            }

            // Signal that global need to be copied to local (application/commissioning program).
            OnCopyGlobalToLocal(new MIMENIXCopySettingsEventArg(localSettingsAccess));
        }

        /// <summary>
        /// On CopyGlobal to local, call event.
        /// </summary>
        /// <param name="e">Event arg</param>
        protected virtual void OnCopyGlobalToLocal(EventArgs e)
        {
            // With no subscribers the event is null, and the copy request is silently dropped.
            if (CopyGlobalToLocal != null)
            {
                CopyGlobalToLocal(this, e);
            }
        }

        /// <summary>
        /// The combobox indicating access mode for next session has changed.
        /// </summary>
        /// <param name="p_oSender">Object triggering event</param>
        /// <param name="e">Event arguments</param>
        private void cboNextSession_SelectedIndexChanged(object p_oSender, EventArgs e)
        {
            // Did we realy changed mode?
            if ((int)m_cSettingsAccess.NextSettingsAccessMode != cboNextSession.SelectedIndex)
            {
                // Set new next mode and adjust information displayed.
                m_cSettingsAccess.NextSettingsAccessMode = (eMIMENIXSettingsAccessMode)cboNextSession.SelectedIndex;

                // Adjust other controls to new display
                EnableControls();

                // Rerfresh with new information
                FillPathTextBox();
            }
        }

        /// <summary>
        /// Button to select an alternate path.
        /// </summary>
        /// <param name="p_oSender">Object triggering event</param>
        /// <param name="e">Event arguments</param>
        private void btSettingsPath_Click(object p_oSender, EventArgs e)
        {
            try
            {
                // The new-folder button is hidden, so the user can only pick an existing folder.
                m_folderBrowserDialog.ShowNewFolderButton = false;

                // Initalize with the full settings path (add on might not exists).
                if (Directory.Exists(m_cSettingsAccess.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Root, m_cSettingsAccess.NextSettingsAccessMode)) == false)
                {
                    // The dialog starts on the desktop when the current settings path does not
                    // exist yet.
                    m_folderBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }
                else
                {
                    m_folderBrowserDialog.SelectedPath = m_cSettingsAccess.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Root, m_cSettingsAccess.NextSettingsAccessMode);
                }

                m_folderBrowserDialog.Description = Properties.Resources.FolderBrowserDecription;
                DialogResult eResult = m_folderBrowserDialog.ShowDialog(this);
                if (eResult == DialogResult.OK)
                {        
                    // Set the root path, add-on path is automatic when retrieving information.
                    eMIMENIXSettingsAccessError eErrorCode = m_cSettingsAccess.SetNextSettingsRootPathByAccessMode(m_cSettingsAccess.NextSettingsAccessMode, m_folderBrowserDialog.SelectedPath);
                    // If the path is rejected, the working copy's error code decides the outcome
                    // and the text box keeps its old value.
                    if (eErrorCode != eMIMENIXSettingsAccessError.saError_none)
                    {
                        MessageBox.Show(this, Properties.Resources.SelectGlobalPathError, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }

                    FillPathTextBox();
                }
            }
            catch
            {
                // Any exception from the folder dialog or from setting the path ends up here, with
                // the same error text as a rejected path.
                MessageBox.Show(this, Properties.Resources.SelectGlobalPathError, Properties.Resources.DlgSettingsPathConfig, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Method to enable/disable controls based on what they represent.
        /// </summary>
        private void EnableControls()
        {
            // Copying and browsing only apply to the two global modes. Local mode disables both.
            switch (m_cSettingsAccess.NextSettingsAccessMode)
            {
                case eMIMENIXSettingsAccessMode.GlobalReadOnly:
                case eMIMENIXSettingsAccessMode.GlobalReadWrite:
                    btCopyGlobal.Enabled = true;
                    btSettingsPath.Enabled = true;
                    break;

                default:
                    btCopyGlobal.Enabled = false;
                    btSettingsPath.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Method to fill path textbox with (global) path based on current settings access mode and path mode.
        /// </summary>
        /// <returns>Indicates if successfull updated.</returns>
        private bool FillPathTextBox()
        {
            if (m_cSettingsAccess == null)
            {
                return false;
            }

            // btCopyGlobal_Click compares the text box against this same placeholder resource, so
            // both places must use the same string.
            if (m_cSettingsAccess.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, m_cSettingsAccess.NextSettingsAccessMode) == string.Empty)
            {
                txtPath.Text = Properties.Resources.GlobalPathNotSet;
            }
            else
            {
                txtPath.Text = m_cSettingsAccess.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, m_cSettingsAccess.NextSettingsAccessMode);
            }

            // Locale has no addon path.
            if (m_cSettingsAccess.NextSettingsAccessMode != eMIMENIXSettingsAccessMode.Local)
            {
                // URL detection is off so a path is not reformatted as a link. The blue range
                // starts at the length of the full settings path and spans the add-on length.
                txtPath.DetectUrls = false;
                txtPath.SelectionStart = m_cSettingsAccess.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Root, m_cSettingsAccess.NextSettingsAccessMode).Length;
                txtPath.SelectionLength = m_cSettingsAccess.BundleSettingsPathAddOn().Length;
                txtPath.SelectionColor = Color.Blue;
                txtPath.Refresh();
            }

            return true;
        }



        /// <summary>
        /// Command button to exit configuration and save any changes made.
        /// </summary>
        /// <param name="p_oSender">Object triggering event</param>
        /// <param name="e">Event arguments</param>
        private void btOK_Click(object p_oSender, EventArgs e)
        {
            string sSettingsPath = m_cSettingsAccess.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Root, m_cSettingsAccess.NextSettingsAccessMode);

            // Load in the network exchange settings to check the proper structure
            XmlDocument objXmlNetworkAccess = new XmlDocument();
            // With a null resolver, no external DTDs or entities are fetched while loading.
            objXmlNetworkAccess.XmlResolver = null;
            // The definition file is only loaded for read-only mode, which needs it for the structure check.
            // XmlDocument.Load throws if the file is missing or malformed, and nothing in this
            // handler catches that.
            if (m_cSettingsAccess.NextSettingsAccessMode == eMIMENIXSettingsAccessMode.GlobalReadOnly)
            {
                objXmlNetworkAccess.Load(m_cSettingsAccess.NetworkAccessDefintionFile);
            }

            // Only local mode may have an empty settings path.
            if ((m_cSettingsAccess.NextSettingsAccessMode != eMIMENIXSettingsAccessMode.Local) &&
                (sSettingsPath.ToUpper() == string.Empty))
            {
                MessageBox.Show(Properties.Resources.SelectValidSettingsPath, Properties.Resources.DlgSettingsPathConfig, 
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);

                return;
            }

            // Only read-only mode checks that the folder exists and has the expected structure.
            // Read-write mode is accepted without these checks.
            if (m_cSettingsAccess.NextSettingsAccessMode == eMIMENIXSettingsAccessMode.GlobalReadOnly)
            {
                // The existence check and structure check use the full settings path including the
                // add-on, where the settings folders lie.
                sSettingsPath = m_cSettingsAccess.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, eMIMENIXSettingsAccessMode.GlobalReadOnly);

                // Initalize with the full settings path (add on might not exists).
                DirectoryInfo objGlobalDirInfo = new DirectoryInfo(sSettingsPath);

                // Check if it exists, else message and do not accept this path!
                if (objGlobalDirInfo.Exists == false)
                {
                    MessageBox.Show(Properties.Resources.DirectoryNotExist + " " + sSettingsPath,
                                      Properties.Resources.DlgSettingsPathConfig,
                                      MessageBoxButtons.OK, MessageBoxIcon.Stop);

                    return;
                }

                // Okee check the directory structure as define in network exchange settings file.
                MIMENIXNetworkExchange.CheckDirectoryStructureByDOM(sSettingsPath, objXmlNetworkAccess);

                // Write problem, if any.
                if (MIMENIXNetworkExchange.AnyMissingDirectories(objXmlNetworkAccess))
                {
                    // The message adds "\Settings", the first folder of the checked structure.
                    MessageBox.Show(Properties.Resources.DirectoryStructureNotValid + " " + sSettingsPath + "\\Settings",
                                      Properties.Resources.DlgSettingsPathConfig,
                                      MessageBoxButtons.OK, MessageBoxIcon.Stop);

                    return;
                }
            }

            // Copy changes to original settings.
            m_cSettingsAccessOrig.Copy(m_cSettingsAccess);
            
            // The caller's object was already updated above. This button sets no DialogResult.
            Close();
        }

        #endregion


        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (null != components) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtPath = new System.Windows.Forms.RichTextBox();
            this.btSettingsPath = new System.Windows.Forms.Button();
            this.lblPath = new System.Windows.Forms.Label();
            this.cboNextSession = new System.Windows.Forms.ComboBox();
            this.lblModeNext = new System.Windows.Forms.Label();
            this.btCopyGlobal = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtPath);
            this.groupBox1.Controls.Add(this.btSettingsPath);
            this.groupBox1.Controls.Add(this.lblPath);
            this.groupBox1.Controls.Add(this.cboNextSession);
            this.groupBox1.Controls.Add(this.lblModeNext);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(360, 131);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Settings Access Mode Next Session";
            // 
            // txtPath
            // 
            this.txtPath.BackColor = System.Drawing.SystemColors.Control;
            this.txtPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPath.Location = new System.Drawing.Point(6, 89);
            this.txtPath.MaximumSize = new System.Drawing.Size(340, 30);
            this.txtPath.MinimumSize = new System.Drawing.Size(340, 30);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(340, 30);
            this.txtPath.TabIndex = 6;
            this.txtPath.Text = "RichText";
            // 
            // btSettingsPath
            // 
            this.btSettingsPath.Location = new System.Drawing.Point(108, 51);
            this.btSettingsPath.Name = "btSettingsPath";
            this.btSettingsPath.Size = new System.Drawing.Size(38, 21);
            this.btSettingsPath.TabIndex = 5;
            this.btSettingsPath.Text = "...";
            this.btSettingsPath.UseVisualStyleBackColor = true;
            this.btSettingsPath.Click += new System.EventHandler(this.btSettingsPath_Click);
            // 
            // lblPath
            // 
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new System.Drawing.Point(6, 55);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(73, 13);
            this.lblPath.TabIndex = 4;
            this.lblPath.Text = "Settings Path:";
            // 
            // cboNextSession
            // 
            this.cboNextSession.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNextSession.FormattingEnabled = true;
            this.cboNextSession.Items.AddRange(new object[] {
            "Local",
            "Global Read Only",
            "Global"});
            this.cboNextSession.Location = new System.Drawing.Point(108, 22);
            this.cboNextSession.Name = "cboNextSession";
            this.cboNextSession.Size = new System.Drawing.Size(137, 21);
            this.cboNextSession.TabIndex = 3;
            this.cboNextSession.SelectedIndexChanged += new System.EventHandler(this.cboNextSession_SelectedIndexChanged);
            // 
            // lblModeNext
            // 
            this.lblModeNext.AutoSize = true;
            this.lblModeNext.Location = new System.Drawing.Point(6, 25);
            this.lblModeNext.Name = "lblModeNext";
            this.lblModeNext.Size = new System.Drawing.Size(75, 13);
            this.lblModeNext.TabIndex = 2;
            this.lblModeNext.Text = "Access Mode:";
            // 
            // btCopyGlobal
            // 
            this.btCopyGlobal.Location = new System.Drawing.Point(21, 149);
            this.btCopyGlobal.Name = "btCopyGlobal";
            this.btCopyGlobal.Size = new System.Drawing.Size(340, 23);
            this.btCopyGlobal.TabIndex = 8;
            this.btCopyGlobal.Text = "Copy Global Settings to Local Directory";
            this.btCopyGlobal.UseVisualStyleBackColor = true;
            this.btCopyGlobal.Click += new System.EventHandler(this.btCopyGlobal_Click);
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(205, 189);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(80, 30);
            this.btOK.TabIndex = 9;
            this.btOK.Text = "&Ok";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(291, 189);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 30);
            this.btCancel.TabIndex = 10;
            this.btCancel.Text = "&Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // frmConfigPath
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(383, 227);
            this.ControlBox = false;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCopyGlobal);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(389, 252);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(389, 252);
            this.Name = "frmConfigPath";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Network Configuration";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private Button btCopyGlobal;
        private ComboBox cboNextSession;
        private Label lblModeNext;
        private Button btOK;
        private Button btCancel;
        private Button btSettingsPath;
        private Label lblPath;
        private RichTextBox txtPath;
    }
}
