using System.Windows.Controls;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// A subgroup on a toolbar of a ComposedSelection group: image button and visibility mark.
	/// </summary>
	public partial class ToolBarGroupButton : UserControl
	{
		public ToolBarGroupButton()
		{
			InitializeComponent();
		}
	}
}
