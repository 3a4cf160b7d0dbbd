namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Dialog user credentials model.
    /// </summary>
    public class DlgUserCredentialsModel
    {
        #region Constructor

        /// <summary>
        /// Will be called when model will be initialized
        /// </summary>
        public DlgUserCredentialsModel(ICredentials p_oCredentials)
        {
            // The dialog writes the entered password into this same credentials object. Result
            // stays null until the user confirms.
            Credentials = p_oCredentials;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the user credentials.
        /// </summary>
        public ICredentials Credentials { get; set; }

        /// <summary>
        /// Gets or sets the result of the operation.
        /// </summary>
        public bool? Result { get; set; }
        #endregion
    }
}
