namespace MIMENIX.Framework
{
    /// <summary>
    /// A value is valid when it is a finite number and not the unset marker -10000.
    /// </summary>
    public static class MathExtended
    {
        public const float INVALID_VALUE = -10000f;

        public static bool IsValid(this float p_fValue)
        {
            return !float.IsNaN(p_fValue) && !float.IsInfinity(p_fValue) && p_fValue != INVALID_VALUE;
        }
    }
}
