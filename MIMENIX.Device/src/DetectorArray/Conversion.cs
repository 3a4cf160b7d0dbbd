/*
 * Turns detector keys into display names, design types and categories, and turns a data type plus
 * measurement preset into a unit. Display names are read by reflection from an
 * EnumDisplayNameAttribute on the enum member, falling back to the member name. GetCategory is
 * built on GetDesignType, so any key that GetDesignType maps to None also gets category None.
 */
using System;
using System.Reflection;
using MIMENIX.Attributes;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Conversions between detector keys and their display name, design type, category and between data types and units.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Conversion
    {
        public static string GetDisplayName(mimenixDetectorKey p_eDetectorKey)
        {
            return GetEnumDisplayName(p_eDetectorKey);
        }

        public static string GetDisplayName(mimenixDetectorInclinometer p_eDetectorInclinometer)
        {
            return GetEnumDisplayName(p_eDetectorInclinometer);
        }

        /// <summary>
        /// Looks up the enum field whose name matches ToString(). A value with no named member,
        /// such as an undefined number, has no such field, so GetField returns null and the plain
        /// ToString text is returned. A named member without the attribute also falls back to its
        /// name.
        /// </summary>
        private static string GetEnumDisplayName(Enum p_eValue)
        {
            FieldInfo oField = p_eValue.GetType().GetField(p_eValue.ToString());
            var oAttribute = oField == null ? null : (EnumDisplayNameAttribute)Attribute.GetCustomAttribute(oField, typeof(EnumDisplayNameAttribute));
            return oAttribute != null ? oAttribute.EnumDisplayName : p_eValue.ToString();
        }

        /// <summary>
        /// Several keys share one physical design, such as the XDR, MR and demo variants. For
        /// example, Octavius_1500MR yields Octavius_1500. Any key not listed, None included, yields
        /// None.
        /// </summary>
        public static mimenixDetectorDesignType GetDesignType(mimenixDetectorKey p_eDetectorKey)
        {
            switch (p_eDetectorKey)
            {
                case mimenixDetectorKey.LA48:
                    return mimenixDetectorDesignType.LA48;
                case mimenixDetectorKey.TwoDArray:
                case mimenixDetectorKey.TwoDArrayXDR:
                case mimenixDetectorKey.TwoDArrayDemo:
                case mimenixDetectorKey.Octavius_729:
                case mimenixDetectorKey.Octavius_729XDR:
                    return mimenixDetectorDesignType.TwoDArray;
                case mimenixDetectorKey.StarCheck:
                    return mimenixDetectorDesignType.StarCheck;
                case mimenixDetectorKey.StarCheckMaxi:
                case mimenixDetectorKey.StarCheckMaxiMR:
                    return mimenixDetectorDesignType.StarCheckMaxi;
                case mimenixDetectorKey.Octavius_1000:
                case mimenixDetectorKey.Octavius_1000XDR:
                    return mimenixDetectorDesignType.Octavius_1000;
                case mimenixDetectorKey.Octavius_1500:
                case mimenixDetectorKey.Octavius_1500XDR:
                case mimenixDetectorKey.Octavius_1500MR:
                    return mimenixDetectorDesignType.Octavius_1500;
                case mimenixDetectorKey.Octavius_3000:
                    return mimenixDetectorDesignType.Octavius_3000;
                default:
                    return mimenixDetectorDesignType.None;
            }
        }

        /// <summary>
        /// Works on the design type rather than the key, so a new key only needs adding to
        /// GetDesignType to get a category. For example, Octavius_1000XDR goes to Octavius_1000 and
        /// then to TwoDimIrregular.
        /// </summary>
        public static mimenixDetectorCategory GetCategory(mimenixDetectorKey p_eDetectorKey)
        {
            switch (GetDesignType(p_eDetectorKey))
            {
                case mimenixDetectorDesignType.LA48:
                    return mimenixDetectorCategory.OneDim;
                case mimenixDetectorDesignType.StarCheck:
                case mimenixDetectorDesignType.StarCheckMaxi:
                    return mimenixDetectorCategory.TwoDimStar;
                case mimenixDetectorDesignType.TwoDArray:
                case mimenixDetectorDesignType.Octavius_3000:
                    return mimenixDetectorCategory.TwoDim;
                case mimenixDetectorDesignType.Octavius_1000:
                case mimenixDetectorDesignType.Octavius_1500:
                    // chambers in a chessboard pattern, the gaps are interpolated
                    return mimenixDetectorCategory.TwoDimIrregular;
                default:
                    return mimenixDetectorCategory.None;
            }
        }

        /// <summary>
        /// The preset is checked before the data type, so ReferenceDosemeter gives ArbitraryUnit
        /// for every data type, including ones that would otherwise be Invalid.
        /// </summary>
        public static mimenixDetectorUnit GetUnit(this mimenixDetectorDataTypes p_eDataType, mimenixDetectorMeasPreset p_eMeasPreset)
        {
            if (p_eMeasPreset == mimenixDetectorMeasPreset.ReferenceDosemeter)
            {
                // values relative to the reference dosemeter
                return mimenixDetectorUnit.ArbitraryUnit;
            }
            switch (p_eDataType)
            {
                case mimenixDetectorDataTypes.Doserate:
                    // Only dose rate depends on the preset: MonitorTrigger gives GrayPulse, and
                    // every other preset that reaches here gives GrayMin.
                    return p_eMeasPreset == mimenixDetectorMeasPreset.MonitorTrigger ? mimenixDetectorUnit.GrayPulse : mimenixDetectorUnit.GrayMin;
                case mimenixDetectorDataTypes.Dose:
                case mimenixDetectorDataTypes.DosePerInterval:
                    return mimenixDetectorUnit.Gray;
                // Unmatched data types return Invalid instead of throwing, so callers must check
                // for it.
                default:
                    return mimenixDetectorUnit.Invalid;
            }
        }
    }
}
