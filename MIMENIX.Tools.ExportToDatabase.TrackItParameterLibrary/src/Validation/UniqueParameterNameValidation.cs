using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Validation
{
    /// <summary>
	/// This validation class provides a ValidationRule for the name of the TrackItParameter.
	/// It checks if the name is unique.
	/// </summary>
	[ExcludeFromCodeCoverage]
    public class UniqueParameterNameValidation : ValidationRule
    {
        /// <summary>
        /// Property TrackItParameterViewSource containing the ViewSource of TrackItParameters.
        /// </summary>
        public System.Windows.Data.CollectionViewSource TrackitParameterViewSource { get; set; }

        /// <summary>
        /// Validates the TrackItParameter name. This method checks if a ViewSource is set and if the name of the Parameter is unique.
        /// </summary>
        /// <param name="p_oValue">Object p_oValue contains the name to validate.</param>
        /// <param name="p_oCultureInfo">CultureInfo p_oCultureInfo is needed for the baseclass but not used in this ValidationRule.</param>
        /// <returns>Returns a ValidationResult containing the result of the validation criteria.</returns>
        public override ValidationResult Validate(object p_oValue, CultureInfo p_oCultureInfo)
        {
            // A non-string value, including null, fails validation with the same row error as a
            // duplicate name.
            var l_strInput = p_oValue as string;
            if (l_strInput == null)
            {
                return new ValidationResult(false, MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties.Resources.DGRID_ERROR_RowValidationError);
            }

            try
            {
                // The source must be exactly an ObservableCollection of TrackItParameterViewModel;
                // any other type, or no view source set, throws and is reported as a failed
                // validation by the catch below.
                var l_strOlParameters = (System.Collections.ObjectModel.ObservableCollection<TrackItParameterViewModel>)TrackitParameterViewSource.Source;
                // Compares against OriginalParameter.Name, so a row whose stored name equals the
                // input counts as a duplicate; a null source counts as zero matches and passes.
                if ((l_strOlParameters?.Where(x => x.OriginalParameter.Name == l_strInput)?.Count() ?? 0) > 0)
                {
                    return new ValidationResult(false, MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties.Resources.DGRID_ERROR_RowValidationError);
                }
            }
            catch (Exception)
            {
                // Every failure inside the lookup is turned into the same row validation error
                // rather than escaping to the binding engine.
                return new ValidationResult(false, MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties.Resources.DGRID_ERROR_RowValidationError);
            }

            return ValidationResult.ValidResult;
        }
    }
}
