namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    /// <summary>
    /// Provides methods for comparing database stored values.
    /// </summary>
    public static class DatabaseEquality
    {
        /// <summary>
        /// Determines whether the specified identifier is equal to other.
        /// </summary>
        /// <param name="p_iFirst">The first identifier.</param>
        /// <param name="p_iSecond">The second identifier.</param>
        public static bool IdEquals(this long? p_iFirst, long? p_iSecond)
        {
            // A missing identifier on either side counts as a match.
            if (!p_iFirst.HasValue || !p_iSecond.HasValue)
            {
                return true;
            }

            return p_iFirst.Value.IdEquals(p_iSecond.Value);
        }

        /// <summary>
        /// Determines whether the specified identifier is equal to other.
        /// </summary>
        /// <param name="p_iFirst">Identifier</param>
        /// <param name="p_iSecond">Other identifier</param>
        /// <returns>True if equal or one of the identifier is 0 otherwise false.</returns>
        public static bool IdEquals(this long p_iFirst, long p_iSecond)
        {
            // Zero marks an identifier not yet assigned and matches anything: (0, 5) and (5, 5)
            // are equal, (3, 5) are not. So 3 and 5 each equal 0 without equalling each other.
            if (p_iFirst == 0 || p_iSecond == 0)
            {
                return true;
            }

            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (p_iFirst != p_iSecond)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether the specified navigation is equal to other.
        /// </summary>
        /// <typeparam name="T">Entity type.</typeparam>
        /// <param name="p_oFirst">Navigation to a entity object.</param>
        /// <param name="p_oSecond">Other entity object.</param>
        /// <returns>True if equal or one of the navigation is null otherwise false.</returns>
        public static bool NavigationEquals<T>(this T p_oFirst, T p_oSecond) where T : class
        {
            // A link that is not set matches anything; otherwise the entity's own Equals decides,
            // which may compare its nested links in turn.
            if (p_oFirst == null || p_oSecond == null)
            {
                return true;
            }

            return p_oFirst.Equals(p_oSecond);
        }
    }
}
