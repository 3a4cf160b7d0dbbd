namespace MIMENIX.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Cut string with path information to available layout space
    /// </summary>
    public class StringCutter
    {
        private readonly Font m_oFont;
        private readonly string m_strPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="StringCutter"/> class.
        /// </summary>
        /// <param name="p_strPath">The string path.</param>
        /// <param name="p_oFont">The p_o font.</param>
        public StringCutter(string p_strPath, Font p_oFont)
        {
            // The font is only held, so the caller keeps ownership and must keep it alive and
            // undisposed while AdjustToWidth is used.
            this.m_strPath = p_strPath;
            this.m_oFont = p_oFont;
        }

        /// <summary>
        /// Get string which fits to max width by removing path level at a time.
        /// Filename is never changed.
        /// </summary>
        /// <param name="p_iMmaxPxWidth">max pixel width</param>
        /// <returns>adjust path</returns>
        public string AdjustToWidth(int p_iMmaxPxWidth)
        {
            // Only backslash separates levels, so a path written with forward slashes is one
            // single level.
            var l_splitChar = new [] {'\\'};
            var l_strings = m_strPath.Split(l_splitChar);

            var l_pathItems = new List<string>(l_strings);

            // Verify Filename lenght
            Size l_oMeasuredSize = TextRenderer.MeasureText(l_strings[l_strings.Length - 1], m_oFont);
            // If the file name alone is too wide, nothing can be kept, because the file name is
            // never shortened.
            if (l_oMeasuredSize.Width > p_iMmaxPxWidth)
            {
                return "...";
            }

            // Width is measured on the text built before the current level is replaced, so each
            // check sees the path as it was one step earlier.
            var l_Return = _GetPath(l_pathItems);

            int l_iIndex = 0;
            // Stops before the last item, so the file name is never replaced; index 0 (drive or
            // root) is skipped below and kept.
            for (int i = 0; i < l_pathItems.Count - 1; i++)
            {
                Size l_oPaintSize = TextRenderer.MeasureText(l_Return, m_oFont);
                if (l_oPaintSize.Width > p_iMmaxPxWidth)
                {
                    l_Return = _GetPath(l_pathItems);

                    if (i != 0)
                    {
                        l_pathItems[i] = "...";
                        l_iIndex++;
                    }
                }
            }

            // Removes the first l_iIndex items, the root included, so the result starts with
            // "...". Example: C:\a\b\c\f.dat with two levels replaced becomes ...\c\f.dat.
            if (l_iIndex != 0)
            {
                l_pathItems.RemoveRange(0, l_iIndex);
            }

            l_Return = _GetPath(l_pathItems);
            return l_Return;
        }

        /// <summary>
        /// Adjust to width.
        /// </summary>
        /// <param name="p_strPath">The path.</param>
        /// <param name="p_font">The font.</param>
        /// <param name="p_maxPxWidth">Max width in pixel.</param>
        /// <returns>Adjusted path.</returns>
        public static string AdjustToWidth(string p_strPath, Font p_font, int p_maxPxWidth)
        {
            var l_splitChar = new[] { '\\' };
            var l_strings = p_strPath.Split(l_splitChar);

            var l_pathItems = new List<string>(l_strings);

            // Verify Filename lenght
            Size l_oMeasuredSize = TextRenderer.MeasureText(l_strings[l_strings.Length - 1], p_font);
            if (l_oMeasuredSize.Width > p_maxPxWidth)
            {
                return "...";
            }

            // Unlike the instance overload, this one keeps the root and a single "..." in the
            // result.
            var l_Return = _GetPath(l_pathItems);

            int l_iIndex = 0;
            for (int i = 0; i < l_pathItems.Count - 1; i++)
            {
                Size l_oPaintSize = TextRenderer.MeasureText(l_Return, p_font);
                if (l_oPaintSize.Width > p_maxPxWidth)
                {
                    l_Return = _GetPath(l_pathItems);

                    if (i != 0)
                    {
                        l_pathItems[i] = "...";
                        l_iIndex++;
                    }
                }
            }

            // Drops all but one "..." placeholder; index 0 holds the root and is kept. Example:
            // C:\a\b\c\f.dat with two levels replaced gives [C:, ..., ..., c, f.dat], then
            // C:\...\c\f.dat.
            if (l_iIndex > 1)
            {
                l_pathItems.RemoveRange(1, l_iIndex - 1);
            }

            l_Return = _GetPath(l_pathItems);
            return l_Return;
        }

        /// <summary>
        /// GetPath
        /// </summary>
        /// <param name="p_levels">path level</param>
        /// <returns>path</returns>
        static private string _GetPath(List<string> p_levels)
        {
            string l_levelString = string.Empty;

            // Joins with a backslash between items and none at the end; an empty list gives an
            // empty string.
            for (int i = 0; i < p_levels.Count; i++)
            {
                l_levelString = l_levelString + p_levels[i];
                if (i < p_levels.Count - 1)
                {
                    l_levelString = l_levelString + "\\";
                }
            }

            return l_levelString;
        }

        /// <summary>
        /// Cutts a filename to generate an on file menu commands
        /// e.g £:\MIMENIX\MIMENIXApp\loremipsum.dat -> £:\MIMENIX\...psum.dat.
        /// </summary>
        /// <param name="p_cFileName">File name to cut.</param>
        /// <param name="p_nNumberOfChars">Count the char that should be shown after cut.</param>
        /// <returns>cut menu caption.</returns>
        public static string GetFileMenuCaption(string p_cFileName, int p_nNumberOfChars)
        {
            string l_strDriveLetter = string.Empty;
            string l_strFileName = string.Empty;

            // Short enough captions are returned unchanged; this also covers every caption when
            // p_nNumberOfChars is large.
            if (p_cFileName.Length <= p_nNumberOfChars)
            {
                return p_cFileName;
            }

            int l_nPosition = p_cFileName.IndexOf(@":\");

            // The drive part keeps the ":\" separator; with no drive it stays empty and the search
            // below starts at index 1.
            if (l_nPosition >= 0)
            {
                l_strDriveLetter = p_cFileName.Substring(0, l_nPosition + 2);
            }

            // Skips past the colon so the next search starts right after the drive's backslash.
            l_nPosition++;

            // Each pass moves to the next backslash and keeps the tail from there, stopping once
            // the tail is shorter than p_nNumberOfChars - 3, so the "..." fits. Example:
            // C:\ab\cd\file.txt with 12 chars tries \cd\file.txt (12), then \file.txt (9), finds
            // no further backslash and gives C:\...\file.txt.
            do
            {
                l_nPosition = p_cFileName.IndexOf(@"\", l_nPosition + 1);

                // With no further backslash the last tail found is kept, even if it is still too
                // long.
                if (l_nPosition < 0)
                {
                    break;
                }

                l_strFileName = p_cFileName.Substring(l_nPosition);
            }
            while (l_strFileName.Length >= p_nNumberOfChars - 3);

            return string.Format("{0}...{1}", l_strDriveLetter, l_strFileName);
        }
    }
}
