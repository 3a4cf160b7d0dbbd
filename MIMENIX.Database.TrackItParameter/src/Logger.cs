/*
 * Wraps a log4net logger named after this assembly in a singleton that is created lazily. Each
 * level method passes a format string and its arguments to the matching log4net Format call.
 */
using System;
using System.Reflection;
using System.Text;
using log4net;
using log4net.Repository;

namespace MIMENIX.Database.TrackItParameter {
	internal sealed class Logger {
		private readonly ILog m_oLog;
		private static readonly Lazy<Logger> msro_oLazyInitializer = new Lazy<Logger>(() => { return new Logger(); });

		private Logger() {
			string strAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
			// Every Logger call in the assembly writes to this one logger, so the log4net
			// configuration for the assembly name controls all of them.
			m_oLog = LogManager.GetLogger(strAssemblyName);
		}

		public static Logger Instance => msro_oLazyInitializer.Value;

		public void Debug(string p_strMessage, params object[] p_oParameters) {
			m_oLog.DebugFormat(p_strMessage, p_oParameters);
		}

		public void Info(string p_strMessage, params object[] p_oParameters) {
			m_oLog.InfoFormat(p_strMessage, p_oParameters);
		}

		public void Warning(string p_strMessage, params object[] p_oParameters) {
			m_oLog.WarnFormat(p_strMessage, p_oParameters);
		}

		public void Error(string p_strMessage, params object[] p_oParameters) {
			m_oLog.ErrorFormat(p_strMessage, p_oParameters);
		}

		public void Exception(Exception p_oException) {
			var oErrorMessageBuilder = new StringBuilder();
			// Walks from the outer exception through each InnerException and appends the message,
			// source, target site and stack trace, so the whole chain goes into one error entry.
			for (Exception oExceptionIterator = p_oException; oExceptionIterator != null; oExceptionIterator = oExceptionIterator.InnerException) {
				oErrorMessageBuilder.AppendLine(oExceptionIterator.Message);
				oErrorMessageBuilder.AppendLine("Source: " + oExceptionIterator.Source);
				oErrorMessageBuilder.AppendLine("TargetSite: " + oExceptionIterator.TargetSite);
				oErrorMessageBuilder.AppendLine("StackTrace:" + Environment.NewLine + oExceptionIterator.StackTrace);
			}

			m_oLog.ErrorFormat(oErrorMessageBuilder.ToString());
		}
	}
}
