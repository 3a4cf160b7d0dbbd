/*
 * Static helpers for backslash-separated paths: taking the last path segment, finding or creating
 * a folder next to the calling assembly, comparing, cleaning and copying folders, and comparing
 * files byte by byte. The nested Directory and File classes hide the System.IO types of the same
 * names. Code inside them therefore writes the System.IO types fully qualified.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using MIMENIX.Interfaces;

namespace MIMENIX.Framework.FileSystem
{
	public class FileSystem
	{

		/// <summary>
		/// Returns the text after the last backslash. "C:\data\a.txt" gives "a.txt", a path with no
		/// backslash comes back whole, and a path ending in a backslash gives an empty string.
		/// Forward slashes are not split.
		/// </summary>
		public static string GetFilename(string p_strAbsolutPath)
		{
			var arrSplit = p_strAbsolutPath.Split(new char[] { '\\' });

			new List<string>(arrSplit);


			return arrSplit[arrSplit.Length - 1];
		}

		#region path

		public static string GetExecutionPathSubfolder(string p_strSubfolderName)
		{
			string strAssemblyLocationPath = Assembly.GetCallingAssembly().CodeBase;

			strAssemblyLocationPath = strAssemblyLocationPath.Replace(@"file:///", String.Empty);

			FileInfo oFileNfo = new FileInfo(strAssemblyLocationPath);

			string oAssemblySubfolder = oFileNfo.Directory + @"\" + p_strSubfolderName;

			if (System.IO.Directory.Exists(oAssemblySubfolder))
			{
				return oAssemblySubfolder;
			}
			else
			{
				System.IO.Directory.CreateDirectory(oAssemblySubfolder);
				return oAssemblySubfolder;
			}
		}

		#endregion

		#region nested Directory

		public class Directory
		{
			/// <summary>
			/// A shallow check: the entry counts must be equal, and each file name and subfolder
			/// name of path1 must exist in path2. File contents and anything below the first level
			/// are not compared, so same-named files with different data still count as equal.
			/// </summary>
			public static bool DirectoriesEqual(string path1, string path2)
			{
				if (System.IO.Directory.GetFileSystemEntries(path1).Length != System.IO.Directory.GetFileSystemEntries(path2).Length)
				{
					return false;
				}

				foreach (string filePath in System.IO.Directory.GetFiles(path1))
				{
					FileInfo fi1 = new FileInfo(filePath);

					if (System.IO.Directory.GetFiles(path2, fi1.Name).Length == 0)
						return false;
				}

				foreach (string dirPath in System.IO.Directory.GetDirectories(path1))
				{
					var path2dir = System.IO.Path.Combine(path2, dirPath.Split('\\')[dirPath.Split('\\').Length-1]);

					if (!System.IO.Directory.Exists(path2dir))
						return false;
				}

				return true;
			}

			/// <summary>
			/// Deletes all files in p_strDirectory and, if p_Recursive is set, all its subfolders.
			/// </summary>
			/// <param name="p_strDirectory">The name of the directory that has to be cleaned up.</param>
			/// <param name="p_Recursive">specifies if subfolders will be deleted as well</param>
			public static void CleanDirectory(string p_strDirectory, bool p_Recursive)
			{

				// Deletes only this level's files unless p_Recursive is set. When it is set, each
				// subfolder is then passed to DirectoryExtended.RobustDelete.
				var filePaths = System.IO.Directory.GetFiles(p_strDirectory);

				foreach (string filePath in filePaths)
					System.IO.File.Delete(filePath);

				if (p_Recursive)
				{
					var directories = System.IO.Directory.GetDirectories(p_strDirectory);

					foreach (string dirPath in directories)
						DirectoryExtended.RobustDelete(dirPath, p_Recursive);
				}
			}

			/// <summary>
			/// Deletes all files and folders in p_strDirectory whose names contain p_strSubString, recursively if p_bRecursive is set.
			/// </summary>
			/// <param name="p_strDirectory">The name of the directory that has to be cleaned up.</param>
			/// <param name="p_strSubString">The text a file or folder name must contain to be deleted.</param>
			/// <param name="p_bRecursive">specifies if subfolders will be processed as well</param>
			public static void CleanDirectory(string p_strDirectory, string p_strSubString, bool p_bRecursive)
			{
				// Names are matched with string.Contains, which is case-sensitive. An empty
				// p_strSubString matches every name, so every file is deleted, and with
				// p_bRecursive every subfolder too.
				if (!System.IO.Directory.Exists(p_strDirectory))
					throw new DirectoryNotFoundException();

				var filePaths = System.IO.Directory.GetFiles(p_strDirectory);

				foreach (string filePath in filePaths)
				{
					var oFileInfo = new FileInfo(filePath);
					if (oFileInfo.Name.Contains(p_strSubString))
					{
						System.IO.File.Delete(filePath);
					}
				}

				if (p_bRecursive)
				{
					var directories = System.IO.Directory.GetDirectories(p_strDirectory);

					foreach (string dirPath in directories)
					{
						if (Path.GetFileName(dirPath).Contains(p_strSubString))
						{
							// Recursive delete, so the matching folder is removed with its contents.
							System.IO.Directory.Delete(dirPath, true);
						}
						else
							CleanDirectory(dirPath, p_strSubString, true);
					}
				}

			}

			/// <summary>
			/// Files already in the destination are overwritten. Subfolders are copied only when
			/// p_bRecursive is set, and any subfolder whose full path contains ".svn" is skipped.
			/// If the source path itself contains ".svn", every subfolder is skipped.
			/// </summary>
			public static void CopyDirectory(string p_strSource, string p_strDestination, bool p_bRecursive)
			{
				if (!System.IO.Directory.Exists(p_strDestination))
				{
					System.IO.Directory.CreateDirectory(p_strDestination);
				}

				string[] filePaths = System.IO.Directory.GetFiles(p_strSource);

				foreach (string filePath in filePaths)
				{
					var arrSplit = filePath.Split(new char[] { '\\' });

					System.IO.File.Copy(filePath, p_strDestination + @"\" + arrSplit[arrSplit.Length - 1], true);
				}

				if (p_bRecursive)
				{
					string[] directories = System.IO.Directory.GetDirectories(p_strSource);

					foreach (string dirPath in directories)
					{
						if (!dirPath.Contains(".svn"))
						{
							var arrSplit = dirPath.Split(new char[] { '\\' });

							CopyDirectory(dirPath, p_strDestination + @"\" + arrSplit[arrSplit.Length - 1], true);
						}
					}
				}
			}
		}
		#endregion

		#region nested File

		public class File
		{
			public static bool CompareBinary(string p_strFile1, string p_strFile2)
			{
				// Files of different sizes return false without being read. Otherwise both files
				// are read fully into memory, and the second length check keeps the byte loop
				// within both arrays.
				FileInfo oFileA = new FileInfo(p_strFile1);
				FileInfo oFileB = new FileInfo(p_strFile2);

				if (oFileA.Length == oFileB.Length)
				{
					byte[] oBytesA = System.IO.File.ReadAllBytes(p_strFile1);

					byte[] oBytesB = System.IO.File.ReadAllBytes(p_strFile2);

					if (oBytesA.Length != oBytesB.Length)
						return false;

					for (int i = 0; i <= oBytesA.Length - 1; i++)
					{
						if (oBytesA[i] != oBytesB[i])
							return false;
					}
					return true;
				}

				return false;

			}
		}

		#endregion
	}
}
