using System.IO;
using System.Threading;
using System.Diagnostics;

namespace MIMENIX.Interfaces
{
    /// <summary>
    /// Robust deletion of folders and files
    /// </summary>
    public static class DirectoryExtended
    {
        /// <summary>
        /// Tries to delete a directory, stores if errors, retries happen
        /// </summary>
        /// <param name="p_strPathToDelete">Path of folder to delete</param>
        /// <param name="p_bRecursive">Recursive deletion with true</param>
        public static void RobustDelete(string p_strPathToDelete, bool p_bRecursive)
        {
            // Five tries with a 200 ms pause give up after about one second of retries.
            int iMaxRetries = 5;
            for (int i = 0; i < iMaxRetries; i++)
            {
                // Only IOException is retried; access errors such as UnauthorizedAccessException
                // reach the caller at once.
                try
                {
                    // delete folder and all files
                    Directory.Delete(p_strPathToDelete, p_bRecursive);                 
                }
                catch(DirectoryNotFoundException)
                {
                    // directory does not exist, success
                    System.Console.WriteLine("@Directory not found error: {0}", p_strPathToDelete);
                    // A missing directory counts as success, so deleting twice does not fail.
                    return;
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(ex);
                    // Waiting lets another process release its handle on a file in the folder.
                    Thread.Sleep(200);
                    continue;
                }

                // directory successfully deleted
                return;
            }

            // We come here only if we try for as long as want.
            throw new IOException(string.Format("@Directory not found error: {0}", p_strPathToDelete));
        }

        /// <summary>
        /// Trys to delete a file, stores if errors, retries happen
        /// </summary>
        /// <param name="p_strFileToDelete">Path of file to delete</param>
        public static void RobustFileDelete(string p_strFileToDelete)
        {
            // Same retry budget as RobustDelete: five tries, 200 ms apart.
            int iMaxRetries = 5;
            for (int i = 0; i < iMaxRetries; i++)
            {
                // File.Delete does not throw for a missing file, only for a missing folder, so
                // both count as success.
                try
                {
                    // delete file
                    File.Delete(p_strFileToDelete);
                }
                catch (DirectoryNotFoundException)
                {
                    // directory does not exist, success
                    System.Console.WriteLine("@File not found error: {0}", p_strFileToDelete);
                    return;
                }
                catch (IOException ex)
                {
                    // Each failed try is traced; after the last one an IOException is thrown.
                    Trace.WriteLine(ex);
                    Thread.Sleep(200);
                    continue;
                }

                // file successfully deleted
                return;
            }            
        
            // We come here only if we try for as long as want.
            throw new IOException(string.Format("@File not found error: {0}", p_strFileToDelete));
        }
    }
}
