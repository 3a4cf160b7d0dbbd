/*
 * Turns an exception and its chain of inner exceptions into one string of messages, joined by a
 * separator that defaults to CR LF. It can also extract the low 16 bits of an exception's HRESULT.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.Framework
{
	public class ExceptionHlp
	{
		private const string DEFAULTSEPARATOR = "\r\n";

		public static string GetInnerExceptionMessageStackTrace(Exception p_oException)
		{
			return GetInnerExceptionMessageStackTrace(p_oException, DEFAULTSEPARATOR);
		}

		public static string GetExceptionMessageStackTrace(Exception p_oException)
		{
			return GetExceptionMessageStackTrace(p_oException, DEFAULTSEPARATOR);
		}

		public static string GetExceptionMessageStackTrace(Exception p_oException, string p_strSeparationString)
		{
			string strInformation = string.Empty;

			if (p_oException == null)
			{
				return strInformation;
			}

			// Walks from the outer exception inward and joins only the Message texts, without
			// stack traces; an outer "A" with inner "B" gives "A\r\nB". The separator is added
			// only once the text is non-empty, so an empty first message drops the separator
			// before the next one.
			for (Exception oException = p_oException; oException != null; oException = oException.InnerException)
				strInformation += string.Format("{0}{1}", !string.IsNullOrEmpty(strInformation) ? p_strSeparationString : string.Empty, oException.Message);

			return strInformation;
		}

		public static string GetInnerExceptionMessageStackTrace(Exception p_oException, string p_strSeparationString)
		{
			string strInformation = string.Empty;

			// Skips the outermost exception and returns an empty string when there is no inner
			// exception.
			if (p_oException == null || p_oException.InnerException == null)
			{
				return strInformation;
			}

			return GetExceptionMessageStackTrace(p_oException.InnerException, p_strSeparationString);

		}

		public static int GetCodePartFromHResult(Exception p_oException)
		{
			if (p_oException == null)
				return 0;

			// Keeps the low 16 bits of the HRESULT, its code field; for example, 0x80070002 gives
			// 2.
			return (Marshal.GetHRForException(p_oException) & 0xFFFF);
		}
	}
}
