using log4net;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Framework.Conversion;
using MIMENIX.Scans.Adapter;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using MIMENIXDefinesTlb51;
using MIMENIXScansLib59;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// Static helpers shared by the export converters; the string extension methods convert between
    /// the store form, which always uses "." as decimal separator, and the culture-dependent UI
    /// form.
    /// </summary>
    public static class ConverterUtilities
    {
        /// <summary>
        /// The logging helper variable.
        /// </summary>
        private static readonly ILog msro_oLogger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This method converts a given DateTime to an ISO8601 string.
        /// </summary>
        /// <param name="p_oDateTime">A DateTime to convert.</param>
        /// <returns>The given DateTime as a ISO8601 string.</returns>
        public static string GetDateTimeAsISO8601String(DateTime p_oDateTime)
        {
            // The offset is taken from the DateTime's Kind, so Local and Unspecified values get
            // the machine's local offset and Utc values get +00:00; the "o" format keeps that
            // offset in the text.
            DateTimeOffset timeOffset = new DateTimeOffset(p_oDateTime);
            return timeOffset.ToString("o");
        }

        /// <summary>
        /// This method converts a given DateTime in a string format to an ISO8601 string.
        /// </summary>
        /// <param name="p_strDateTime">A DateTime in a string format to convert.</param>
        /// <returns>The given DateTime as a ISO8601 string.</returns>
        public static string GetDateTimeAsISO8601String(string p_strDateTime)
        {
            // Convert.ToDateTime parses with the current thread culture, so the same text can give
            // different dates on different machines; a null string yields DateTime.MinValue rather
            // than an exception.
            DateTimeOffset timeOffset = new DateTimeOffset(Convert.ToDateTime(p_strDateTime));
            return timeOffset.ToString("o");
        }

        /// <summary>
        /// This method converts a given DateTime in a string format to an ISO8601 dotnet datetime.
        /// </summary>
        /// <param name="p_strDateTime">A DateTime in a string format to convert.</param>
        /// <returns>The given DateTime as a ISO8601dotnet datetime.</returns>
        public static DateTime GetDateTimeAsISO8601(string p_strDateTime)
        {
            // Returns the DateTime part of the offset, so the result is the parsed value again and
            // no time zone shift is applied.
            DateTimeOffset timeOffset = new DateTimeOffset(Convert.ToDateTime(p_strDateTime));
            return timeOffset.DateTime;
        }

        /// <summary>
        /// This method convertes the data type name to a id reference string.
        /// </summary>
        /// <param name="p_strDataTypeName">The name of the data type.</param>
        /// <param name="p_strProtocol">The name of the protocol.</param>
        /// <returns></returns>
        public static string CreateDataTypeRef(string p_strDataTypeName, string p_strProtocol = null)
        {
            // Spaces and dots are removed and the result is lowercased, so for example "Dose Rate
            // 1.0" with protocol "TG 51" becomes "doserate10_tg51".
            if (string.IsNullOrWhiteSpace(p_strProtocol))
                return p_strDataTypeName.Replace(" ", string.Empty).Replace(".", string.Empty).ToLower();

            return string.Format("{0}_{1}",
                p_strDataTypeName.Replace(" ", string.Empty).Replace(".", string.Empty).ToLower(),
                p_strProtocol.Replace(" ", string.Empty).ToLower());
        }

        /// <summary>
        /// This method converts a field size widht and length to a string value.
        /// </summary>
        /// <param name="p_fFieldWidth">The field size width value.</param>
        /// <param name="p_fFieldLength">The field size length value.</param>
        /// <returns>p_fFieldWidth and p_fFieldLength as a string concated by 'x'</returns>
        public static string FieldSizeWidthAndLengthToStringValue(float p_fFieldWidth, float p_fFieldLength)
        {
            // A fresh NumberFormatInfo is used so the output does not depend on the UI culture;
            // the group separator stays "," and would appear for values of 1000 or more.
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalDigits = 1;
            nfi.NumberDecimalSeparator = ".";
            // Inputs are divided by ten, so 100 and 200 become "10.0x20.0".
            float width = p_fFieldWidth / 10;
            float length = p_fFieldLength / 10;
            return string.Format(nfi, "{0:N}x{1:N}", width, length);
        }

        /// <summary>
        /// This method gets from a given p_oMIMENIXScans object the opened profile depending on the UI setting value in %, type, and position in Base64 strings.
        /// </summary>
        /// <param name="p_oMIMENIXScans">The given p_oMIMENIXScans object.</param>
        /// <param name="p_dOffsetPosition">The UI setting value to select the profile.</param>
        /// <param name="p_eProfileDirection">The UI setting profile direction type to select the profile.</param>
        /// <param name="p_strValuesAsBase64">The value as Base64 string output.</param>
        /// <param name="p_strPositionsAsBase64">The position as Base64 string output.</param>
        public static void GetValueAndPositionFromMIMENIXScanInBase64(ELLETRAScans p_oMIMENIXScans, double p_dOffsetPosition, mimenixDetectorProfileDirections p_eProfileDirection, out string p_strValuesAsBase64, out string p_strPositionsAsBase64)
        {
            IList<double> lstPositions = new List<double>();
            IList<double> lstValues = new List<double>();
            // Both lists are filled together and stay index-aligned; on any failure both come back
            // empty, so both Base64 strings then encode zero bytes.
            GetValueAndPositionFromMIMENIXScan(p_oMIMENIXScans, p_dOffsetPosition, p_eProfileDirection, ref lstValues, ref lstPositions);
            p_strValuesAsBase64 = ConvertDoubleListToBase64String(lstValues);
            p_strPositionsAsBase64 = ConvertDoubleListToBase64String(lstPositions);
        }

        /// <summary>
        /// This method converts a given list of valus of type double to a base64 string.
        /// </summary>
        /// <param name="p_oValues">The given values of type doube.</param>
        /// <returns>A base64 string of type string.</returns>
        public static string ConvertDoubleListToBase64String(IList<double> p_oValues)
        {
            // The bytes are the raw in-memory doubles, eight bytes each in machine byte order, so
            // the reader must decode with ByteArrayToDouble or an equivalent eight-byte layout.
            double[] dblValuesArray = p_oValues.ToArray();
            var len = Buffer.ByteLength(dblValuesArray);
            var bytArray = new byte[len];
            Buffer.BlockCopy(dblValuesArray, 0, bytArray, 0, len);
            return Convert.ToBase64String(bytArray);
        }

        /// <summary>
        /// This method gets from a given p_oMIMENIXScans object the opened profile depending on the UI setting value in % and type.
        /// </summary>
        /// <param name="p_oMIMENIXScans">The given p_oMIMENIXScans object.</param>
        /// <param name="p_dOffsetPosition">The UI setting value to select the profile.</param>
        /// <param name="p_eProfileDirection">The UI setting profile direction type to select the profile.</param>
        /// <param name="p_lstValues">The values output.</param>
        /// <param name="p_lstPositions">The positions output.</param>
        public static void GetValueAndPositionFromMIMENIXScan(ELLETRAScans p_oMIMENIXScans, double p_dOffsetPosition, mimenixDetectorProfileDirections p_eProfileDirection, ref IList<double> p_lstValues, ref IList<double> p_lstPositions)
        {
            // The lists are cleared first so that returning early on missing profile data leaves
            // them empty instead of holding earlier results.
            p_lstPositions.Clear();
            p_lstValues.Clear();
            try
            {
                ScansAdapter oAdapter = new ScansAdapter(p_oMIMENIXScans);
                // The offset is narrowed to float to match the adapter signature, so precision
                // beyond float is lost when selecting the profile.
                IProfileData oProfileData = oAdapter.GetProfileData(p_eProfileDirection, (float)p_dOffsetPosition);

                if (oProfileData == null)
                    return;

                foreach (IPointData oPointData in oProfileData)
                {
                    // Only measured points are kept; interpolated points are dropped, so the
                    // output can have fewer points than the profile.
                    if (!oPointData.IsInterpolated)
                    {
                        p_lstPositions.Add(oPointData.Position);
                        p_lstValues.Add(oPointData.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; callers learn of a failure only by getting
                // empty lists.
                msro_oLogger.Error(Resource.LOGERROR_ExtractingProfile, ex);
                // Points added before the exception are removed so that a half-read profile is
                // never returned.
                p_lstPositions.Clear();
                p_lstValues.Clear();
            }
        }

        /// <summary>
        /// This method converts a given value of type double in a string to Base64 string.
        /// </summary>
        /// <param name="p_strValue">The value as double in a sting format to convert in Base64 string.</param>
        /// <returns></returns>
        public static string ConvertDoubleValueToBase64(string p_strValue)
        {
            NumberFormatInfo nfi = new NumberFormatInfo { NumberDecimalSeparator = "." };
            // Parsing uses "." as decimal separator whatever the UI culture is; invalid input
            // throws FormatException.
            double dVal = double.Parse(p_strValue, nfi);
            return Convert.ToBase64String(DoubleToByteArray(new List<double>() { dVal }));
        }

        /// <summary>
        /// This method converts a given value of type long in a string to Base64 string.
        /// </summary>
        /// <param name="p_strValue">The value as long in a sting format to convert in Base64 string.</param>
        /// <returns></returns>
        public static string ConvertLongValueToBase64(string p_strValue)
        {
            NumberFormatInfo nfi = new NumberFormatInfo { NumberDecimalSeparator = "." };
            // The text is parsed as int and then widened to long, so values outside the int range
            // throw OverflowException even though eight bytes are written.
            long lVal = int.Parse(p_strValue, nfi);
            return Convert.ToBase64String(LongToByteArray(new List<long>() { lVal }));
        }

        /// <summary>
        /// Convert long value string to byte array.
        /// </summary>
        /// <param name="p_strValue">Value that is supposed to be converted.</param>
        /// <returns>BytearrayRepresentation of string</returns>
        public static byte[] ConvertLongValueToByteArray(string p_strValue)
        {
            NumberFormatInfo nfi = new NumberFormatInfo { NumberDecimalSeparator = "." };
            // Same int parse as ConvertLongValueToBase64, so the byte array always holds exactly
            // one eight-byte value.
            long lVal = int.Parse(p_strValue, nfi);
            return LongToByteArray(new List<long>() { lVal });
        }

        /// <summary>
        /// This method converts a given value of type string in a string to Base64 string.
        /// </summary>
        /// <param name="p_strValue">The value as a string in a string format to convert in Base64 string.</param>
        /// <returns></returns>
        public static string ConvertStringValueToBase64(string p_strValue)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(p_strValue));
        }

        /// <summary>
        /// This method converts a given byte array to an IEnumerable of long.
        /// </summary>
        /// <param name="p_arrBytes">The given byte array.</param>
        /// <returns>IEnumerable of long.</returns>
        public static IEnumerable<long> ByteArrayToLong(byte[] p_arrBytes)
        {
            if (p_arrBytes == null)
                return null;

            // The length is rounded down to whole eight-byte values, but the copy uses the full
            // byte count, so a length that is not a multiple of eight makes BlockCopy throw.
            long[] dest = new long[p_arrBytes.Length / 8];
            Buffer.BlockCopy(p_arrBytes, 0, dest, 0, p_arrBytes.Length);
            return dest.ToList();
        }

        /// <summary>
        /// This method converts a given byte array to an IEnumerable of double.
        /// </summary>
        /// <param name="p_arrBytes">The given byte array.</param>
        /// <returns>IEnumerable of double.</returns>
        public static IEnumerable<double> ByteArrayToDouble(byte[] p_arrBytes)
        {
            if (p_arrBytes == null)
                return null;

            // As in ByteArrayToLong, the input length must be a multiple of eight or BlockCopy
            // throws.
            double[] dest = new double[p_arrBytes.Length / 8];
            Buffer.BlockCopy(p_arrBytes, 0, dest, 0, p_arrBytes.Length);
            return dest.ToList();
        }

        /// <summary>
        /// This method executes the delegates of the UI thread pricessing queue until the background queue is empty.
        /// </summary>
        public static void UiInvoke()
        {
            // Invoking an empty delegate at Background priority blocks until all queued work of
            // higher priority has run, which lets the UI redraw during long operations; it does
            // nothing when no WPF application is running. Without WPF loaded there is none, and the
            // WPF part stays in its own method so that it is only compiled where WPF exists.
            if (AppDomain.CurrentDomain.GetAssemblies().Any(x => x.GetName().Name == "PresentationFramework"))
                UiInvokeOnApplication();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void UiInvokeOnApplication()
        {
            if (Application.Current != null)
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
        }

        public static string FirstCharToUpper(string p_strInput)
        {
            // Returns null rather than the input for null, empty or whitespace-only text.
            if (string.IsNullOrWhiteSpace(p_strInput))
                return null;

            return p_strInput.First().ToString(CultureInfo.InvariantCulture).ToUpper() + p_strInput.Substring(1);
        }

        /// <summary>
        /// Read file into ByteArray
        /// </summary>
        /// <param name="p_strFileName">Name of the file.</param>
        /// <returns>ByteArrayRepersentation of the File</returns>
        public static byte[] ReadFileIntoByteArray(string p_strFileName)
        {
            byte[] bFile;

            // A single Read call is assumed to fill the buffer; files larger than int.MaxValue
            // bytes do not fit in the cast length.
            using (FileStream fsFile = File.Open(p_strFileName, FileMode.Open, FileAccess.Read))
            {
                bFile = new byte[fsFile.Length];
                fsFile.Read(bFile, 0, (int)fsFile.Length);
            }
            return bFile;
        }

        /// <summary>
        /// This methdo converts a modality string from the store (database) to a UI representation modalitiy string.
        /// </summary>
        /// <param name="p_strModality">A store modality string.</param>
        /// <returns>A UI representation modality string.</returns>
        public static string ModalityStoreStringToDisplayString(this string p_strModality)
        {
            // Comparison is exact and case-sensitive; unknown strings are returned as they are, so
            // the display text then equals the stored text.
            if (p_strModality == Modality.EPID.ToString())
                return Modality.EPID.GetDisplayName();
            if (p_strModality == Modality.CT.ToString())
                return Modality.CT.GetDisplayName();
            if (p_strModality == Modality.CBCT.ToString())
                return Modality.CBCT.GetDisplayName();
            if (p_strModality == Modality.KDK.ToString())
                return Modality.KDK.GetDisplayName();
            if (p_strModality == Modality.RadFluDent.ToString())
                return Modality.RadFluDent.GetDisplayName();
            if (p_strModality == Modality.MR.ToString())
                return Modality.MR.GetDisplayName();
            if (p_strModality == Modality.DentPan.ToString())
                return Modality.DentPan.GetDisplayName();
            if (p_strModality == Modality.Photons.ToString())
                return Modality.Photons.GetDisplayName();
            if (p_strModality == Modality.Protons.ToString())
                return Modality.Protons.GetDisplayName();
            if (p_strModality == Modality.XRAY.ToString())
                return Modality.XRAY.GetDisplayName();
            if (p_strModality == Modality.Electrons.ToString())
                return Modality.Electrons.GetDisplayName();

            return p_strModality;
        }

        /// <summary>
        /// This methdo converts a modality string from the UI to a store (database) representation modalitiy string.
        /// </summary>
        /// <param name="p_strModality">A UI modality string.</param>
        /// <returns>A store representation modality string.</returns>
        public static string ModalityDisplayStringToStoreString(this string p_strModality)
        {
            // Unlike the reverse mapping, an unknown display string yields null instead of the
            // input.
            if (p_strModality == Modality.EPID.GetDisplayName())
                return Modality.EPID.ToString();
            if (p_strModality == Modality.CT.GetDisplayName())
                return Modality.CT.ToString();
            if (p_strModality == Modality.CBCT.GetDisplayName())
                return Modality.CBCT.ToString();
            if (p_strModality == Modality.KDK.GetDisplayName())
                return Modality.KDK.ToString();
            if (p_strModality == Modality.RadFluDent.GetDisplayName())
                return Modality.RadFluDent.ToString();
            if (p_strModality == Modality.MR.GetDisplayName())
                return Modality.MR.ToString();
            if (p_strModality == Modality.DentPan.GetDisplayName())
                return Modality.DentPan.ToString();
            if (p_strModality == Modality.Photons.GetDisplayName())
                return Modality.Photons.ToString();
            if (p_strModality == Modality.Protons.GetDisplayName())
                return Modality.Protons.ToString();
            if (p_strModality == Modality.XRAY.GetDisplayName())
                return Modality.XRAY.ToString();
            if (p_strModality == Modality.Electrons.GetDisplayName())
                return Modality.Electrons.ToString();

            return null;
        }

        /// <summary>
        /// This method converts the double string value from the UI to its store representation.
        /// </summary>
        /// <param name="p_strValue">The value as double string from the UI.</param>
        /// <param name="p_oCultureInfo">The current culture from the UI.</param>
        /// <returns>The store value as string representation.</returns>
        public static string DoubleDisplayStringToStoreString(this string p_strValue, CultureInfo p_oCultureInfo)
        {
            if (string.IsNullOrWhiteSpace(p_strValue) || p_oCultureInfo == null)
                return null;

            // German and English formats are tried besides the UI culture, so both "1,5" and "1.5"
            // are accepted whatever the UI language is.
            CultureInfo iteInfo = CultureInfo.GetCultureInfoByIetfLanguageTag("de");
            CultureInfo uteInfo = CultureInfo.GetCultureInfoByIetfLanguageTag("en");

            if (!double.TryParse(p_strValue.Trim(), NumberStyles.Float, iteInfo.NumberFormat, out _) &&
                !double.TryParse(p_strValue.Trim(), NumberStyles.Float, uteInfo.NumberFormat, out _) &&
                !double.TryParse(p_strValue.Trim(), NumberStyles.Float, p_oCultureInfo.NumberFormat, out _))
            {
                return null;
            }
            else
            {
                // Every separator is turned into ".", so a German "1,5" is stored as "1.5"; group
                // separators are replaced too, so "1,000.5" gives "1.000.5".
                return p_strValue.Replace(iteInfo.NumberFormat.NumberDecimalSeparator, ".").Trim().Replace(uteInfo.NumberFormat.NumberDecimalSeparator, ".").Trim().Replace(p_oCultureInfo.NumberFormat.NumberDecimalSeparator, ".").Trim();
            }
        }

        /// <summary>
        /// Checks the double input of the UI.
        /// </summary>
        /// <param name="p_strValue">The value of the input.</param>
        /// <param name="p_oCultureInfo">The culture information.</param>
        /// <returns>True if the input is valid, otherwise false.</returns>
        public static bool CheckDoubleInput(this string p_strValue, CultureInfo p_oCultureInfo)
        {
            if (string.IsNullOrWhiteSpace(p_strValue) || p_oCultureInfo == null)
                return false;

            CultureInfo iteInfo = CultureInfo.GetCultureInfoByIetfLanguageTag("de");
            CultureInfo uteInfo = CultureInfo.GetCultureInfoByIetfLanguageTag("en");

            if (!double.TryParse(p_strValue.Trim(), NumberStyles.Float, iteInfo.NumberFormat, out _) &&
                !double.TryParse(p_strValue.Trim(), NumberStyles.Float, uteInfo.NumberFormat, out _) &&
                !double.TryParse(p_strValue.Trim(), NumberStyles.Float, p_oCultureInfo.NumberFormat, out _))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the integer input of the UI.
        /// </summary>
        /// <param name="p_strValue">The value of the input.</param>
        /// <param name="p_oCultureInfo">The culture information.</param>
        /// <returns>True if the input is valid, otherwise false.</returns>
        public static bool CheckLongInput(this string p_strValue, CultureInfo p_oCultureInfo)
        {
            if (string.IsNullOrWhiteSpace(p_strValue) || p_oCultureInfo == null)
                return false;

            // Only the UI culture is used here, and values outside the int range fail even though
            // the method name says long.
            if (!int.TryParse(p_strValue.Trim(), NumberStyles.Integer, p_oCultureInfo.NumberFormat, out _))
                return false;

            return true;
        }

        /// <summary>
        /// This method convertes a given double string value to it's for the UI needed representation.
        /// </summary>
        /// <param name="p_strValue">The double string value to convert.</param>
        /// <param name="p_oCultureInfo">The current culture of the UI.</param>
        /// <param name="p_iPrecision">The displayed precision.</param>
        /// <returns>The for the UI needed string value of the double value.</returns>
        public static string DoubleStoreStringToDisplayString(this string p_strValue, CultureInfo p_oCultureInfo, int? p_iPrecision = null)
        {
            if (string.IsNullOrWhiteSpace(p_strValue) || p_oCultureInfo == null)
                return null;

            NumberFormatInfo nfiStore = new NumberFormatInfo();
            nfiStore.NumberDecimalSeparator = ".";

            double dVal;
            // Store text must use "."; the precision defaults to three decimals when none is
            // given.
            if (!double.TryParse(p_strValue.Trim(), NumberStyles.Float, nfiStore, out dVal))
                return null;

            if (p_iPrecision.HasValue)
            {
                return BaseTypes.ToString(dVal, p_oCultureInfo.NumberFormat.NumberDecimalSeparator, p_iPrecision.Value);
            }
            else
            {
                return BaseTypes.ToString(dVal, p_oCultureInfo.NumberFormat.NumberDecimalSeparator, 3);
            }
        }

        /// <summary>
        /// Converts the double string input from the UI to a culture depending display string.
        /// </summary>
        /// <param name="p_strValue">The value of the UI double string input.</param>
        /// <param name="p_oCultureInfo">The current culture info for ths UI.</param>
        /// <param name="p_iPrecision">The precision for the cultural display.</param>
        /// <returns>The cultural depending double display string or null if the p_strValue can't be converted.</returns>
        public static string DoubleDisplayToLanguageSpecificDisplay(this string p_strValue, CultureInfo p_oCultureInfo, int? p_iPrecision = null)
        {
            if (!CheckDoubleInput(p_strValue, p_oCultureInfo))
                return null;

            double dVal;
            // Both "." and "," are first mapped to the UI separator, so "1.5" and "1,5" both parse
            // the same in any culture.
            if (double.TryParse(p_strValue.Replace(".", p_oCultureInfo.NumberFormat.NumberDecimalSeparator).Replace(",", p_oCultureInfo.NumberFormat.NumberDecimalSeparator).Trim(), NumberStyles.Float, p_oCultureInfo.NumberFormat, out dVal))
            {
                if (p_iPrecision.HasValue)
                {
                    return BaseTypes.ToString(dVal, p_oCultureInfo.NumberFormat.NumberDecimalSeparator, p_iPrecision.Value);
                }
                else
                {
                    return BaseTypes.ToString(dVal, p_oCultureInfo.NumberFormat.NumberDecimalSeparator, 3);
                }
            }
            return null;
        }

        /// <summary>
        /// This method convertes a given fieldsize string value from the UI to its store representation.
        /// </summary>
        /// <param name="p_strValue">The fieldsize string value to convert.</param>
        /// <param name="p_oCultureInfo">The current culture of the UI.</param>
        /// <returns>The store string value of the fieldsize value.</returns>
        public static string FieldSizeDisplayStringToStoreString(this string p_strValue, CultureInfo p_oCultureInfo)
        {
            // The check guarantees exactly two parts separated by a lowercase "x", so the indexing
            // below cannot go out of range.
            if (!CheckFieldSizeInput(p_strValue, p_oCultureInfo))
                return null;

            string[] splittedValue = p_strValue?.Split('x');

            CultureInfo iteInfo = CultureInfo.GetCultureInfoByIetfLanguageTag("de");
            CultureInfo uteInfo = CultureInfo.GetCultureInfoByIetfLanguageTag("en");

            if (!double.TryParse(splittedValue[0].Trim(), NumberStyles.Float, iteInfo.NumberFormat, out _) &&
                !double.TryParse(splittedValue[0].Trim(), NumberStyles.Float, uteInfo.NumberFormat, out _) &&
                !double.TryParse(splittedValue[0].Trim(), NumberStyles.Float, p_oCultureInfo.NumberFormat, out _))
            {
                return null;
            }

            if (!double.TryParse(splittedValue[1].Trim(), NumberStyles.Float, iteInfo.NumberFormat, out _) &&
                !double.TryParse(splittedValue[1].Trim(), NumberStyles.Float, uteInfo.NumberFormat, out _) &&
                !double.TryParse(splittedValue[1].Trim(), NumberStyles.Float, p_oCultureInfo.NumberFormat, out _))
            {
                return null;
            }

            // Separators are mapped to the UI culture's separator before parsing and the result is
            // written with "." and one decimal, for example German "10,5x20" becomes "10.5x20.0".
            string strWidth = splittedValue[0].Replace(iteInfo.NumberFormat.NumberDecimalSeparator, p_oCultureInfo.NumberFormat.NumberDecimalSeparator).Replace(uteInfo.NumberFormat.NumberDecimalSeparator, p_oCultureInfo.NumberFormat.NumberDecimalSeparator);
            string strLength = splittedValue[1].Replace(iteInfo.NumberFormat.NumberDecimalSeparator, p_oCultureInfo.NumberFormat.NumberDecimalSeparator).Replace(uteInfo.NumberFormat.NumberDecimalSeparator, p_oCultureInfo.NumberFormat.NumberDecimalSeparator);
            double.TryParse(strWidth, NumberStyles.Float, p_oCultureInfo.NumberFormat, out double width);
            double.TryParse(strLength, NumberStyles.Float, p_oCultureInfo.NumberFormat, out double length);
            return $"{BaseTypes.ToString(width, ".", 1)}x{BaseTypes.ToString(length, ".", 1)}";
        }

        /// <summary>
        /// Checks the fieldsize input.
        /// </summary>
        /// <param name="p_strValue">The value of the input.</param>
        /// <param name="p_oCultureInfo">The culture information.</param>
        /// <returns>True if the input is valid, otherwise false.</returns>
        public static bool CheckFieldSizeInput(this string p_strValue, CultureInfo p_oCultureInfo)
        {
            if (string.IsNullOrWhiteSpace(p_strValue) || p_oCultureInfo == null)
                return false;

            string[] splittedValue = p_strValue.Split('x');

            if (splittedValue.Length != 2)
                return false;

            CultureInfo iteInfo = CultureInfo.GetCultureInfoByIetfLanguageTag("de");
            CultureInfo uteInfo = CultureInfo.GetCultureInfoByIetfLanguageTag("en");

            if (!double.TryParse(splittedValue[0].Trim(), NumberStyles.Float, iteInfo.NumberFormat, out _) &&
                !double.TryParse(splittedValue[0].Trim(), NumberStyles.Float, uteInfo.NumberFormat, out _) &&
                !double.TryParse(splittedValue[0].Trim(), NumberStyles.Float, p_oCultureInfo.NumberFormat, out _))
            {
                return false;
            }

            if (!double.TryParse(splittedValue[1].Trim(), NumberStyles.Float, iteInfo.NumberFormat, out _) &&
                !double.TryParse(splittedValue[1].Trim(), NumberStyles.Float, uteInfo.NumberFormat, out _) &&
                !double.TryParse(splittedValue[1].Trim(), NumberStyles.Float, p_oCultureInfo.NumberFormat, out _))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the boolean input of the UI.
        /// </summary>
        /// <param name="p_strValue">The value of the input.</param>
        /// <returns>True if the input is valid, otherwise false.</returns>
        public static bool CheckBooleanInput(this string p_strValue)
        {
            if (string.IsNullOrWhiteSpace(p_strValue))
                return false;

            return p_strValue == bool.TrueString || p_strValue == false.ToString();
        }

        /// <summary>
        /// This method convertes a given fieldsize string value from the store to it's for the UI needed representation.
        /// </summary>
        /// <param name="p_strValue">The fieldsize string value from the store to convert.</param>
        /// <param name="p_oCultureInfo">The current culture of the UI.</param>
        /// <returns>The for the UI needed string value of the fieldsize value.</returns>
        public static string FieldSizeStoreStringToDisplayString(this string p_strValue, CultureInfo p_oCultureInfo)
        {
            if (string.IsNullOrWhiteSpace(p_strValue) || p_oCultureInfo == null)
                return null;

            NumberFormatInfo nfiStore = new NumberFormatInfo();
            nfiStore.NumberDecimalSeparator = ".";

            string[] splittedValue = p_strValue.Split('x');

            if (splittedValue == null || splittedValue.Length != 2)
                return null;

            // Both parts must parse with "." before any culture mapping, otherwise null is
            // returned.
            if (!double.TryParse(splittedValue[0].Trim(), NumberStyles.Float, nfiStore, out double _) ||
                !double.TryParse(splittedValue[1].Trim(), NumberStyles.Float, nfiStore, out double _))
            {
                return null;
            }

            string strWidth = splittedValue[0].Replace(".", p_oCultureInfo.NumberFormat.NumberDecimalSeparator);
            string strLength = splittedValue[1].Replace(".", p_oCultureInfo.NumberFormat.NumberDecimalSeparator);
            double.TryParse(strWidth, NumberStyles.Float, p_oCultureInfo.NumberFormat, out double width);
            double.TryParse(strLength, NumberStyles.Float, p_oCultureInfo.NumberFormat, out double length);
            // The "##.0" format always prints one decimal and drops a leading zero, so 0.5 shows
            // as ".5" and 10 as "10.0".
            return $"{width.ToString("##.0", p_oCultureInfo.NumberFormat)}x{length.ToString("##.0", p_oCultureInfo.NumberFormat)}";
        }

        /// <summary>
        /// Converts the fieldsize string input from the UI to a culture depending display string.
        /// </summary>
        /// <param name="p_strValue">The value of the UI fieldsize string input.</param>
        /// <param name="p_oCultureInfo">The current culture info for ths UI.</param>
        /// <returns>The cultural depending double display string or null if the p_strValue can't be converted.</returns>
        public static string FieldSizeDisplayToLanguageSpecificDisplay(this string p_strValue, CultureInfo p_oCultureInfo)
        {
            if (!CheckFieldSizeInput(p_strValue, p_oCultureInfo))
                return null;

            NumberFormatInfo nfiStore = new NumberFormatInfo();
            nfiStore.NumberDecimalSeparator = ".";

            string[] splittedValue = p_strValue.Split('x');
            // As in DoubleDisplayToLanguageSpecificDisplay, both "." and "," become the UI
            // separator before parsing.
            string strWidth = splittedValue[0].Replace(".", p_oCultureInfo.NumberFormat.NumberDecimalSeparator).Replace(",", p_oCultureInfo.NumberFormat.NumberDecimalSeparator);
            string strLength = splittedValue[1].Replace(".", p_oCultureInfo.NumberFormat.NumberDecimalSeparator).Replace(",", p_oCultureInfo.NumberFormat.NumberDecimalSeparator);
            double.TryParse(strWidth, NumberStyles.Float, p_oCultureInfo.NumberFormat, out double width);
            double.TryParse(strLength, NumberStyles.Float, p_oCultureInfo.NumberFormat, out double length);
            return $"{width.ToString("##.0", p_oCultureInfo.NumberFormat)}x{length.ToString("##.0", p_oCultureInfo.NumberFormat)}";
        }

        /// <summary>
        /// This method gets the scan device for dipaly in the UI.
        /// </summary>
        /// <param name="p_oScanDevice">A device for getting a display text.</param>
        /// <returns>A display text string.</returns>
        public static string GetScanDeviceForDisplay(this mimenixScanDevice p_oScanDevice)
        {
            // A new scans object is created on each call only to look up the device description
            // text.
            MIMENIXScansClass oMIMENIXScans = new MIMENIXScansClass
            {
                Password = "YOUR_SDK_PASSWORD"
            };
            oMIMENIXScans.GetScanDeviceText(p_oScanDevice, out string DeviceDescription);
            return DeviceDescription;
        }

        /// <summary>
        /// This method converts a given values of type IEnumerable of double to a byte array.
        /// </summary>
        /// <param name="p_oValues">The given values of type IEnumerable of double.</param>
        /// <returns></returns>
        private static byte[] DoubleToByteArray(IEnumerable<double> p_oValues)
        {
            if (p_oValues == null)
                return null;

            double[] lstValues = p_oValues.ToArray();
            // Eight bytes per value; an empty sequence gives an empty array, which encodes to an
            // empty Base64 string.
            var bytArray = new byte[lstValues.Length * 8];
            Buffer.BlockCopy(lstValues, 0, bytArray, 0, bytArray.Length);
            return bytArray;
        }

        /// <summary>
        /// This method converts a given values of type IEnumerable of long to a byte array.
        /// </summary>
        /// <param name="p_oValues">The given values of type IEnumerable of long.</param>
        /// <returns></returns>
        private static byte[] LongToByteArray(IEnumerable<long> p_oValues)
        {
            if (p_oValues == null)
                return null;

            long[] lstValues = p_oValues.ToArray();
            var bytArray = new byte[lstValues.Length * 8];
            Buffer.BlockCopy(lstValues, 0, bytArray, 0, bytArray.Length);
            return bytArray;
        }
    }
}
