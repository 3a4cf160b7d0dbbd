/*
 * Shows an XML comparison of two directory structures as two side-by-side trees, with source-side
 * differences on the left and destination-side differences on the right. Initialize reads the
 * first Folder element under the settings path and creates a root node in each TreeView. It then
 * hands that root to AddNodeSource or AddNodeDestination, which recurse through nested Folder and
 * File elements. A file appears only when its Difference flags match that side's filter: blue
 * marks a missing file and red a changed one. ShowDetails switches between a full layout and a
 * compact button row, and the two buttons raise Accepted or Cancelled for the hosting code.
 */
using System;
using System.Windows.Forms;
using MIMENIX.ApplicationData.Properties;

namespace MIMENIX.ApplicationData
{
    /// <summary>
    /// Shows the differences between a source and a destination directory structure.
    /// </summary>
    internal class ucFileDifferences : UserControl
    {
        /// <summary>
        /// Occurs when the cancel button is clicked.
        /// </summary>
        public event EventHandler Cancelled;
        /// <summary>
        /// Occurs when the accept button is clicked.
        /// </summary>
        public event EventHandler Accepted;

        /// <summary>
        /// Disposed in Dispose when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// And instance of the UI of TreeView 1.
        /// </summary>
        private TreeView treeView1;
        /// <summary>
        /// And instance of the UI of TreeView 2.
        /// </summary>
        private TreeView treeView2;
        /// <summary>
        /// The accept button.
        /// </summary>
        private Button btAccept;
        /// <summary>
        /// The cancel button.
        /// </summary>
        private Button btCancel;
        /// <summary>
        /// Header over the left tree; its text comes from SetSourceLabel, and ShowDetails(false)
        /// hides it.
        /// </summary>
        private Label lblSource;
        /// <summary>
        /// Header over the right tree; its text comes from SetDestinationLabel, and
        /// ShowDetails(false) hides it.
        /// </summary>
        private Label lblDest;
        /// <summary>
        /// Prompt shown beside the buttons; its text comes from resources in the constructor.
        /// </summary>
        private System.Windows.Forms.Label lblQuestionAccept;
        
        /// <summary>
        /// ucFileDifferences constructor
        /// </summary>
        public ucFileDifferences()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Replaces the size and positions set in InitializeComponent (520x270, buttons at
            // y=237) with 520x250 and buttons at y=215, until ShowDetails repositions them again.
            this.Size = new System.Drawing.Size(520, 250);
            this.btCancel.Location = new System.Drawing.Point(437, 215);
            this.btAccept.Location = new System.Drawing.Point(350, 215);
            this.lblQuestionAccept.Location = new System.Drawing.Point(3, 246);
             // Resource strings replace the designer texts "&Accept", "&Discard" and "label1".
             this.btAccept.Text = Resources.btAccept;
            this.btCancel.Text = Resources.btDiscard;
            this.lblQuestionAccept.Text = Resources.lblQuestionAccept;
        }
        /// <summary>
        /// Initialize the control based on the passed document.
        /// </summary>
        /// <param name="p_dom">Input document to read the local and remote file states from.</param>
        public void Initialize(System.Xml.XmlDocument p_dom)
        {
            // read all the directories, add the directory TreeNodes
            System.Xml.XmlNode folderDomNode = p_dom.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure/Folder");
            // Each tree needs its own TreeNode, because a WinForms TreeNode can belong to only one
            // TreeView at a time. A missing Folder or Name element, or a Name without a text
            // child, throws NullReferenceException here.
            TreeNode directoryNodeTreeView1 = new TreeNode(folderDomNode.SelectSingleNode("Name").FirstChild.Value);
            TreeNode directoryNodeTreeView2 = new TreeNode(folderDomNode.SelectSingleNode("Name").FirstChild.Value);

            this.treeView1.ShowNodeToolTips = true;
            this.treeView1.Nodes.Add(directoryNodeTreeView1);
            // The tree is filled before ExpandAll so that every added node is expanded.
            this.AddNodeSource(folderDomNode, directoryNodeTreeView1);
            this.treeView1.ExpandAll();

            this.treeView2.ShowNodeToolTips = true;
            this.treeView2.Nodes.Add(directoryNodeTreeView2);
            this.AddNodeDestination(folderDomNode, directoryNodeTreeView2);
            // Only the presence of IsMissing is tested, not its value, and it colours only the
            // destination root; nested folders are checked in AddNodeDestination.
            if (folderDomNode.Attributes.GetNamedItem("IsMissing") != null)
            {
                directoryNodeTreeView2.ForeColor = System.Drawing.Color.Red;
                directoryNodeTreeView2.ToolTipText = "Folder is missing.";
            }
            this.treeView2.ExpandAll();
        }

        /// <summary>
        /// With true, the trees and headers are shown in a 520x270 control with buttons at y=235.
        /// With false, everything but the prompt and buttons is hidden and the control shrinks to
        /// 520x40, with buttons at y=3 and the prompt at y=14.
        /// </summary>
        public void ShowDetails(bool p_bShowDetails)
        {
            this.treeView1.Visible = p_bShowDetails;
            this.treeView2.Visible = p_bShowDetails;
            if (p_bShowDetails == true)
            {
                this.Size = new System.Drawing.Size(520, 270);
                this.btCancel.Location = new System.Drawing.Point(437, 235);
                this.btAccept.Location = new System.Drawing.Point(350, 235);
                this.lblQuestionAccept.Location = new System.Drawing.Point(3, 246);
                this.lblSource.Visible = true;
                this.lblDest.Visible = true;
            }
            else
            {
                this.Size = new System.Drawing.Size(520, 40);
                this.btCancel.Location = new System.Drawing.Point(437, 3);
                this.btAccept.Location = new System.Drawing.Point(350, 3);
                this.lblQuestionAccept.Location = new System.Drawing.Point(3, 14);
                this.lblSource.Visible = false;
                this.lblDest.Visible = false;
            }
        }

        /// <summary>
        /// Recursively add tree nodes untill no TreeNodes are found in the source Dom document.
        /// </summary>
        /// <param name="p_parent">Input parent document to start reading TreeNodes from.</param>
        /// <param name="p_tree">Input treenodecollection to append TreeNodes the parent document contains.</param>
        private void AddNodeSource(System.Xml.XmlNode p_parent, TreeNode p_tree)
        {
            // Used only to turn each file's Difference flags into its tooltip text.
            DirectoryDifference ddTest = new DirectoryDifference();

            // Every child is visited, including Name and Difference elements; only elements named
            // Folder or File produce nodes.
            foreach (System.Xml.XmlNode objNode in p_parent.ChildNodes)
            {
                // if file is directory: add directory node.
                if (objNode.Name == "Folder")
                {
                    // Folders are added whether or not anything below them differs, so a folder
                    // with no listed files still shows as an empty node.
                    TreeNode directoryNode = new TreeNode(objNode.SelectSingleNode("Name").FirstChild.Value);
                    p_tree.Nodes.Add(directoryNode);
                    this.AddNodeSource(objNode, directoryNode);
                }
                // if file is file: add file node.
                if (objNode.Name == "File")
                {
                    mimenixFileDifference enmDifference;
                    // The Difference text must parse as an Int32 holding mimenixFileDifference
                    // flags. Non-numeric text throws FormatException. A File or Folder without a
                    // Name or Difference element with a text child throws NullReferenceException.
                    enmDifference = (mimenixFileDifference)System.Convert.ToInt32(objNode.SelectSingleNode("Difference").FirstChild.Value);
                    // A flag is present when masking with it leaves the flag intact. The two tests
                    // are independent, so a file flagged both MissingSourceFile and
                    // FileDifferentContent gets two nodes, one blue and one red. A Difference of
                    // "0" adds no node.
                    if ((enmDifference & mimenixFileDifference.MissingSourceFile) == mimenixFileDifference.MissingSourceFile)
                    {
                        TreeNode fileNode = new TreeNode(objNode.SelectSingleNode("Name").FirstChild.Value);
                        fileNode.ToolTipText = ddTest.MimenixDifferenceToString((mimenixFileDifference)System.Convert.ToInt32(objNode.SelectSingleNode("Difference").FirstChild.Value));
                        fileNode.ForeColor = System.Drawing.Color.Blue;
                        p_tree.Nodes.Add(fileNode);
                        // Recursing on a File element adds nodes only for any Folder or File
                        // elements nested inside it.
                        this.AddNodeSource(objNode, fileNode);
                    }
                    // Any one of these six change flags gives a red node. A file flagged only
                    // MissingDestinationFile gets no node in the source tree.
                    if ((enmDifference & mimenixFileDifference.FileVersionLower) == mimenixFileDifference.FileVersionLower
                        || (enmDifference & mimenixFileDifference.FileVersionHigher) == mimenixFileDifference.FileVersionHigher
                        || (enmDifference & mimenixFileDifference.FileLastModifiedOlder) == mimenixFileDifference.FileLastModifiedOlder
                        || (enmDifference & mimenixFileDifference.FileLastModifiedNewer) == mimenixFileDifference.FileLastModifiedNewer
                        || (enmDifference & mimenixFileDifference.FileDifferentContent) == mimenixFileDifference.FileDifferentContent
                        || (enmDifference & mimenixFileDifference.ForceUpdate) == mimenixFileDifference.ForceUpdate)
                    {
                        TreeNode fileNode = new TreeNode(objNode.SelectSingleNode("Name").FirstChild.Value);
                        fileNode.ToolTipText = ddTest.MimenixDifferenceToString((mimenixFileDifference)System.Convert.ToInt32(objNode.SelectSingleNode("Difference").FirstChild.Value));
                        fileNode.ForeColor = System.Drawing.Color.Red;
                        p_tree.Nodes.Add(fileNode);
                        this.AddNodeSource(objNode, fileNode);
                    }
                }
            }
        }
        /// <summary>
        /// Recursively add tree nodes untill no TreeNodes are found in the destination Dom document.
        /// </summary>
        /// <param name="p_parent">Input parent document to start reading TreeNodes from.</param>
        /// <param name="p_tree">Input treenodecollection to append TreeNodes the parent document contains.</param>
        private void AddNodeDestination(System.Xml.XmlNode p_parent, TreeNode p_tree)
        {
            // Mirrors AddNodeSource for the right tree, but it filters on MissingDestinationFile
            // and also colours folders marked IsMissing.
            DirectoryDifference ddTest = new DirectoryDifference();

            foreach (System.Xml.XmlNode objNode in p_parent.ChildNodes)
            {
                // if file is directory: add directory node.
                if (objNode.Name == "Folder")
                {
                    TreeNode directoryNode = new TreeNode(objNode.SelectSingleNode("Name").FirstChild.Value);
                    p_tree.Nodes.Add(directoryNode);
                    this.AddNodeDestination(objNode, directoryNode);
                    // Colouring after the recursion is fine, because it only changes this node's
                    // own colour and tooltip.
                    if (objNode.Attributes.GetNamedItem("IsMissing") != null)
                    {
                        directoryNode.ForeColor = System.Drawing.Color.Red;
                        directoryNode.ToolTipText = "Folder is missing.";
                    }

                }
                // if file is file: add file node.
                if (objNode.Name == "File")
                {
                    mimenixFileDifference enmDifference;
                    enmDifference = (mimenixFileDifference)System.Convert.ToInt32(objNode.SelectSingleNode("Difference").FirstChild.Value);

                    // Blue marks a file absent on the destination side. As in the source tree, a
                    // file that also carries a change flag gets a second, red node below.
                    if ((enmDifference & mimenixFileDifference.MissingDestinationFile) == mimenixFileDifference.MissingDestinationFile)
                    {
                        TreeNode fileNode = new TreeNode(objNode.SelectSingleNode("Name").FirstChild.Value);
                        fileNode.ToolTipText = ddTest.MimenixDifferenceToString((mimenixFileDifference)System.Convert.ToInt32(objNode.SelectSingleNode("Difference").FirstChild.Value));
                        fileNode.ForeColor = System.Drawing.Color.Blue;
                        p_tree.Nodes.Add(fileNode);
                        this.AddNodeDestination(objNode, fileNode);
                    }
                    if ((enmDifference & mimenixFileDifference.FileVersionLower) == mimenixFileDifference.FileVersionLower
                        || (enmDifference & mimenixFileDifference.FileVersionHigher) == mimenixFileDifference.FileVersionHigher
                        || (enmDifference & mimenixFileDifference.FileLastModifiedOlder) == mimenixFileDifference.FileLastModifiedOlder
                        || (enmDifference & mimenixFileDifference.FileLastModifiedNewer) == mimenixFileDifference.FileLastModifiedNewer
                        || (enmDifference & mimenixFileDifference.FileDifferentContent) == mimenixFileDifference.FileDifferentContent
                        || (enmDifference & mimenixFileDifference.ForceUpdate) == mimenixFileDifference.ForceUpdate)
                    {
                        TreeNode fileNode = new TreeNode(objNode.SelectSingleNode("Name").FirstChild.Value);
                        fileNode.ToolTipText = ddTest.MimenixDifferenceToString((mimenixFileDifference)System.Convert.ToInt32(objNode.SelectSingleNode("Difference").FirstChild.Value));
                        fileNode.ForeColor = System.Drawing.Color.Red;
                        p_tree.Nodes.Add(fileNode);
                        this.AddNodeDestination(objNode, fileNode);
                    }
                }
            }
        }

        /// <summary>
        /// Button accept clicked event handler.
        /// </summary>
        /// <param name="p_oSender">Object this events describes the source of the click event.</param>
        /// <param name="e">Event state.</param>
        private void btAccept_Click(object p_oSender, System.EventArgs e)
        {
            // Both buttons are disabled before Accepted is raised, so a further click cannot raise
            // either event again.
            this.btAccept.Enabled = false;
            this.btCancel.Enabled = false;
            this.OnAccepted(new System.EventArgs());
        }
        /// <summary>
        /// Button cancel clicked event handler.
        /// </summary>
        /// <param name="p_oSender">Object this events describes the source of the click event.</param>
        /// <param name="e">Event state.</param>
        private void btCancel_Click(object p_oSender, System.EventArgs e)
        {
            // The buttons stay enabled here, so each click on Discard raises Cancelled again.
            this.OnCancelled(new System.EventArgs());
        }

        /// <summary>
        /// The null check is needed because an event with no subscribers is null, and invoking it
        /// would throw. Being virtual, it lets a derived control act before or instead of the
        /// subscribers.
        /// </summary>
        protected virtual void OnCancelled(EventArgs e)
        {
            if (this.Cancelled != null)
                this.Cancelled(this, e);
        }
        /// <summary>
        /// Raised once per control from btAccept_Click, since the buttons are disabled right before
        /// it.
        /// </summary>
        protected virtual void OnAccepted(EventArgs e)
        {
            if (this.Accepted != null)
                this.Accepted(this, e);
        }

        /// <summary>
        /// Sets the left header; it can be called before or after Initialize.
        /// </summary>
        public void SetSourceLabel(string p_strSourceLabel)
        {
            this.lblSource.Text = p_strSourceLabel;
        }

        /// <summary>
        /// Sets the right header; ShowDetails(false) hides it whatever its text.
        /// </summary>
        public void SetDestinationLabel(string p_strDestinationLabel)
        {
            this.lblDest.Text = p_strDestinationLabel;
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only when called through Dispose(), so the container is released
            // only on that path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // The base class is disposed on both paths, including finalization.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.treeView2 = new System.Windows.Forms.TreeView();
            this.btAccept = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.lblSource = new System.Windows.Forms.Label();
            this.lblDest = new System.Windows.Forms.Label();
            this.lblQuestionAccept = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(3, 24);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(240, 200);
            this.treeView1.TabIndex = 0;
            // 
            // treeView2
            // 
            this.treeView2.Location = new System.Drawing.Point(277, 24);
            this.treeView2.Name = "treeView2";
            this.treeView2.Size = new System.Drawing.Size(240, 200);
            this.treeView2.TabIndex = 1;
            // 
            // btAccept
            // 
            this.btAccept.Location = new System.Drawing.Point(350, 237);
            this.btAccept.Name = "btAccept";
            this.btAccept.Size = new System.Drawing.Size(80, 30);
            this.btAccept.TabIndex = 2;
            this.btAccept.Text = "&Accept";
            this.btAccept.UseVisualStyleBackColor = true;
            this.btAccept.Click += new System.EventHandler(this.btAccept_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(436, 237);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 30);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "&Discard";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Location = new System.Drawing.Point(3, 0);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(41, 13);
            this.lblSource.TabIndex = 4;
            this.lblSource.Text = "Source";
            // 
            // lblDest
            // 
            this.lblDest.AutoSize = true;
            this.lblDest.Location = new System.Drawing.Point(274, 0);
            this.lblDest.Name = "lblDest";
            this.lblDest.Size = new System.Drawing.Size(60, 13);
            this.lblDest.TabIndex = 5;
            this.lblDest.Text = "Destination";
            // 
            // lblQuestionAccept
            // 
            this.lblQuestionAccept.AutoSize = true;
            this.lblQuestionAccept.Location = new System.Drawing.Point(3, 246);
            this.lblQuestionAccept.Name = "lblQuestionAccept";
            this.lblQuestionAccept.Size = new System.Drawing.Size(35, 13);
            this.lblQuestionAccept.TabIndex = 6;
            this.lblQuestionAccept.Text = "label1";
            // 
            // ucFileDifferences
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblQuestionAccept);
            this.Controls.Add(this.lblDest);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btAccept);
            this.Controls.Add(this.treeView2);
            this.Controls.Add(this.treeView1);
            this.Name = "ucFileDifferences";
            this.Size = new System.Drawing.Size(520, 270);
            this.ResumeLayout(false);
            this.PerformLayout();
		}


		#endregion
	}
}
