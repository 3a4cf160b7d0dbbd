/*
 * Asks the Windows shell for the large icon of a path and turns it into a WPF image. The
 * constructor only stores the path, and every read of Icon calls SHGetFileInfo anew. It copies the
 * returned icon handle into a bitmap source and then destroys the handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// The large shell icon of a file or folder as an image.
	/// </summary>
	public class FileToImageIconConverter
	{
		private const uint SHGFI_ICON = 0x100;
		private const uint SHGFI_LARGEICON = 0x0;

		/// <summary>
		/// Field order and Unicode marshaling must match the shell's structure, because
		/// SHGetFileInfo fills it in place through the ref parameter.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		}

		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr SHGetFileInfo(string p_strPath, uint p_iFileAttributes, ref SHFILEINFO p_oFileInfo, uint p_iFileInfoSize, uint p_iFlags);

		[DllImport("user32.dll")]
		private static extern bool DestroyIcon(IntPtr p_oIcon);

		private readonly string m_strFileName;

		public FileToImageIconConverter(string p_strFileName)
		{
			m_strFileName = p_strFileName;
		}

		/// <summary>
		/// Null when the shell has no icon for the path.
		/// </summary>
		public ImageSource Icon
		{
			get
			{
				var oInfo = new SHFILEINFO();
				// A zero return or an empty icon handle both mean there is no icon, so null is
				// returned before any handle needs releasing.
				if (SHGetFileInfo(m_strFileName, 0, ref oInfo, (uint)Marshal.SizeOf(oInfo), SHGFI_ICON | SHGFI_LARGEICON) == IntPtr.Zero || oInfo.hIcon == IntPtr.Zero)
					return null;
				// The finally block releases the handle the shell created, even when the
				// conversion throws.
				try
				{
					return Imaging.CreateBitmapSourceFromHIcon(oInfo.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
				}
				finally
				{
					DestroyIcon(oInfo.hIcon);
				}
			}
		}
	}
}
