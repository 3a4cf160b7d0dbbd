using System.Windows.Controls;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// A favourite on the favourites bar: its image inside a button.
	/// </summary>
	public partial class FavoritesEntry : UserControl
	{
		public FavoritesEntry()
		{
			InitializeComponent();
		}
	}
}
