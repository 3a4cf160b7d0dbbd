#region Using

using System;

using log4net.Appender;
using log4net.Core;

#endregion Using

namespace MIMENIX.Tools.ExportToDatabase.ExportService
{
    /// <summary>
    ///   This log4net appender stores the messages and adds the event Updated.
    /// </summary>
    public class MemoryAppenderWithEvents : MemoryAppender
    {
        #region Events

        /// <summary>
        ///   This event is called when a log message is added.
        /// </summary>
        public event EventHandler Updated;

        #endregion Events

        #region Methods

        /// <summary>
        ///   Stores the logging event.
        /// </summary>
        /// <param name="p_oLoggingEvent"> The log event. </param>
        protected override void Append(LoggingEvent p_oLoggingEvent)
        {
            if (!FilterEvent(p_oLoggingEvent))
            {
                return;
            }

            // Stored before the event is raised, so a handler that reads the events already sees
            // the new message.
            base.Append(p_oLoggingEvent);
            Updated?.Invoke(this, new EventArgs());
        }

        #endregion Methods
    }
}
