namespace MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration.Views
    {
    /// <summary>
    /// Request for validating the input fields of the configuration view.
    /// </summary>
    public class ForceValidationRequest
        {
        /// <summary>
        /// Both fields start invalid until the view reports results, so an unanswered request reads
        /// as failure.
        /// </summary>
        public ForceValidationRequest()
            {
            Host = false;
            Port = false;
            }

        /// <summary>
        /// Gets a value indicating whether the host input is valid.
        /// </summary>
        public bool Host
            {
            get;
            private set;
            }

        /// <summary>
        /// Gets a value indicating whether the port input is valid.
        /// </summary>
        public bool Port
            {
            get;
            private set;
            }

        /// <summary>
        /// Sets the host validation result.
        /// </summary>
        /// <param name="p_bValue">The validation result, null counts as not valid.</param>
        public void SetHost( bool? p_bValue )
            {
            // A missing binding expression arrives as null and is treated as invalid.
            Host = p_bValue ?? false;
            }

        /// <summary>
        /// Sets the port validation result.
        /// </summary>
        /// <param name="p_bValue">The validation result, null counts as not valid.</param>
        public void SetPort( bool? p_bValue )
            {
            // Same rule as the host: null means not valid.
            Port = p_bValue ?? false;
            }
        }
    }
