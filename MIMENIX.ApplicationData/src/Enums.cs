using System;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    /// <summary>
    /// Difference of a source file against its destination file, as flags; the values are
    /// written as numbers into the directory structure document and used as copy masks.
    /// </summary>
    [ComVisible(false)]
    [Flags]
    public enum mimenixFileDifference
    {
        None = 0,
        FileVersionLower = 1,
        FileVersionHigher = 2,
        FileLastModifiedOlder = 4,
        FileLastModifiedNewer = 8,
        FileDifferentContent = 16,
        MissingSourceFile = 32,
        MissingDestinationFile = 64,
        MissingDestinationDirectory = 128,
        FileVersionTooHigh = 256,
        ForceUpdate = 512
    }

    /// <summary>
    /// Version of a file compared with another version.
    /// </summary>
    [ComVisible(false)]
    public enum mimenixFileVersion
    {
        Equal = 0,
        Higher,
        Lower
    }

    /// <summary>
    /// Last modification of a file compared with another file.
    /// </summary>
    [ComVisible(false)]
    public enum mimenixFileLastModified
    {
        Equal = 0,
        Newer,
        Older
    }

    /// <summary>
    /// Full compares all four version parts, MajMin1Min2 ignores the build.
    /// </summary>
    [ComVisible(false)]
    public enum mimenixCompareVersionMode
    {
        Full = 0,
        MajMin1Min2
    }

    /// <summary>
    /// Choice of the user in a difference dialog; closing the dialog counts as Cancel.
    /// </summary>
    [ComVisible(false)]
    public enum eUserAction
    {
        Cancel = 0,
        Accept
    }
}
