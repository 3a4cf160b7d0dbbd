namespace MIMENIX.Interfaces
{
	/// <summary>
	/// Zusammenfassung für ILicense.
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ILicense
    {
        /// <summary>
        /// If this object has already been initialized, call this method every time when the application restarts.
        /// This method is called from various UI dialogs.
        /// 
        /// Initializing sets properties
        /// ApplicationName, ApplicationVersion, ApplicationPath, ApplicationRevision and TestVersion. 
        /// </summary>
        /// <param name="p_strAppName">p_strAppName string containing the application name</param>
        /// <param name="p_strAppVersion">p_strAppVersion string containing the application version</param>
        /// <param name="p_strAppPath">p_strAppPath string containing the full application path</param>
        void Init(string p_strAppName, string p_strAppVersion, string p_strAppPath);

        /// <summary>
        /// This is the extended version of the Init(string, string, string) method. It may come in handy
        /// for testing purposes. If the p_strTestVersion parameter is set to something different than an empty string
        /// The application version value will be checked against this string and if they are equal, the application will
        /// show up as "Test" version by the IsTestVersion method.
        /// </summary>
        /// <param name="p_strAppName">eindeutige Bezeichung der Anwendung</param>
        /// <param name="p_strAppVersion">Versionsnummer</param>
        /// <param name="p_strAppPath">Pfad</param>
        /// <param name="p_strTestVersion">Testversion</param>
        /// <see cref="O:MIMENIX.Interfaces.ILicense.Init"/>
        void Init(string p_strAppName, string p_strAppVersion, string p_strAppPath, string p_strTestVersion);

        /// <summary>
        /// Evaluate the license status. This will check for registration as well as for remaining trial days.
        /// 
        /// This method must not be called before Init, otherwise it will throw an error.
        /// </summary>
        /// <returns>
        /// see LicenseStatus for the description
        /// </returns>
        /// <see cref="O:MIMENIX.Interfaces.ILicense.Init"/>
        int GetStatus();

        /// <summary>
        /// Returns evaluation text
        /// </summary>
        /// <returns>Text</returns>
        string GetStatusText();

        /// <summary>
        /// Shows license dialog for registration.
        /// </summary>
        /// <returns>result of dialog</returns>
        /// <remarks>
        /// For the time being this method uses license dialog
        /// </remarks>
        bool ShowLicenseControlCenter();

        /// <summary>
        /// Gets the remaining trial days. 
        /// </summary>
        /// <returns>Remaining trial days</returns>
        /// <remarks>
        /// <para>
        /// To work correctly this method must not be called if an error state is indicated by GetStatus because in this 
        /// case the remaining days are evaluated as zero.
        /// </para>
        /// <para>
        /// Must always be greater than or equal to zero.
        /// </para>
        /// </remarks>
        int GetTrialDays();

        /// <summary>
        /// returs type of license. currently available: testing, demo and full.
        /// </summary>
        /// <returns>testing,demo,full.</returns>
        int GetLicenseType();

        /// <summary>
        /// Returns a string describing the license.
        /// </summary>
        /// <returns>description</returns>
        string ToString();

        #region Properties

        /// <summary>
        /// Returns the owner identification as it has been registered for the application.
        /// </summary>
        string Owner { get; }
        /// <summary>
        /// Returns the company where the application is to be used as it has been registered for the application.
        /// </summary>
        string Company { get; }
        /// <summary>
        /// Return the serial number of the key as it has been registered for the application.
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// Gets/Sets application name
        /// </summary>
        string ApplicationName { set; get; }
        
        /// <summary>
        /// Gets the/Sets application version string
        /// </summary>
        string ApplicationVersion { set; get; }
        /// <summary>
        /// Gets/Sets application path
        /// </summary>
        string ApplicationPath { set; get; }
        /// <summary>
        /// Gets/Sets Application revision number (supplied by CVS)
        /// </summary>
        string ApplicationRevision { set; get; }
        /// <summary>
        /// Gets the full version string including the revision number as it has been supplied by CVS
        /// </summary>
        string ApplicationVersionFull { get; }

        /// <summary>
        /// Gets/Sets test version string. 
        /// If set and it's equal to the application version this application will return "TEST" when asked by
        /// the IsTestVersion method.
        /// </summary>
        string TestVersion { get; set; }


        /// <summary>
        /// This property is part of the necessary info for displaying the current state of the license 
        /// </summary>
        /// <returns>TRUE, if currently in testing environment</returns>
        bool IsTestVersion { get; }
        /// <summary>
        /// returns a displayable string for GUI to describe the state of the app
        /// </summary>
        /// <returns>caption</returns>
        string GetDisplayCaption();

        /// <summary>
        /// Returns TRUE if this application is part of a packet.
        /// </summary>
        bool IsPartOfPacket { get; }
        /// <summary>
        /// If the application is part of a packet, this property returns the packet number.
        /// </summary>
        string PacketName { get; }

        /// <summary>
        /// When this property is TRUE - it is by default - the application will never register fails with a
        /// debug function even if it was built in debug mode. Normally the app itself decides to use or
        /// not to use the debug mode depending on the fact, that the p_strTestVersion string was set.
        /// By setting the property to FALSE, the caller takes responsibility to decide whether to use
        /// the debug mode or not.
        /// </summary>
        bool IsAlwaysRegistered { get; set; }

        #endregion
    }
}
