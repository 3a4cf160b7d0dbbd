using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// Binds the Help command to the Navigator.chm file in the installation folder.
	/// </summary>
	public static class HelpProvider
	{
		private const string HELP_FILE = "Navigator.chm";
		private static readonly string msro_strHelpFilePath;

		static HelpProvider()
		{
			// Get the path of the Navigator chm file
			msro_strHelpFilePath = Path.Combine(PathFinder.InstallationPath, HELP_FILE);
		}

		public static void Register()
		{
			// Register the help command on FrameworkElement. With this we are able to
			// rise the help command on every object that is derived from FrameworkElement.
			CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), new CommandBinding(ApplicationCommands.Help, Executed, CanExecute));
		}

		private static void CanExecute(object p_oSender, CanExecuteRoutedEventArgs p_oEventArgs)
		{
			// CanExecute stays false when the file is missing, so Help commands are disabled
			// rather than failing on launch.
			if (File.Exists(msro_strHelpFilePath))
			{
				p_oEventArgs.CanExecute = true;
			}
		}

		private static void Executed(object p_oSender, ExecutedRoutedEventArgs p_oEventArgs)
		{
			// Just launch the chm
			Process.Start(msro_strHelpFilePath);
		}
	}
}
