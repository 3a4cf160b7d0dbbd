/*
 * Checks the framework's base-type helpers and corrections. These include parsing that accepts a
 * dot or a comma as decimal mark and storage strings that always use a dot. They also include
 * fixed and engineering number formats, Unix time conversion, enum descriptions and the
 * air-density correction. Culture-dependent cases run inside InCulture, which swaps the thread's
 * culture and restores it in a finally block even when an assertion fails.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using MIMENIX.Framework.Conversion;
using MIMENIX.Framework.Corrections;
using Xunit;

namespace MIMENIX.Tests.Framework
{
    public class BaseTypesTests
    {
        private enum Shape
        {
            /// <summary>
            /// Rectangular carries a Description; Circular has none, so its name serves as the
            /// fallback.
            /// </summary>
            [Description("Rectangular field")] Rectangular,
            Circular
        }

        /// <summary>
        /// Sets the current thread's culture only for the action; the empty name gives the
        /// invariant culture.
        /// </summary>
        private static void InCulture(string p_strCulture, Action p_oAction)
        {
            CultureInfo oOld = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(p_strCulture);
            try { p_oAction(); }
            finally { Thread.CurrentThread.CurrentCulture = oOld; }
        }

        [Theory]
        [InlineData("")]
        [InlineData("de-DE")]
        public void Parsing_AcceptsDotAndComma_InAnyCulture(string p_strCulture)
        {
            InCulture(p_strCulture, () =>
            {
                Assert.Equal(1.5, "1.5".ToDouble());
                Assert.Equal(1.5, "1,5".ToDouble());
                Assert.Equal(-0.25f, "-0,25".ToFloat());
                Assert.Equal(42L, "42".ToLong());
                // A string holding both a comma and a dot is rejected, instead of one of them
                // being read as a group separator.
                Assert.Throws<ArgumentException>(() => "1,234.5".ToDouble());
                Assert.Throws<ArgumentException>(() => "abc".ToFloat());
            });
        }

        [Fact]
        public void StoreString_AlwaysUsesDot()
        {
            InCulture("de-DE", () =>
            {
                // German culture would write a comma, but the store form keeps the dot; true is
                // stored as 1.
                Assert.Equal("1.5", 1.5f.ToStoreString());
                Assert.Equal("1234.25", 1234.25.ToStoreString());
                Assert.Equal("1", true.ToStoreString());
                // The store string reads back to the same float.
                Assert.Equal(0.1f, 0.1f.ToStoreString().ToFloat());
            });
        }

        [Fact]
        public void Formatting_FloatAndDoubleForms()
        {
            InCulture("", () =>
            {
                Assert.Equal("1.50", BaseTypes.ToString(1.5f, 2));
                // 2.3456 to three decimals rounds to 2.346.
                Assert.Equal("2.346", BaseTypes.ToString(2.3456, 3));
                // The middle argument is the decimal separator to write.
                Assert.Equal("1,23", BaseTypes.ToString(1.234, ",", 2));
                // Two integer digits, zero-padded, and three decimals: 3.14159 becomes 03.142.
                Assert.Equal("03.142", BaseTypes.ToString(3.14159f, 2, 3));
                // -10000 does not fit in one integer digit, so dashes come out instead of a
                // number.
                Assert.Equal("---", BaseTypes.ToString(-10000.0, 1, 1));
                // The exponent is a multiple of three: 12345 is 12.345E+03, rounded to four
                // significant digits as 12.35E+03, and 0.003 is 3E-03 padded to 3.000.
                Assert.Equal("12.35E+03", BaseTypes.ToEngineeringFormat(12345, 4));
                Assert.Equal("3.000E-03", BaseTypes.ToEngineeringFormat(0.003, 4));
                // fewer digits than the mantissa has before its point
                Assert.Equal("123E+03", BaseTypes.ToEngineeringFormat(123456, 2));
            });
        }

        [Fact]
        public void Formatting_ErrorsCarryResourceMessages()
        {
            // The message includes the rejected separator.
            var e = Assert.Throws<ArgumentOutOfRangeException>(() => BaseTypes.ToString(1.5, ";;", 2));
            Assert.Contains(";;", e.Message);
            // A negative decimal count is out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => BaseTypes.ToString(1.5f, ".", -1));
            var e2 = Assert.Throws<Exception>(() => BaseTypes.StringToEnum(typeof(Shape), "Square"));
            Assert.Contains("Square", e2.Message);
            // The name lookup ignores case.
            Assert.Equal(Shape.Circular, BaseTypes.StringToEnum(typeof(Shape), "circular"));
        }

        [Fact]
        public void Time_RoundTrip()
        {
            var oUtc = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            // Unix seconds: 1577923200 for midnight of that day, plus 3·3600 + 4·60 + 5, gives
            // 1577934245.
            Assert.Equal(1577934245, oUtc.ToTime());
            // ToDateTime returns local time, so the round trip is compared with the UTC value
            // converted to local.
            Assert.Equal(oUtc.ToLocalTime(), BaseTypes.ToDateTime(BaseTypes.ToTimeTotalSeconds(oUtc)));
        }

        [Fact]
        public void Enums_GetDescription()
        {
            Assert.Equal("Rectangular field", Shape.Rectangular.GetDescription());
            Assert.Equal("Circular", Shape.Circular.GetDescription());
            // An undefined value has no name, so its number is returned.
            Assert.Equal("7", ((Shape)7).GetDescription());
            Assert.Equal(Shape.Rectangular, Enums.GetValueForDescription(typeof(Shape), "Rectangular field"));
            var e = Assert.Throws<Exception>(() => Enums.GetValueForDescription(typeof(Shape), "Oval"));
            Assert.Contains("Oval", e.Message);
        }

        [Fact]
        public void AirDensity_FactorAndRangeCheck()
        {
            var oCorrections = new Corrections2();
            oCorrections.SetTemperature(22f);
            oCorrections.SetPressure(1000f);
            oCorrections.SetKUser(0.98f);
            Assert.Equal(1.0202, oCorrections.GetKAirDensity(), 4);
            // The expected total is the air density factor times the user factor: 1.0202 × 0.98 ≈
            // 0.9998.
            Assert.Equal(0.9998, oCorrections.GetKTotal(), 4);
            // 200 lies outside the accepted pressure range, and the exception names the quantity.
            var e = Assert.Throws<Exception>(() => oCorrections.SetPressure(200f));
            Assert.Contains("Pressure", e.Message);
            oCorrections.Clear();
            Assert.False(oCorrections.IsKTotalAvailable);
            Assert.False(oCorrections.IsEnergyValid);
        }

        [Fact]
        public void Accelerator_WithoutCommentEqualsItsCopy()
        {
            var oAccelerator = new MIMENIX.Framework.Accelerator();
            Assert.True(oAccelerator.Equals(new MIMENIX.Framework.Accelerator(oAccelerator)));
        }
    }
}
