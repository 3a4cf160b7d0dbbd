using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using log4net;
using log4net.Appender;
using log4net.Core;

namespace MIMENIX.Components.Wpf
{
    /// <summary>
    /// Watches the configured log4net memory appenders that announce new messages with an
    /// <c>Updated</c> event (the exe's <c>MemoryAppenderWithEvents</c>, configured in its App.config).
    /// The appender's class lives in the exe, so its event is taken by name instead of by type.
    /// </summary>
    public class LogWatcher : IDisposable
    {
        private readonly List<KeyValuePair<MemoryAppender, EventInfo>> m_oAppenders;

        public LogWatcher()
        {
            m_oAppenders = LogManager.GetAllRepositories()
                                     .SelectMany(x => x.GetAppenders())
                                     .OfType<MemoryAppender>()
                                     .Select(x => new KeyValuePair<MemoryAppender, EventInfo>(x, x.GetType().GetEvent("Updated")))
                                     .Where(x => x.Value != null && x.Value.EventHandlerType == typeof(EventHandler))
                                     .ToList();
            foreach (var oAppender in m_oAppenders)
            {
                oAppender.Value.AddEventHandler(oAppender.Key, (EventHandler)Appender_Updated);
            }
        }

        /// <summary>
        /// Raised after a watched appender stored a message.
        /// </summary>
        public event EventHandler Updated;

        /// <summary>
        /// The messages stored since the last read; reading takes them out of the appenders.
        /// </summary>
        public IEnumerable<LoggingEvent> LogContent
        {
            get { return m_oAppenders.SelectMany(x => x.Key.PopAllEvents()).ToList(); }
        }

        public void Dispose()
        {
            foreach (var oAppender in m_oAppenders)
            {
                oAppender.Value.RemoveEventHandler(oAppender.Key, (EventHandler)Appender_Updated);
            }

            m_oAppenders.Clear();
        }

        private void Appender_Updated(object p_oSender, EventArgs p_oEventArgs)
        {
            Updated?.Invoke(this, p_oEventArgs);
        }
    }
}
