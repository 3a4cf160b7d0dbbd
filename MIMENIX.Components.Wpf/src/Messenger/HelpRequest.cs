using System.Diagnostics;
using System.Windows;

namespace MIMENIX.Components.Wpf.Messenger
{
    /// <summary>
    /// Opens a help file (.chm) with the viewer the system associates with it. A missing file
    /// throws, so callers can report it.
    /// </summary>
    public class HelpRequest
    {
        public HelpRequest(string p_strHelpFile)
        {
            HelpFile = p_strHelpFile;
        }

        public string HelpFile { get; }

        public void Show()
        {
            Process.Start(HelpFile)?.Dispose();
        }

        // The viewer is a process of its own, so the owner window takes no part.
        public void Show(Window p_oOwner)
        {
            Show();
        }
    }
}
