/*
 * Gives the process one log4net logger named after this assembly, created on first access to
 * Instance. Level methods pass a format string and its arguments straight to log4net, and
 * Exception flattens an exception chain into one error entry.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text;

using log4net;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary
{
    [ExcludeFromCodeCoverage]
    internal sealed class Logger
    {
        /// <summary>
        /// Lazy in its default mode is thread-safe, so concurrent first calls to Instance still
        /// create a single Logger.
        /// </summary>
        private static readonly Lazy<Logger> msro_oLazyInitializer = new Lazy<Logger>(() => new Logger());

        private readonly ILog m_oLog;

        private Logger()
        {
            var pname = Assembly.GetExecutingAssembly().GetName().Name;
            m_oLog = LogManager.GetLogger(pname);
        }

        public static Logger Instance => msro_oLazyInitializer.Value;

        /// <summary>
        /// The message is a composite format string whose {0}, {1} placeholders are filled from the
        /// parameters.
        /// </summary>
        public void Debug(string p_strMessage, params object[] p_oParameters) => m_oLog.DebugFormat(p_strMessage, p_oParameters);

        public void Info(string p_strMessage, params object[] p_oParameters) => m_oLog.InfoFormat(p_strMessage, p_oParameters);

        public void Warning(string p_strMessage, params object[] p_oParameters) => m_oLog.WarnFormat(p_strMessage, p_oParameters);

        public void Error(string p_strMessage, params object[] p_oParameters) => m_oLog.ErrorFormat(p_strMessage, p_oParameters);

        public void Exception(Exception p_oException)
        {
            var msgbuilder = new StringBuilder();

            // Walks from the outer exception through each InnerException until null, writing one
            // block per level, so a two-deep chain gives two blocks.
            for (var localex = p_oException; localex != null; localex = localex.InnerException)
            {
                msgbuilder.AppendLine($"{localex.Message}");
                msgbuilder.AppendLine($"Source: {localex.Source}");
                msgbuilder.AppendLine($"TargetSite: {localex.TargetSite}");
                msgbuilder.AppendLine($"StackTrace:{Environment.NewLine}{localex.StackTrace}");
            }

            m_oLog.ErrorFormat(msgbuilder.ToString());
        }
    }
}
