using System;
using System.Windows;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// Starts the navigator: "MIMENIX.Applications.Navigator.exe [path of Navigator.xml]". Without a
	/// path the window takes the settings folder, then the common application data folder.
	/// </summary>
	public partial class App : Application
	{
		protected override void OnStartup(StartupEventArgs p_oE)
		{
			base.OnStartup(p_oE);
			var oWindow = new MainWindow(p_oE.Args.Length > 0 ? p_oE.Args[0] : null);
			try
			{
				oWindow.Show();
			}
			catch (InvalidOperationException)
			{
				// The window closed itself while being built (another instance runs, or Navigator.xml
				// could not be loaded).
				Shutdown();
			}
		}
	}
}
