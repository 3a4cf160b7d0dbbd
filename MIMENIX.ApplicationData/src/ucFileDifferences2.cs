/*
 * Shows the differences between a source and a destination folder structure as two side-by-side
 * trees built from an XML document. Initialize reads the root Folder element and walks it twice,
 * once per tree. The source walk lists every folder plus files whose Difference flags mark them as
 * missing on the source (blue) or changed (red). The destination walk does the same with files
 * missing on the destination, and also colours folders that carry an IsMissing attribute red.
 * ShowDetails shows or hides the trees and labels and resizes the control to match, and the OK
 * button raises Accepted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace MIMENIX.ApplicationData
{
	/// <summary>
	/// The trees stay empty until Initialize is called with an XmlDocument, and the labels read
	/// Source and Destination until they are set.
	/// </summary>
	internal class ucFileDifferences2 : UserControl
	{
		/// <summary>
		/// Raised through OnOk when the OK button is clicked, with an empty EventArgs.
		/// </summary>
		public event EventHandler Accepted;

		private System.ComponentModel.IContainer components;
		private TreeView treeView1;
		private TreeView treeView2;
		private Button btOK;
		private Label lblSource;
		private Label lblDest;

		public ucFileDifferences2()
		{
			InitializeComponent();
			
			// Replaces the designer size of 520 by 270 with a shorter layout and moves the button
			// up, until ShowDetails picks a layout.
			this.Size = new System.Drawing.Size(520, 250);
			btOK.Location = new System.Drawing.Point(437, 215);
		}

		public void Initialize(XmlDocument p_dom)
		{
			// The path starts with a slash, so it is evaluated from the document root whatever
			// node it is called on. If no such Folder exists, node1 is null and the next line
			// throws a NullReferenceException.
			XmlNode node1 = p_dom.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure/Folder");
			// Two TreeNodes are built from the same Name text because a TreeNode can belong to
			// only one TreeView at a time.
			TreeNode treeNode = new TreeNode(node1.SelectSingleNode("Name").FirstChild.Value);
			TreeNode treeNode2 = new TreeNode(node1.SelectSingleNode("Name").FirstChild.Value);
			treeView1.ShowNodeToolTips = true;
			treeView1.Nodes.Add(treeNode);
						
			this.AddNodeSource(node1, treeNode);
			// Called after the tree is filled so that every added level is expanded.
			treeView1.ExpandAll();

			treeView2.ShowNodeToolTips = true;
			treeView2.Nodes.Add(treeNode2);
			this.AddNodeDestination(node1, treeNode2);

			// root of destination doesn't exist, display in red
			if (node1.Attributes.GetNamedItem("IsMissing")!=null)
			{
				treeNode2.ForeColor = Color.Red;
				treeNode2.ToolTipText = "Folder is missing.";
			}
			treeView2.ExpandAll();
		}

		/// <summary>
		/// Passing true gives the 520 by 270 layout with the trees and labels shown. Passing false
		/// collapses the control to a 40-pixel strip that holds only the OK button at its top.
		/// </summary>
		public void ShowDetails(bool p_bShowDetails)
		{
			treeView1.Visible = p_bShowDetails;
			treeView2.Visible = p_bShowDetails;

			if (p_bShowDetails)
			{
				this.Size = new System.Drawing.Size(520, 270);
				btOK.Location = new System.Drawing.Point(437, 235);
				lblSource.Visible = true;
				lblDest.Visible = true;
			}
			else
			{
				this.Size = new System.Drawing.Size(520, 40);
				btOK.Location = new System.Drawing.Point(437, 3);
				lblSource.Visible = false;
				lblDest.Visible = false;					
			}
		}
		/// <summary>
		/// Recursive. Each Folder child is always added and walked. A File child is added only when
		/// its Difference flags pass one of the two tests below, so a file with neither kind of
		/// flag does not appear.
		/// </summary>
		private void AddNodeSource(XmlNode p_parent, TreeNode p_tree)
		{
			// A new DirectoryDifference is created on each recursive call and used only to turn
			// the flags into tooltip text.
			DirectoryDifference differenceEngine = new DirectoryDifference();
		
			foreach (XmlNode node in p_parent.ChildNodes)
			{
				if (node.Name == "Folder") 
				{
					TreeNode treeNode = new TreeNode(node.SelectSingleNode("Name").FirstChild.Value);
					p_tree.Nodes.Add(treeNode);
					this.AddNodeSource(node, treeNode);
				}

				if (node.Name == "File")
				{
					// The Difference text is parsed as an integer and cast to the flags enum. Text
					// that is not a number makes Convert.ToInt32 throw a FormatException.
					mimenixFileDifference difference = (mimenixFileDifference) Convert.ToInt32(node.SelectSingleNode("Difference").FirstChild.Value);

					// missing on source file system
					if ((difference & mimenixFileDifference.MissingSourceFile) == mimenixFileDifference.MissingSourceFile)
					{
						TreeNode treeNode = new TreeNode(node.SelectSingleNode("Name").FirstChild.Value);
						treeNode.ToolTipText = differenceEngine.MimenixDifferenceToString((mimenixFileDifference) Convert.ToInt32(node.SelectSingleNode("Difference").FirstChild.Value));
						treeNode.ForeColor = Color.Blue;
						p_tree.Nodes.Add(treeNode);
						this.AddNodeSource(node, treeNode);
					}

					// Each test is true only when all bits of that member are set. The two tests
					// are independent, so a file whose flags combine MissingSourceFile with
					// FileLastModifiedNewer is added twice, once blue and once red.
					if ((difference & mimenixFileDifference.FileVersionLower) == mimenixFileDifference.FileVersionLower
						|| (difference & mimenixFileDifference.FileVersionHigher) == mimenixFileDifference.FileVersionHigher
						|| (difference & mimenixFileDifference.FileLastModifiedOlder) == mimenixFileDifference.FileLastModifiedOlder
						|| (difference & mimenixFileDifference.FileLastModifiedNewer) == mimenixFileDifference.FileLastModifiedNewer
						|| (difference & mimenixFileDifference.FileDifferentContent) == mimenixFileDifference.FileDifferentContent
						|| (difference & mimenixFileDifference.ForceUpdate) == mimenixFileDifference.ForceUpdate)
					{
						TreeNode treeNode = new TreeNode(node.SelectSingleNode("Name").FirstChild.Value);
						treeNode.ToolTipText = differenceEngine.MimenixDifferenceToString((mimenixFileDifference) Convert.ToInt32(node.SelectSingleNode("Difference").FirstChild.Value));
						treeNode.ForeColor = Color.Red;
						p_tree.Nodes.Add(treeNode);
						this.AddNodeSource(node, treeNode);
					}
				}
			}
		}
		/// <summary>
		/// Works like AddNodeSource for the destination side. It tests MissingDestinationFile in
		/// place of MissingSourceFile and also marks folders that carry an IsMissing attribute.
		/// </summary>
		private void AddNodeDestination(XmlNode p_parent, TreeNode p_tree)
		{
			DirectoryDifference differenceEngine = new DirectoryDifference();
		
			foreach (XmlNode node in p_parent.ChildNodes)
			{
				if (node.Name == "Folder") 
				{
					TreeNode treeNode = new TreeNode(node.SelectSingleNode("Name").FirstChild.Value);
					p_tree.Nodes.Add(treeNode);
					// The folder's children are added before it is coloured, and the red colour
					// applies only to this node, not to its children.
					this.AddNodeDestination(node, treeNode);
					// folder doesn't exist - set red and tooltip
					if (node.Attributes.GetNamedItem("IsMissing")!=null)
					{
						treeNode.ForeColor = Color.Red;
						treeNode.ToolTipText = Properties.Resources.DirectoryMissingTooltip;
						
					}
				}

				if (node.Name == "File")
				{
					mimenixFileDifference difference = (mimenixFileDifference) Convert.ToInt32(node.SelectSingleNode("Difference").FirstChild.Value);

					// missing on destination file system
					if ((difference & mimenixFileDifference.MissingDestinationFile) == mimenixFileDifference.MissingDestinationFile)
					{
						TreeNode treeNode = new TreeNode(node.SelectSingleNode("Name").FirstChild.Value);
						treeNode.ToolTipText = differenceEngine.MimenixDifferenceToString((mimenixFileDifference) Convert.ToInt32(node.SelectSingleNode("Difference").FirstChild.Value));
						treeNode.ForeColor = Color.Blue;
						p_tree.Nodes.Add(treeNode);
						this.AddNodeDestination(node, treeNode);
					}

					if ((difference & mimenixFileDifference.FileVersionLower) == mimenixFileDifference.FileVersionLower
						|| (difference & mimenixFileDifference.FileVersionHigher) == mimenixFileDifference.FileVersionHigher
						|| (difference & mimenixFileDifference.FileLastModifiedOlder) == mimenixFileDifference.FileLastModifiedOlder
						|| (difference & mimenixFileDifference.FileLastModifiedNewer) == mimenixFileDifference.FileLastModifiedNewer
						|| (difference & mimenixFileDifference.FileDifferentContent) == mimenixFileDifference.FileDifferentContent
						|| (difference & mimenixFileDifference.ForceUpdate) == mimenixFileDifference.ForceUpdate)
					{
						TreeNode treeNode = new TreeNode(node.SelectSingleNode("Name").FirstChild.Value);
						treeNode.ToolTipText = differenceEngine.MimenixDifferenceToString((mimenixFileDifference) Convert.ToInt32(node.SelectSingleNode("Difference").FirstChild.Value));
						treeNode.ForeColor = Color.Red;
						p_tree.Nodes.Add(treeNode);
						this.AddNodeDestination(node, treeNode);
					}
				}
			}
		}
		
		private void btOk_Click(object p_oSender, System.EventArgs e)
		{
			OnOk(new EventArgs());
		}
		
		protected virtual void OnOk(EventArgs e) 
		{
			// The null check means clicking OK with no subscriber does nothing.
			if (Accepted != null) 
				Accepted(this, e);
		}
		public void SetSourceLabel(string p_strSourceLabel)
		{
			// The label is AutoSize, so it widens to fit longer text.
			lblSource.Text = p_strSourceLabel;
		}

		public void SetDestinationLabel(string p_strDestinationLabel)
		{
			lblDest.Text = p_strDestinationLabel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only when disposing is true is the components container released. The base call runs
			// in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
			this.btOK = new System.Windows.Forms.Button();
			this.lblSource = new System.Windows.Forms.Label();
			this.lblDest = new System.Windows.Forms.Label();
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
			// btOK
			// 
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(436, 237);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(80, 30);
			this.btOK.TabIndex = 3;
			this.btOK.Text = "&Ok";
			this.btOK.UseVisualStyleBackColor = true;
			this.btOK.Click += new System.EventHandler(this.btOk_Click);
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
			// ucFileDifferences2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblDest);
			this.Controls.Add(this.lblSource);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.treeView2);
			this.Controls.Add(this.treeView1);
			this.Name = "ucFileDifferences2";
			this.Size = new System.Drawing.Size(520, 270);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
