/*
 * Wraps one log4net logger in a lazily created singleton, so all code writes through
 * Logger.Instance. The level methods forward composite format strings with their arguments.
 * Exception flattens an exception and its inner chain into a single Debug entry.
 */
using System;
using System.Reflection;
using System.Text;
using log4net;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Log functionality.
    /// </summary>
    public sealed class Logger
    {
        #region Constructor
        private Logger()
        {
            // The logger is named after the executing assembly's simple name, so log4net
            // configuration matches on that name.
            string strLoggerName = Assembly.GetExecutingAssembly().GetName().Name;
            m_oLog = LogManager.GetLogger(strLoggerName);
        }
        #endregion
        #region Properties
        public static Logger Instance {
            get { return msro_oLazyInitializer.Value; }
        }
        #endregion
        #region Public methods
        public void Debug(string p_strMessage, params object[] p_oParameters)
        {
            m_oLog.DebugFormat(p_strMessage, p_oParameters);
        }

        public void Info(string p_strMessage, params object[] p_oParameters)
        {
            m_oLog.InfoFormat(p_strMessage, p_oParameters);
        }

        public void Warning(string p_strMessage, params object[] p_oParameters)
        {
            m_oLog.WarnFormat(p_strMessage, p_oParameters);
        }

        public void Error(string p_strMessage, params object[] p_oParameters)
        {
            m_oLog.ErrorFormat(p_strMessage, p_oParameters);        
        }

        public void Exception(Exception p_oException)
        {
            var strBuilder = new StringBuilder();
            // Walks from the outer exception inward, appending the message, source, target site
            // and stack trace for each level.
            for (var l_oEx = p_oException; l_oEx != null; l_oEx = l_oEx.InnerException) {
                strBuilder.AppendLine(l_oEx.Message);
                strBuilder.AppendLine("Source: " + l_oEx.Source);
                strBuilder.AppendLine("TargetSite: " + l_oEx.TargetSite);
                strBuilder.AppendLine("StackTrace:" + Environment.NewLine + l_oEx.StackTrace);
            }
            // Written at Debug level, so the details appear only when debug logging is enabled.
            m_oLog.DebugFormat(strBuilder.ToString());
        }

        #endregion
        #region Members
        private readonly ILog m_oLog;
        /// <summary>
        /// Lazy's default mode is thread-safe and creates the single instance on first access to
        /// Instance.
        /// </summary>
        readonly static Lazy<Logger> msro_oLazyInitializer = new Lazy<Logger>(() => { return new Logger(); });
        #endregion
    }
}
