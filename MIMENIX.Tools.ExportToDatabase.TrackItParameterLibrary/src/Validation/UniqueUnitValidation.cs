/*
 * Row-level WPF validation rule that receives the row's BindingGroup. It checks whether the edited
 * TrackItUnit's symbol or description occurs more than once in the unit list of the view model
 * reached through the proxy. Every outcome is both returned and broadcast as a ValidationResult
 * through the MVVM Light Messenger. Null input, a duplicate and any exception fail; rows whose
 * first item is not a TrackItUnit pass.
 */
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Validation
{
    public class UniqueUnitValidation : ValidationRule
    {
        /// <summary>
        /// Proxy to the TrackIt units
        /// </summary>
        public BindingProxyTrackItUnits TrackitUnitsProxy
        {
            // Must be assigned before Validate runs; a null proxy throws inside the try block and
            // is reported as a row error.
            get;
            set;
        }

        /// <summary>
        /// Validation procedure for duplicates of units
        /// </summary>
        public override ValidationResult Validate(object p_oValue, CultureInfo p_oCultureInfo)
        {
            //p_oValue = BindingGroup
            if (p_oValue == null)
            {
                ValidationResult l_oValidationResult = new ValidationResult(false, Resources.DGRID_ERROR_RowValidationGeneralError);
                Messenger.Default.Send<ValidationResult>(l_oValidationResult);
                return l_oValidationResult;
            }
            else
            {
                try
                {                
                    BindingGroup l_oBindingGroup = (BindingGroup)p_oValue;

                    //first item in the collection is the ef trackit unit
                    if (l_oBindingGroup.Items[0] is TrackItUnit)
                    {
                        TrackItUnit l_oIncomingUnit = (TrackItUnit)l_oBindingGroup.Items[0];
                        // The match is case-insensitive under the current culture, and the
                        // threshold is above one, so a single match (such as the row matching
                        // itself when it is in the list) passes. Example: the list has
                        // 'mm'/'Millimeter' plus a new 'MM'/'Length', so the count is 2 and the
                        // row fails. If TrackItUnits is null, the lifted comparison of null > 1 is
                        // false and the row passes.
                        if (((UnitEditorViewModel)TrackitUnitsProxy.TrackItUnitData).TrackItUnits?.Where(
                          x => (
                              String.Equals(x.UnitSymbol, l_oIncomingUnit?.UnitSymbol, StringComparison.CurrentCultureIgnoreCase)
                              || String.Equals(x.Description, l_oIncomingUnit?.Description, StringComparison.CurrentCultureIgnoreCase)
                              )
                          )?.Count() > 1)
                        {
                            ValidationResult l_oValidationResult = new ValidationResult(false, Resources.DGRID_ERROR_RowValidationError);
                            Messenger.Default.Send<ValidationResult>(l_oValidationResult);
                            return l_oValidationResult;
                        }
                    }

                    // Valid results are broadcast too, so subscribers also learn when a row stops
                    // failing.
                    Messenger.Default.Send<ValidationResult>(ValidationResult.ValidResult);
                    return ValidationResult.ValidResult;
                }
                catch (Exception)
                {
                    // Any failure, whether a wrong value type, empty Items, a missing proxy or a
                    // failed cast, becomes the same row error instead of propagating.
                    ValidationResult l_oValidationResult = new ValidationResult(false, Resources.DGRID_ERROR_RowValidationError);
                    Messenger.Default.Send<ValidationResult>(l_oValidationResult);
                    return l_oValidationResult;
                }
            }
        }

    }
}
