using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// Small services of the navigator: logging, messages, paths, texts and images.
	/// </summary>
	public static class Helper
	{
		private static readonly string[] msro_aImageExtensions = { ".png", ".jpg", ".jpeg", ".bmp", ".gif", ".ico", ".tif", ".tiff" };

		public static void Log(string p_strMessage)
		{
			Trace.TraceError(p_strMessage);
		}

		public static void Log(Exception p_oException)
		{
			Trace.TraceError(p_oException.ToString());
		}

		/// <summary>
		/// Shown before the main window exists, so the message box has no owner.
		/// </summary>
		public static void ShowMessageOnStartup(string p_strMessage)
		{
			MessageBox.Show(p_strMessage, "Navigator", MessageBoxButton.OK, MessageBoxImage.Error);
		}

		/// <summary>
		/// Grants the built-in Users group full control of a file in the shared program data, so every
		/// user can rewrite it. Only Windows file systems carry access lists.
		/// </summary>
		public static void GiveAccessToAllUsers(string p_strFileName)
		{
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return;
			FileSecurity oSecurity = File.GetAccessControl(p_strFileName);
			oSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
			File.SetAccessControl(p_strFileName, oSecurity);
		}

		/// <summary>
		/// Texts of Navigator.xml may hold HTML line breaks and entities; they become plain text.
		/// </summary>
		public static string HtmlConvert(string p_strText)
		{
			if (string.IsNullOrEmpty(p_strText))
				return p_strText;
			return WebUtility.HtmlDecode(Regex.Replace(p_strText, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase));
		}

		public static bool IsWebLink(string p_strPath)
		{
			return Uri.TryCreate(p_strPath, UriKind.Absolute, out Uri oUri) && (oUri.Scheme == Uri.UriSchemeHttp || oUri.Scheme == Uri.UriSchemeHttps);
		}

		/// <summary>
		/// Program, icon and folder entries may name environment variables such as %ProgramFiles%.
		/// </summary>
		public static string ResolvePlaceholders(string p_strPath)
		{
			if (string.IsNullOrEmpty(p_strPath))
				return p_strPath;
			return Environment.ExpandEnvironmentVariables(p_strPath);
		}

		/// <summary>
		/// The first candidate that names an existing file or folder, with placeholders resolved and a
		/// relative path taken from the installation folder; null when there is none.
		/// </summary>
		public static string FindIcon(string[] p_aCandidates)
		{
			return p_aCandidates
				.Where(c => !string.IsNullOrWhiteSpace(c))
				.Select(c => ResolvePlaceholders(c))
				.Select(c => Path.IsPathRooted(c) ? c : Path.Combine(PathFinder.InstallationPath, c))
				.FirstOrDefault(c => File.Exists(c) || Directory.Exists(c));
		}

		/// <summary>
		/// Image files are loaded as they are; any other file or folder shows its shell icon.
		/// </summary>
		public static ImageSource GetImageSource(string p_strFileName)
		{
			if (msro_aImageExtensions.Contains(Path.GetExtension(p_strFileName).ToLowerInvariant()))
			{
				var oImage = new BitmapImage();
				oImage.BeginInit();
				oImage.UriSource = new Uri(Path.GetFullPath(p_strFileName), UriKind.Absolute);
				oImage.CacheOption = BitmapCacheOption.OnLoad;
				oImage.EndInit();
				return oImage;
			}
			return AdjustBitmap(new FileToImageIconConverter(p_strFileName).Icon);
		}

		/// <summary>
		/// Copies a shell icon bitmap into a plain frozen bitmap that the window can keep and render.
		/// </summary>
		public static ImageSource AdjustBitmap(ImageSource p_oSource)
		{
			if (!(p_oSource is BitmapSource oBitmap))
				return p_oSource;
			var oCopy = new WriteableBitmap(oBitmap);
			oCopy.Freeze();
			return oCopy;
		}

		/// <summary>
		/// A snapshot of the element as it is drawn now.
		/// </summary>
		public static Brush CreateBrushFromElement(FrameworkElement p_oElement)
		{
			var oBitmap = new RenderTargetBitmap(Math.Max(1, (int)Math.Ceiling(p_oElement.ActualWidth)), Math.Max(1, (int)Math.Ceiling(p_oElement.ActualHeight)), 96, 96, PixelFormats.Pbgra32);
			oBitmap.Render(p_oElement);
			return new ImageBrush(oBitmap);
		}

		/// <summary>
		/// Keys 1 to 9 (top row or number pad) give the positions 0 to 8; any other key -1.
		/// </summary>
		public static int GetNumberFromKey(Key p_oKey)
		{
			if (p_oKey >= Key.D1 && p_oKey <= Key.D9)
				return p_oKey - Key.D1;
			if (p_oKey >= Key.NumPad1 && p_oKey <= Key.NumPad9)
				return p_oKey - Key.NumPad1;
			return -1;
		}
	}
}
