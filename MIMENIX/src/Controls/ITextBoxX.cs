using System.Windows.Forms;
namespace MIMENIX.Controls
{
    /// <summary>
    /// Specifies limitation types
    /// </summary>
    public enum eLimitTypeX
    {
        /// <summary>
        /// No limitation
        /// </summary>
        None = 0x0,
        /// <summary>
        /// Lower limit
        /// </summary>
        Lower = 0x1,

        /// <summary>
        /// Upper limit
        /// </summary>
        Upper = 0x2,

        /// <summary>
        /// Both
        /// </summary>
        Both = 0x4
    }

    /// <summary>
    /// Validation types
    /// </summary>
    public enum eValidationTypeX
    {
        /// <summary>
        /// No specific validation type
        /// </summary>
        Text = 0,

        /// <summary>
        /// Float type validation
        /// </summary>
        Float = 1,

        /// <summary>
        /// Long type validation
        /// </summary>
        Long = 2
    }

    /// <summary>
    /// Interface for custom text box
    /// </summary>
    public interface ITextBoxX
    {
        /// <summary>
        /// text in textbox as float
        /// </summary>
        float FloatText { get; set; }

        /// <summary>
        /// text in textbox as long
        /// </summary>
        long LongText { get; set; }

        /// <summary>
        /// Marks if the formatting string for text and float should be used
        /// </summary>
        bool UseFormating { get; set; }

        /// <summary>
        /// Formatting string; used when control loses focus
        /// </summary>
        string FormatString { get; set; }

        /// <summary>
        /// Guarantee to start validation routine before read access of IsValid
        /// </summary>
        /// <returns>Validation result</returns>
        bool TriggerValidation();

        /// <summary>
        /// title of error window
        /// </summary>
        string InvalidInputCaption { get; set; }

        /// <summary>
        /// Validate data according to requirement
        /// </summary>
        eValidationTypeX ValidateFor { get; set; }

        /// <summary>
        /// Amount of digits after decimal point
        /// </summary>
        int NrOfDecimal { get; set; }

        /// <summary>
        /// Defines how data limitation
        /// </summary>
        eLimitTypeX LimitType { get; set; }

        /// <summary>
        /// Defines lower value; value
        /// </summary>
        float LimitLower { get; set; }

        /// <summary>
        /// Defines upper value; value
        /// </summary>
        float LimitUpper { get; set; }

        /// <summary>
        /// Message if some input is wrong
        /// </summary>
        string InvalidInputMessage { get; set; }

        /// <summary>
        /// Use lower limit included otherwise not included
        /// </summary>
        bool LimitLowerIncluded { get; set; }

        /// <summary>
        /// Use upper limit included otherwise not included
        /// </summary>
        bool LimitUpperIncluded { get; set; }

        /// <summary>
        /// Turn on ignore of validation
        /// </summary>
        bool IgnoreValidate { get; set; }

        /// <summary>
        /// Contents in normal textformat
        /// </summary>
        string TextValue { get; set; }

        /// <summary>
        /// No unit test mode means error messages and display of invalid value.
        /// This property means that these features are avoided.
        /// </summary>
        bool IsUnitTestMode { get; set; }

        /// <summary>
        /// ErrorProvider with consistent speed
        /// </summary>
        /// <remarks>We need this, as we use automatic values here. Provider is not held up during dialog instances and other things.</remarks>
        ErrorProvider ErrProvider { get; set; }

        /// <summary>
        /// Minimum length of text; measured in number of characters
        /// </summary>
        int MinLength { get; set; }

        /// <summary>
        /// Returns true if data is ok
        /// </summary>
        bool IsValid { get; }
    }
}
