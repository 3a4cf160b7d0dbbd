namespace MIMENIX.Framework.Conversion
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Helper class for basic type conversions
    /// </summary>
    public static class BaseTypes
    {
        /// <summary>
        /// zero based enumeration to select the different formats to format a floating point number in engineering format
        /// </summary>
        public enum mimenixDecimalSeparatorFormat
        {
            /// <summary>
            /// if this value is applied, the decimal separator is always assumed to be dot (if no using number group separator this is unambiguous)
            /// </summary>
            EnglishDecimalSeparator,

            /// <summary>
            /// if this format is applied, the local format for the decimal separator is used
            /// </summary>
            LocalDecimalSeparator
        }

        /// <summary>
        /// Will convert a integer value to bool.
        /// </summary>
        /// <param name="p_iVal">value to convert</param>
        /// <returns>true if integer is one, otherwise false</returns>
        public static bool ToBool(int p_iVal)
        {
            // Only 1 maps to true; 0, 2 and negative values give false.
            return p_iVal == 1;
        }

        /// <summary>
        /// Converts string to double.
        /// </summary>
        /// <param name="p_strNumber">Number to convert</param>
        /// <returns>converted double value</returns>
        public static double ToDouble(this string p_strNumber)
        {
            try
            {
                // Both comma and dot become the local decimal separator, so a group separator
                // turns into a second decimal separator. Example: "1,234.5" gets two separators
                // and fails, then ArgumentException.
                p_strNumber = p_strNumber.Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                p_strNumber = p_strNumber.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                // Parses with the current culture.
                return Convert.ToDouble(p_strNumber);
            }
            catch (Exception e)
            {
                // The message shows the string after the separators were replaced, not the text
                // passed in.
                throw new ArgumentException(string.Format("Unable to convert {0} to a double value.", p_strNumber), e);
            }
        }

        /// <summary>
        /// Format a code-floating-point in engineering scientific format using dot as decimal separator
        /// </summary>
        /// <param name="p_dValue">The Value to convert</param>
        /// <param name="p_iPrecision">The Precision</param>
        /// <returns>Formatted output string</returns>
        /// <examples>
        /// <ul>
        /// <b>Example for 17bit Precision, dObjectResponseValue = 0.00299999997671694: <br/></b>
        /// <b>Result:</b> <i>00.30000[dot as separator]E-02 for [.] separator</i><br/>
        /// <b>Result:</b> <i>00.30000[comma as separator]E-02 for [,] separator</i><br/>
        /// <hr/>
        /// <b>Example for 16bit Precision, dObjectResponseValue = -9.92337346076965E-05: <br/></b>
        /// <b>Result:</b> <i>-000.0992337[dot as separator]E-03 for [.] separator</i><br/>
        /// <b>Result:</b> <i>-000.0992337[comma as separator]E-03 for [,] separator</i><br/>
        /// </ul>
        /// </examples>
        public static string ToEngineeringFormat(double p_dValue, int p_iPrecision)
        {
            return ToEngineeringFormat(p_dValue, p_iPrecision, mimenixDecimalSeparatorFormat.EnglishDecimalSeparator);
        }

        /// <summary>
        /// Converts string representation to a float
        /// </summary>
        /// <param name="p_strNumber">Number to convert</param>
        /// <returns>converted float value</returns>
        public static float ToFloat(this string p_strNumber)
        {
            try
            {
                p_strNumber = p_strNumber.Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                p_strNumber = p_strNumber.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                return Convert.ToSingle(p_strNumber);
            }
            catch (Exception e)
            {
                throw new ArgumentException(string.Format("Unable to convert {0} to a float value.", p_strNumber), e);
            }
        }

        /// <summary>
        /// Converts a boolean value to integer.
        /// </summary>
        /// <param name="p_bVal">The boolean value.</param>
        /// <returns>Boolean as integer.</returns>
        public static int ToInt32(bool p_bVal)
        {
            // Only true gives 1, all other values give 0.
            const bool BVal = true;

            if (p_bVal == BVal)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Converts a string to a long value.
        /// </summary>
        /// <param name="p_strNumber">Number to convert</param>
        /// <returns>Converted long value</returns>
        /// <exception cref="ArgumentException"> if unable parse number to Int64</exception>
        public static long ToLong(this string p_strNumber)
        {
            try
            {
                // Parses with the current culture; null gives 0 instead of an exception.
                return Convert.ToInt64(p_strNumber);
            }
            catch (Exception e)
            {
                throw new ArgumentException(string.Format("Unable to convert {0} to a long value.", p_strNumber), e);
            }
        }

        /// <summary>
        /// converts a zero based float array to ONE BASED!!! float array
        /// </summary>
        /// <param name="p_fIn">zero based input array</param>
        /// <returns>a one based float array</returns>
        public static Array ToOneBasedFloatArray(float[] p_fIn)
        {
            Type oType = typeof(float);
            // A one-based array cannot be cast to float[], so callers get it as Array and index it
            // from 1 to Length.
            Array l_Return = Array.CreateInstance(oType, new int[] { p_fIn.Length }, new int[] { 1 });

            for (int i = 1; i < p_fIn.Length + 1; i++)
            {
                l_Return.SetValue(p_fIn[i - 1], i);
            }

            return l_Return;
        }

        /// <summary>
        /// converts a zero based double array to ONE BASED!!! float array
        /// </summary>
        /// <param name="p_dIn">zero based input array</param>
        /// <returns>a one based float array</returns>
        public static Array ToOneBasedFloatArray(double[] p_dIn)
        {
            Type oType = typeof(float);
            Array l_Return = Array.CreateInstance(oType, new int[] { p_dIn.Length }, new int[] { 1 });

            for (int i = 1; i < p_dIn.Length + 1; i++)
            {
                // Narrows each double to float; values beyond float range become infinity and
                // precision is lost.
                l_Return.SetValue((float)p_dIn[i - 1], i);
            }

            return l_Return;
        }

        /// <summary>
        /// converts a zero based float array to ONE BASED!!! double array
        /// </summary>
        /// <param name="p_fIn">zero based input array</param>
        /// <returns>a one based double array</returns>
        public static Array ToOneBasedDoubleArray(float[] p_fIn)
        {
            Type oType = typeof(double);
            Array l_Return = Array.CreateInstance(oType, new int[] { p_fIn.Length }, new int[] { 1 });

            for (int i = 1; i < p_fIn.Length + 1; i++)
            {
                l_Return.SetValue(p_fIn[i - 1], i);
            }

            return l_Return;
        }

        /// <summary>
        /// converts a zero based double array to ONE BASED!!! double array
        /// </summary>
        /// <param name="p_dIn">zero based input array</param>
        /// <returns>a one based double array</returns>
        public static Array ToOneBasedDoubleArray(double[] p_dIn)
        {
            Type oType = typeof(double);
            Array l_Return = Array.CreateInstance(oType, new int[] { p_dIn.Length }, new int[] { 1 });

            for (int i = 1; i < p_dIn.Length + 1; i++)
            {
                l_Return.SetValue(p_dIn[i - 1], i);
            }

            return l_Return;
        }

        /// <summary>
        /// converts a zero based string to one based string array
        /// </summary>
        /// <param name="p_strIn">zero based input array</param>
        /// <returns>a one based string array</returns>
        public static Array ToOneBasedStringArray(string[] p_strIn)
        {
            Type oType = typeof(string);
            Array l_Return = Array.CreateInstance(oType, new int[] { p_strIn.Length }, new int[] { 1 });

            for (int i = 1; i < p_strIn.Length + 1; i++)
            {
                l_Return.SetValue(p_strIn[i - 1], i);
            }

            return l_Return;
        }

        /// <summary>
        /// Converts to storestring.
        /// </summary>
        /// <param name="p_fValue">The value.</param>
        /// <returns>Return value as string prepared for storing WITHOUT number group seperator and, as a result, with a fix using of decimal point.</returns>
        public static string ToStoreString(this float p_fValue)
        {
            // Uses the current culture's general format, which has no group separators, so only
            // the decimal separator needs replacing.
            return p_fValue.ToString().Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
        }

        /// <summary>
        /// Converts to storestring.
        /// </summary>
        /// <param name="p_dValue">The value.</param>
        /// <returns>Return value as string prepared for storing WITHOUT number group seperator and, as a result, with a fix using of decimal point.</returns>
        public static string ToStoreString(this double p_dValue)
        {
            return p_dValue.ToString().Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
        }

        /// <summary>
        /// Converting a float value according the settings of the Windows (tm) regional settings
        /// </summary>
        /// <param name="p_fValue">float nummber to convert</param>
        /// <param name="p_iNrOfDecimals">number of decimals to use for conversion. Must be greater than or equal to zero</param>
        /// <returns>string, which is the converted float value</returns>
        /// <exception cref="ArgumentOutOfRangeException">if p_iDecimals is smaller zero</exception>
        public static string ToString(float p_fValue, int p_iNrOfDecimals)
        {
            if (p_iNrOfDecimals < 0)
            {
                throw new ArgumentOutOfRangeException(string.Format("Unable to convert {0} to a float value. Given number of decimals ({1}) must be greater than zero.", p_fValue, p_iNrOfDecimals));
            }

            // Cloned because the current culture's format info can be read-only, and changing it
            // would affect the whole thread.
            NumberFormatInfo l_numberFormat = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            l_numberFormat.NumberDecimalDigits = p_iNrOfDecimals;

            return p_fValue.ToString("F", l_numberFormat);
        }

        /// <summary>
        /// Converting to string with given number of decimals.
        /// </summary>
        /// <param name="p_dValue">double nummber to convert</param>
        /// <param name="p_iNrOfDecimals">number of decimals to use for conversion. Must be greater than or equal to zero</param>
        /// <returns>string, which is the converted double value</returns>
        /// <exception cref="ArgumentOutOfRangeException">if p_iDecimals is smaller zero</exception>
        public static string ToString(double p_dValue, int p_iNrOfDecimals)
        {
            if (p_iNrOfDecimals < 0)
            {
                throw new ArgumentOutOfRangeException(string.Format("Unable to convert {0} to a float value. Given number of decimals ({1}) must be greater than zero.", p_dValue, p_iNrOfDecimals));
            }

            NumberFormatInfo l_numberFormat = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            l_numberFormat.NumberDecimalDigits = p_iNrOfDecimals;

            return p_dValue.ToString("F", l_numberFormat);
        }

        /// <summary>
        /// Converting a float value according given decimal seperator sign with given number of decimals.
        /// </summary>
        /// <param name="p_fValue">Float nummber to convert.</param>
        /// <param name="p_strDecimalSeparator">Decimal seperator.</param>
        /// <param name="p_iNrOfDecimals">Number of decimals to use for conversion. Must be greater than or equal to zero.</param>
        /// <returns>Converted float value.</returns>
        /// <exception cref="ArgumentOutOfRangeException">if p_iDecimals is smaller zero</exception>
        public static string ToString(float p_fValue, string p_strDecimalSeparator, int p_iNrOfDecimals)
        {
            if (p_iNrOfDecimals < 0)
            {
                throw new ArgumentOutOfRangeException(string.Format(ErrorStringsFramework.ToString_Double_NrOfDecimal, p_fValue, p_iNrOfDecimals));
            }

            // A separator must be exactly one character; an empty or longer string is rejected.
            if (p_strDecimalSeparator.Length != 1)
            {
                throw new ArgumentOutOfRangeException(string.Format(ErrorStringsFramework.ToString_Double_DecimalSeperator, p_fValue, p_strDecimalSeparator));
            }

            NumberFormatInfo l_numberFormat = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            l_numberFormat.NumberDecimalDigits = p_iNrOfDecimals;
            l_numberFormat.NumberDecimalSeparator = p_strDecimalSeparator;

            return p_fValue.ToString("F", l_numberFormat);
        }

        /// <summary>
        /// Converting a given double value to string using the given decimal separator with given number of decimals.
        /// </summary>
        /// <param name="p_dValue">Double nummber to convert.</param>
        /// <param name="p_strDecimalSeparator">Decimal seperator.</param>
        /// <param name="p_iNrOfDecimals">Number of decimals to use for conversion. Must be greater than or equal to zero.</param>
        /// <returns>Converted double value.</returns>
        /// <exception cref="ArgumentOutOfRangeException">if p_iDecimals is smaller zero</exception>
        public static string ToString(this double p_dValue, string p_strDecimalSeparator, int p_iNrOfDecimals)
        {
            if (p_iNrOfDecimals < 0)
            {
                throw new ArgumentOutOfRangeException(string.Format(ErrorStringsFramework.ToString_Double_NrOfDecimal, p_dValue, p_iNrOfDecimals));
            }

            if (p_strDecimalSeparator.Length != 1)
            {
                throw new ArgumentOutOfRangeException(string.Format(ErrorStringsFramework.ToString_Double_DecimalSeperator, p_dValue, p_strDecimalSeparator));
            }

            NumberFormatInfo l_numberFormat = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            l_numberFormat.NumberDecimalDigits = p_iNrOfDecimals;
            l_numberFormat.NumberDecimalSeparator = p_strDecimalSeparator;

            return p_dValue.ToString("F", l_numberFormat);
        }

        /// <summary>
        /// Formats floating point numbers to fix decimal points before and after the decimal seperator.
        /// </summary>
        /// <param name="p_fVal">Float value to format.</param>
        /// <param name="p_iBefore">Fixed digits before decimal seperator.</param>
        /// <param name="p_iNumAfterDec">Fixed digit after decimal seperator.</param>
        /// <returns>Formatted float value</returns>
        /// <exception cref="ArgumentOutOfRangeException">If p_iBefore is smaller zero or If p_iNumAfterDec is smaller zero.</exception>
        public static string ToString(float p_fVal, int p_iBefore, int p_iNumAfterDec)
        {
            if (p_iBefore < 0)
            {
                throw new ArgumentOutOfRangeException(string.Format("Unable to convert {0} to a float value. Given number of leading zeros ({1}) must be greater than zero.", p_fVal, p_iBefore));
            }

            if (p_iNumAfterDec < 0)
            {
                throw new ArgumentOutOfRangeException(string.Format("Unable to convert {0} to a float value. Given number of decimal digits ({1}) must be greater than zero.", p_fVal, p_iNumAfterDec));
            }

            // -10000 and -1000 are shown as "---" instead of a number.
            if (p_fVal.Equals(-10000f) || p_fVal.Equals(-1000f))
            {
                return "---";
            }

            // Builds a custom format such as "00.000" for 2 and 3; the "." in it prints the
            // current culture's separator. Example: 3.14159 gives 03.142. With 0 digits after the
            // point the format ends in ".", which prints no separator.
            string l_FormatSequence = string.Empty.PadRight(p_iBefore, '0') + "." + string.Empty.PadRight(p_iNumAfterDec, '0');

            // Rounds to even before formatting, so 2.5 with 0 decimals gives 2.
            return Math.Round(p_fVal, p_iNumAfterDec).ToString(l_FormatSequence);
        }

        /// <summary>
        /// Formats floating point numbers to fix decimal points before and after the decimal seperator.
        /// </summary>
        /// <param name="p_dVal">Double value to format.</param>
        /// <param name="p_iBefore">Fixed digits before decimal seperator.</param>
        /// <param name="p_iNumAfterDec">Fixed digit after decimal seperator.</param>
        /// <returns>Formatted double value</returns>
        /// <exception cref="ArgumentOutOfRangeException">If p_iBefore is smaller zero or If p_iNumAfterDec is smaller zero.</exception>
        public static string ToString(double p_dVal, int p_iBefore, int p_iNumAfterDec)
        {
            if (p_iBefore < 0)
            {
                throw new ArgumentOutOfRangeException(string.Format("Unable to convert {0} to a float value. Given number of leading zeros ({1}) must be greater than zero.", p_dVal, p_iBefore));
            }

            if (p_iNumAfterDec < 0)
            {
                throw new ArgumentOutOfRangeException(string.Format("Unable to convert {0} to a float value. Given number of decimal digits ({1}) must be greater than zero.", p_dVal, p_iNumAfterDec));
            }

            if (p_dVal.Equals(-10000d) || p_dVal.Equals(-1000d))
            {
                return "---";
            }

            string l_FormatSequence = string.Empty.PadRight(p_iBefore, '0') + "." + string.Empty.PadRight(p_iNumAfterDec, '0');
            return Math.Round(p_dVal, p_iNumAfterDec).ToString(l_FormatSequence);
        }

        /// <summary>
        /// Converts a string value to bool.
        /// </summary>
        /// <param name="p_strValue">String value of character.</param>
        /// <returns>Boolean value</returns>
        public static bool ToBool(this string p_strValue)
        {
            // Non-numeric text throws FormatException; null gives 0 and so false.
            int l_iVal = Convert.ToInt32(p_strValue);
            if (l_iVal == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts to storestring.
        /// </summary>
        /// <param name="p_bValue">The value.</param>
        /// <returns>Storestring value</returns>
        public static string ToStoreString(this bool p_bValue)
        {
            const bool l_bValue = true;

            if (p_bValue == l_bValue)
            {
                return "1";
            }

            return "0";
        }

        /// <summary>
        /// Converts float array to byte array
        /// </summary>
        /// <param name="p_oFloats">float array to convert</param>
        /// <returns>converted byte array</returns>
        public static byte[] ToByteArray(float[] p_oFloats)
        {
            // Each element is copied as raw bytes in machine byte order, little-endian on Windows;
            // the result is sizeof(T) times the element count.
            var l_oByteArray = new byte[p_oFloats.GetLength(0) * sizeof(float)];
            for (int i = 0; i <= p_oFloats.GetUpperBound(0); i++)
            {
                // BlockCopy counts offsets in bytes, not elements, hence the multiplication by the
                // element size.
                Buffer.BlockCopy(p_oFloats, i * sizeof(float), l_oByteArray, i * sizeof(float), sizeof(float));
            }

            return l_oByteArray;
        }

        /// <summary>
        /// Converts double array to byte array
        /// </summary>
        /// <param name="p_oDoubles">double array to convert</param>
        /// <returns>converted byte array</returns>
        public static byte[] ToByteArray(double[] p_oDoubles)
        {
            var l_oByteArray = new byte[p_oDoubles.GetLength(0) * sizeof(double)];
            for (int i = 0; i <= p_oDoubles.GetUpperBound(0); i++)
            {
                Buffer.BlockCopy(p_oDoubles, i * sizeof(double), l_oByteArray, i * sizeof(double), sizeof(double));
            }

            return l_oByteArray;
        }

        /// <summary>
        /// Converts int array to byte array
        /// </summary>
        /// <param name="p_oInts">int array to convert</param>
        /// <returns>converted byte array</returns>
        public static byte[] ToByteArray(int[] p_oInts)
        {
            var l_oByteArray = new byte[p_oInts.GetLength(0) * sizeof(int)];
            for (int i = 0; i <= p_oInts.GetUpperBound(0); i++)
            {
                Buffer.BlockCopy(p_oInts, i * sizeof(int), l_oByteArray, i * sizeof(int), sizeof(int));
            }

            return l_oByteArray;
        }

        /// <summary>
        /// Converts short array to byte array
        /// </summary>
        /// <param name="p_oShorts">short array to convert</param>
        /// <returns>converted byte array</returns>
        public static byte[] ToByteArray(short[] p_oShorts)
        {
            var l_oByteArray = new byte[p_oShorts.GetLength(0) * sizeof(short)];
            for (int i = 0; i <= p_oShorts.GetUpperBound(0); i++)
            {
                Buffer.BlockCopy(p_oShorts, i * sizeof(short), l_oByteArray, i * sizeof(short), sizeof(short));
            }

            return l_oByteArray;
        }

        /// <summary>
        /// Converts long array to byte array
        /// </summary>
        /// <param name="p_oLongs">long array to convert</param>
        /// <returns>converted byte array</returns>
        public static byte[] ToByteArray(long[] p_oLongs)
        {
            var l_oByteArray = new byte[p_oLongs.GetLength(0) * sizeof(long)];
            for (int i = 0; i <= p_oLongs.GetUpperBound(0); i++)
            {
                Buffer.BlockCopy(p_oLongs, i * sizeof(long), l_oByteArray, i * sizeof(long), sizeof(long));
            }

            return l_oByteArray;
        }

        /// <summary>
        /// Converts byte array to float array
        /// </summary>
        /// <param name="p_oBytes">Bytes to convert</param>
        /// <returns>converted float array</returns>
        public static float[] ToFloatArray(byte[] p_oBytes)
        {
            // Trailing bytes that do not fill a whole float are dropped; 10 bytes give 2 floats.
            var l_oFloatArray = new float[p_oBytes.GetLength(0) / 4];
            for (int i = 0; i < l_oFloatArray.GetLength(0); i++)
            {
                // Offsets are in bytes on both sides, so i * 4 works on the byte and the float
                // array alike.
                Buffer.BlockCopy(p_oBytes, i * 4, l_oFloatArray, i * 4, 4);
            }

            return l_oFloatArray;
        }

        /// <summary>
        /// Converts byte array to double array
        /// </summary>
        /// <param name="p_oBytes">Bytes to convert</param>
        /// <returns>converted double array</returns>
        public static double[] ToDoubleArray(byte[] p_oBytes)
        {
            // Trailing bytes that do not fill a whole double are dropped.
            var l_oDoubleArray = new double[p_oBytes.GetLength(0) / 8];
            for (int i = 0; i < l_oDoubleArray.GetLength(0); i++)
            {
                Buffer.BlockCopy(p_oBytes, i * 8, l_oDoubleArray, i * 8, 8);
            }

            return l_oDoubleArray;
        }

        /// <summary>
        /// Converts byte array to int array
        /// </summary>
        /// <param name="p_oBytes">Bytes to convert</param>
        /// <returns>converted int array</returns>
        public static int[] ToIntArray(byte[] p_oBytes)
        {
            // Trailing bytes that do not fill a whole int are dropped.
            var l_oIntArray = new int[p_oBytes.GetLength(0) / 4];
            for (int i = 0; i < l_oIntArray.GetLength(0); i++)
            {
                Buffer.BlockCopy(p_oBytes, i * 4, l_oIntArray, i * 4, 4);
            }

            return l_oIntArray;
        }

        /// <summary>
        /// Converts byte array to long array
        /// </summary>
        /// <param name="p_oBytes">Bytes to convert</param>
        /// <returns>converted long array</returns>
        public static long[] ToLongArray(byte[] p_oBytes)
        {
            // Trailing bytes that do not fill a whole long are dropped.
            var l_oLongArray = new long[p_oBytes.GetLength(0) / 8];
            for (int i = 0; i < l_oLongArray.GetLength(0); i++)
            {
                Buffer.BlockCopy(p_oBytes, i * 8, l_oLongArray, i * 8, 8);
            }

            return l_oLongArray;
        }

        /// <summary>
        /// Converts byte array to short array
        /// </summary>
        /// <param name="p_oBytes">Bytes to convert</param>
        /// <returns>converted short array</returns>
        public static short[] ToShortArray(byte[] p_oBytes)
        {
            // An odd last byte is dropped.
            var l_oShortArray = new short[p_oBytes.GetLength(0) / 2];
            for (int i = 0; i < l_oShortArray.GetLength(0); i++)
            {
                Buffer.BlockCopy(p_oBytes, i * 2, l_oShortArray, i * 2, 2);
            }

            return l_oShortArray;
        }
    
        /// <summary>
        /// Format a code-floating-point in engineering scientific format
        /// </summary>
        /// <param name="p_dValue">The Value to convert</param>
        /// <param name="p_iPrecision">The Precision</param>
        /// <param name="p_oFormat">define how to format the string</param>
        /// <returns>Formatted output string</returns>
        public static string ToEngineeringFormat(double p_dValue, int p_iPrecision, mimenixDecimalSeparatorFormat p_oFormat)
        {
            // Engineering notation: the exponent is a multiple of 3 and the mantissa lies in [1,
            // 1000). p_iPrecision counts the mantissa digits on both sides of the separator.
            string l_strFormattedValue = string.Empty;
            string l_strReturnValue;
            double l_dMagnitudeValue;
            int l_iTemp;
            int l_iShiftValue;
            string l_strDecimalSeparatorValue;

            switch (p_oFormat)
            {
                case mimenixDecimalSeparatorFormat.EnglishDecimalSeparator:
                    l_strDecimalSeparatorValue = ".";
                    break;
                case mimenixDecimalSeparatorFormat.LocalDecimalSeparator:
                    // Uses the currency decimal separator, which may differ from the number
                    // decimal separator of the culture.
                    l_strDecimalSeparatorValue = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
                    break;
                default:
                    throw new ArgumentException(string.Format("Can not format floating point number to engineering format. Type of format {0} is unknown.", p_oFormat));
            }

            // if we have a 0.0 value we return a simple 0.000(Precission:4) result
            if (p_dValue.Equals(0.0))
            {
                l_strReturnValue = "0" + l_strDecimalSeparatorValue;

                for (int i = 0; i < p_iPrecision - 1; i++)
                {
                    l_strReturnValue += "0";
                }

                l_strReturnValue = l_strReturnValue.Replace(",", l_strDecimalSeparatorValue);
                l_strReturnValue += "E+00";
                return l_strReturnValue;
            }

            // The sign is removed for the search and put back before the final formatting.
            int l_iValueSignum = Math.Sign(p_dValue);
            p_dValue = p_dValue * l_iValueSignum;

            // is p_dValue in a valid range? if yes p_dValue will be greater 0,99..
            if (p_dValue > 0.9999999999)
            {
                l_dMagnitudeValue = 1;

                // Stops at the first power of 1000 above the value. Example: 12345 fails against
                // 1000, succeeds against 1E+06 with l_iTemp 1, giving E+03 and a mantissa of
                // 12.345.
                for (l_iTemp = 0; l_dMagnitudeValue < double.MaxValue; l_iTemp++)
                {
                    l_dMagnitudeValue *= 1000;
                    if (p_dValue < l_dMagnitudeValue)
                    {
                        l_iShiftValue = l_iTemp * 3;
                        // A single-digit shift gets a leading zero so the exponent always has at
                        // least two digits, as in E+03.
                        l_strFormattedValue = string.Format(l_iShiftValue < 10 ? "E+0{0}" : "E+{0}", l_iShiftValue);

                        p_dValue /= l_dMagnitudeValue/1000;

                        break;
                    }
                }
            }
            else
            {
                l_dMagnitudeValue = 1;

                // Stops at the first power of 1000 below the value. Example: 0.003 is above 0.001
                // at l_iTemp 0, giving E-03 and a mantissa of 3.
                for (l_iTemp = 0; l_dMagnitudeValue > 1E-33; l_iTemp++)
                {
                    l_dMagnitudeValue *= 0.001;
                    if (p_dValue > l_dMagnitudeValue)
                    {
                        l_iShiftValue = (l_iTemp + 1) * 3;
                        l_strFormattedValue = string.Format(l_iShiftValue < 10 ? "E-0{0}" : "E-{0}", l_iShiftValue);

                        p_dValue /= l_dMagnitudeValue;
                        
                        break;
                    }
                }

                // Values below about 1E-33 are written as zero with the same layout as the zero
                // case.
                if (l_dMagnitudeValue < 1E-33)
                {
                    l_strReturnValue = "0" + l_strDecimalSeparatorValue;

                    for (int i = 0; i < p_iPrecision - 1; i++)
                    {
                        l_strReturnValue += "0";
                    }
                    
                    l_strReturnValue = l_strReturnValue.Replace(",", l_strDecimalSeparatorValue);
                    l_strReturnValue += "E+00";
                    return l_strReturnValue;
                }
            }

            // First pass only finds how many digits come before the separator; the text is
            // formatted again below.
            l_strReturnValue = ToString(p_dValue, p_iPrecision);
            l_strReturnValue = l_strReturnValue.Replace(",", l_strDecimalSeparatorValue);

            // cut all unnecessary numbers right of the comma'
            int l_iLocationOfDecimalValue = l_strReturnValue.IndexOf(l_strDecimalSeparatorValue);
            // Decimals left for the precision. Example: 12.345 with precision 4 gives "12.3450",
            // the separator at 2, so 2 decimals and 12.35E+03. A mantissa with more integer digits
            // than p_iPrecision gets no decimals.
            int l_iNrOfDecimals = Math.Max(0, p_iPrecision - l_iLocationOfDecimalValue);

            p_dValue = p_dValue * l_iValueSignum;

            // Formats with the current culture and then maps a comma to the chosen separator.
            l_strReturnValue = ToString(p_dValue, l_iNrOfDecimals);
            l_strReturnValue = l_strReturnValue.Replace(",", l_strDecimalSeparatorValue);

            l_strReturnValue += l_strFormattedValue;

            return l_strReturnValue;
        }

        /// <summary>
        /// Converts a time stamp to DateTime.
        /// </summary>
        /// <param name="p_cTime">The time value in UTC to convert.</param>
        /// <returns>converted DateTime</returns>
        [Obsolete("Use ToDateTime with argument dobule to avoid rounding issues.")]
        public static DateTime ToDateTime(int p_cTime)
        {
            // Based on Unix time stamp only seconds are used.
            var l_oTimeSpan = new TimeSpan(0, 0, p_cTime);
            // The epoch has no kind, and ToLocalTime treats that as UTC, so the input counts as
            // UTC seconds.
            var l_oDateTime = new DateTime(1970, 1, 1).Add(l_oTimeSpan);

            return l_oDateTime.ToLocalTime();
        }
        
        /// <summary>
        /// Converts a total amount of time stamp to DateTime.
        /// </summary>
        /// <param name="p_dTimeTotalSeconds">The total time value in UTC to convert.</param>
        /// <returns>converted DateTime</returns>
        public static DateTime ToDateTime(double p_dTimeTotalSeconds)
        {
            // AddSeconds keeps fractions of a second but rounds to the nearest millisecond.
            var l_oDateTime = new DateTime(1970, 1, 1).AddSeconds(p_dTimeTotalSeconds);

            return l_oDateTime.ToLocalTime();
        }    

        /// <summary>
        /// Converts date time to an ISO 8601 string.
        /// </summary>
        /// <param name="p_oDateTime">The date time to convert.</param>
        /// <returns>converted ISO 8601 string</returns>
        public static string ToDateTimeAsISO8601String(DateTime p_oDateTime)
        {
            // The offset comes from the value's kind: UTC gives +00:00, local and unspecified give
            // the local offset.
            var l_oDateTimeOffset = new DateTimeOffset(p_oDateTime);
            return l_oDateTimeOffset.ToString("o");
        }

        /// <summary>
        /// Converts date time given as string to an ISO 8601 string.
        /// </summary>
        /// <param name="p_strDateTime">The date time to convert.</param>
        /// <returns>converted ISO 8601 string</returns>
        public static string ToDateTimeAsISO8601String(string p_strDateTime)
        {
            // The text is parsed with the current culture, so ambiguous dates such as 01/02 depend
            // on regional settings.
            var l_oDateTimeOffset = new DateTimeOffset(Convert.ToDateTime(p_strDateTime));
            return l_oDateTimeOffset.ToString("o");
        }

        /// <summary>
        /// Converts date time to local time.
        /// </summary>
        /// <param name="p_cTime">Local time to convert.</param>
        /// <returns>number of seconds since begin of 1.1.1970 without respect of daylight saving time in local time zone.</returns>
        [Obsolete("Use member ToTimeTotalSeconds to avoid rounding issues.")]
        public static int ToTime(this System.DateTime p_cTime)
        {
            // Convert.ToInt32 rounds to the nearest second and throws OverflowException past the
            // Int32 range of seconds after 1970.
            return Convert.ToInt32(ToTimeTotalSeconds(p_cTime));
        }

        /// <summary>
        /// Converts date time to local time.
        /// </summary>
        /// <param name="p_cTime">Local time to convert.</param>
        /// <returns>total number of seconds since begin of 1.1.1970 without respect of daylight saving time in local time zone.</returns>
        public static double ToTimeTotalSeconds(System.DateTime p_cTime)
        {
            var l_oStartDate = new System.DateTime(1970, 1, 1);
            // Local and unspecified values are taken as local time and turned into UTC before
            // subtracting the epoch.
            return p_cTime.ToUniversalTime().Subtract(l_oStartDate).TotalSeconds;
        }

        /// <summary>
        /// Converts a string to an enumeration value.
        /// </summary>
        /// <param name="p_oType">Concrete enumeration type.</param>
        /// <param name="p_strStringToConvert">The string value to convert into the enumeration type</param>
        /// <returns>An instance of the enumeration type.</returns>
        public static object StringToEnum(Type p_oType, string p_strStringToConvert)
        {
            try
            {
                // The match ignores case; numeric text is accepted even if no member has that
                // value.
                return Enum.Parse(p_oType, p_strStringToConvert, true);
            }
            catch (Exception)
            {
                // The original exception is not kept; only the message from the resource string is
                // thrown.
                throw new Exception(string.Format(ErrorStringsFramework.StringToEnum, p_strStringToConvert, p_oType.ToString()));
            }
        }
    }
}
