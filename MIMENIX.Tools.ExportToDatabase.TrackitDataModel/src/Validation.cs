/*
 * Declares DataAnnotations attributes that limit string lengths and one numeric range for model
 * properties. Each is a subclass of StringLengthAttribute or RangeAttribute that passes fixed
 * limits from the private constants to its base constructor. NameAttribute, for example, is
 * applied to the Name of treatment units, measuring equipment and measuring software.
 */
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel.Properties;
using System.ComponentModel.DataAnnotations;

namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    /// <summary>
    /// Contains string validation attributes for data model objects. All attributes inherit from ValidationAttribute (which itself inherits from Attribute).
    /// </summary>
    /// <remarks>https://msdn.microsoft.com/en-us/data/gg193958.aspx</remarks>
    static class Validation
    {
        /// <summary>
        /// Maximum lengths are inclusive: a string longer than the limit fails validation.
        /// </summary>
        private const int ProtocolNameMaxLength = 100;
        private const int DataTypeNameMaxLength = 80;
        private const int NameMaxLength = 40;
        private const int UnitMaxLength = 10;
        private const int PrecisionMax = 16;

        private const int TaskNameMinLength = 2;
        private const int DataTypeNameMinLength = 2;
        private const int UnitMinLength = 0;
        private const int NameMinLength = 2;
        private const int PrecisionMin = 0;

        public class DataTypeDefinitionAttribute : StringLengthAttribute
        {
            /// <summary>
            /// Shares the 40-character name limit but sets no minimum, so an empty string passes.
            /// </summary>
            public DataTypeDefinitionAttribute() : base(NameMaxLength) {
            }
        }

        public class DataTypeNameAttribute : StringLengthAttribute
        {
            public DataTypeNameAttribute() : base(DataTypeNameMaxLength)
            {
                this.MinimumLength = DataTypeNameMinLength;
            }
        }

        public class NameAttribute : StringLengthAttribute
        {
            /// <summary>
            /// A name of 2 to 40 characters passes: "AB" is accepted, while "A" or a 41-character
            /// string is rejected.
            /// </summary>
            public NameAttribute() : base(NameMaxLength)
            {
                this.MinimumLength = NameMinLength;
            }
        }

        public class PrecisionAttribute : RangeAttribute
        {
            /// <summary>
            /// Allows whole numbers 0 through 16, both ends included.
            /// </summary>
            public PrecisionAttribute() : base(PrecisionMin, PrecisionMax) {
            }
        }

        public class ProtocolNameAttribute : StringLengthAttribute
        {
            public ProtocolNameAttribute() : base(ProtocolNameMaxLength)
            {
                this.MinimumLength = TaskNameMinLength;
            }
        }
        
        public class UnitAttribute : StringLengthAttribute
        {
            public UnitAttribute() : base(UnitMaxLength)
            {
                // A minimum of zero lets an empty unit pass; only a length over 10 fails.
                this.MinimumLength = UnitMinLength;
            }
        }
    }
}
