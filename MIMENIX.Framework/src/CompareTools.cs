using System;

namespace MIMENIX.Framework
{
    /// <summary>
    /// Compares floating point values within a tolerance. Two NaN values count as equal, so two
    /// unset settings match.
    /// </summary>
    public static class CompareTools
    {
        public const float DEFAULT_PRECISSION = 1E-06f;

        public static bool IsEqual(float p_fValue1, float p_fValue2, float p_fPrecission = DEFAULT_PRECISSION)
        {
            if (float.IsNaN(p_fValue1) || float.IsNaN(p_fValue2))
                return float.IsNaN(p_fValue1) && float.IsNaN(p_fValue2);
            return p_fValue1.Equals(p_fValue2) || Math.Abs(p_fValue1 - p_fValue2) <= p_fPrecission;
        }

        public static bool IsEqual(double p_dValue1, double p_dValue2, double p_dPrecission)
        {
            if (double.IsNaN(p_dValue1) || double.IsNaN(p_dValue2))
                return double.IsNaN(p_dValue1) && double.IsNaN(p_dValue2);
            return p_dValue1.Equals(p_dValue2) || Math.Abs(p_dValue1 - p_dValue2) <= p_dPrecission;
        }
    }
}
