/*
 * Two immutable event-argument classes, one carrying a settings access configuration and one a
 * message string, each set once in its constructor and read through a get-only property.
 */
using System;
using System.Windows.Forms;

namespace MIMENIX.ApplicationData
{
    /// <summary>
    /// Base Classes for MIMENIX Software.
    /// </summary>
    internal class MIMENIXCopySettingsEventArg : System.EventArgs
    {
        /// <summary>
        /// Readonly fixes the reference for the event's lifetime, though the referenced object
        /// itself may still change.
        /// </summary>
        private readonly MIMENIXSettingsAccessConfig m_settingsAccessConfig;

        /// <summary>
        /// No null check is made, so a null configuration is stored and returned unchanged.
        /// </summary>
        public MIMENIXCopySettingsEventArg(MIMENIXSettingsAccessConfig p_settingsAccessConfig)
        {
            m_settingsAccessConfig = p_settingsAccessConfig;
        }

        public MIMENIXSettingsAccessConfig SettingsAccessConfig
        {
            get
            {
                return m_settingsAccessConfig;
            }
        }
    }
    /// <summary>
    /// Base Event Args for MIMENIX Software.
    /// </summary>
    internal class MIMENIXEventArgs : System.EventArgs
    {
        private readonly string m_strMessage;
        /// <summary>
        /// The message is kept exactly as given, including null or empty.
        /// </summary>
        public MIMENIXEventArgs(string p_strMessage)
        {
            m_strMessage = p_strMessage;
        }

        public string Message
        {
            get
            {
                return m_strMessage;
            }
        }
    }
}
