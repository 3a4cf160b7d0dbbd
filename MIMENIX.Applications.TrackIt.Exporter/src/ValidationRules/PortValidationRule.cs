/*
 * WPF validation rule that accepts a string only if it parses as a non-negative integer in the
 * given culture; any other input fails with one formatted message.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

using MIMENIX.Applications.TrackIt.Exporter.Properties;

namespace MIMENIX.Applications.TrackIt.Exporter.ValidationRules
{
   public class PortValidationRule : ValidationRule
   {
      #region  Methods

      public override ValidationResult Validate(Object p_oValue, CultureInfo l_oCultureInfo)
      {
         // Every rejection returns this same message, built from a resource format with a fixed
         // placeholder argument.
         String l_stValidationMessage = String.Format(Resources.VALIDATION_AREA, "#####");

         String l_stValue = p_oValue as String;
         if (l_stValue == null)
         {
            return new ValidationResult(false, l_stValidationMessage);
         }

         int l_iParsedValue;
         if (!Int32.TryParse(l_stValue, NumberStyles.Integer, l_oCultureInfo.NumberFormat, out l_iParsedValue))
         {
            return new ValidationResult(false, l_stValidationMessage);
         }

         // Example: "-1" parses but fails here, while "80" passes.
         if (l_iParsedValue < 0)
         {
            return new ValidationResult(false, l_stValidationMessage);
         }

         return new ValidationResult(true, null);
      }

      #endregion  Methods
   }
}
