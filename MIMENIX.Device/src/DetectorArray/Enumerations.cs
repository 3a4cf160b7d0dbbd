/*
 * Provides generic enum helpers, most of them extension methods: listing all values, parsing text
 * with a fallback, testing membership, bitwise flag checks, and a profile-direction subset test in
 * which None means every direction. GetFlags builds on HasFlag, which compares both values after
 * converting them to Int32.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray
{
    [ComVisible(false)]
    public static class Enumerations
    {
        public static IEnumerable<T> GetValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Returns the fallback for null, empty or unparsable text. Enum.Parse also accepts numeric
        /// text, so "2" yields the value 2 even if no member is defined with it, and matching of
        /// member names is case-sensitive.
        /// </summary>
        public static T EnumFromIndex<T>(this string p_strEnum, T p_oDefault)
        {
            if (string.IsNullOrEmpty(p_strEnum))
            {
                return p_oDefault;
            }

            try
            {
                return (T)Enum.Parse(typeof(T), p_strEnum);    
            }
            catch
            {              
                return p_oDefault;
            }
        }

        public static bool IsAny<T>(this T p_oEnum, params T[] p_oAllowed)
        {       
            return p_oAllowed.Contains(p_oEnum);
        }

        public static bool HasFlag<T>(this T p_eEnum, T p_eFlag)
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("The input types are not enums.");
            }

            if (p_eEnum.GetType() != p_eFlag.GetType())
            {
                throw new ArgumentException("The enums are different types.");
            }

            // Both values pass through Convert.ToInt32, so an enum whose values lie outside the
            // Int32 range throws OverflowException here. A zero flag always matches, because x & 0
            // == 0.
            var iEnumFlag = Convert.ToInt32(p_eEnum);
            var iSingleFlag = Convert.ToInt32(p_eFlag);

            return ((iEnumFlag & iSingleFlag) == iSingleFlag);
        }

        public static IEnumerable<T> GetFlags<T>(this T p_eEnum)
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("The input types are not enums.");
            }

            // Because a zero-valued member passes HasFlag for any input, such a member appears in
            // every result.
            return from value in Enum.GetValues(p_eEnum.GetType()).Cast<T>() where HasFlag(p_eEnum, value) select value;
        }


        public static bool ContainsProfile(this mimenixDetectorProfileDirections p_eDataSubSet, mimenixDetectorProfileDirections p_eProfileToCheckIfContained)
        {
            if (p_eDataSubSet == mimenixDetectorProfileDirections.None)
            {
                return true; // None nethermeans 'Take all data'.
            }
            // True only when every bit of the checked profile is also set in the subset, so
            // checking None against any subset also returns true, since x & 0 == 0.
            return (p_eDataSubSet & p_eProfileToCheckIfContained) == p_eProfileToCheckIfContained;
        }   
    }
}
