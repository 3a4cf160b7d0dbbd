/*
 * Wraps one log4net logger, named after the executing assembly, behind a lazily created single
 * instance. Each level method hands its format string and arguments to the matching log4net format
 * call.
 */
using log4net;
using System;
using System.Reflection;
using System.Text;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg
{
   internal sealed class Logger
   {
      /// <summary>
      /// The first read of Instance runs the private constructor; later reads return that same
      /// object.
      /// </summary>
      public static Logger Instance => LazyInitializer.Value;

      private Logger()
      {
         var strAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
         m_oLog = LogManager.GetLogger(strAssemblyName);
      }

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
         var strDetail = new StringBuilder();
         // Walks from the outer exception through each InnerException until null, so an exception
         // with one inner one yields two blocks of message, source, target site and stack trace.
         for (Exception oCurrException = p_oException; oCurrException != null; oCurrException = oCurrException.InnerException)
         {
            strDetail.AppendLine(oCurrException.Message);
            strDetail.AppendLine("Source: " + oCurrException.Source);
            strDetail.AppendLine("TargetSite: " + oCurrException.TargetSite);
            strDetail.AppendLine("StackTrace:" + Environment.NewLine + oCurrException.StackTrace);
         }
         // The whole chain is written as one error entry rather than one entry per exception.
         m_oLog.ErrorFormat(strDetail.ToString());
      }

      private readonly ILog m_oLog;
      /// <summary>
      /// Lazy in its default thread-safe mode builds the logger once even when several threads ask
      /// at the same time.
      /// </summary>
      private static readonly Lazy<Logger> LazyInitializer = new Lazy<Logger>(() => new Logger());
   }
}
