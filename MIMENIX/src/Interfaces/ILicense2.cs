using System;

namespace MIMENIX.Interfaces
{
    /// <summary>
    /// Enumeration of all possible states of the application license.
    /// </summary>
    /// <remarks>
    /// Zusätzliche Werte sind possible.
    /// 
    /// Schnittstelle ist nur intern. Alle Werte müssen bei Änderung in der .Net DLL angepaßt werden.
    /// </remarks>
    [System.Flags]
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum LicenseStatus
    {
        /// <summary>
        /// Status of the application is unknown.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Indicates, that the application is known to the license system.
        /// This is not a real indicator, since globally the system only suceeds when the
        /// application is registered or trialware.
        /// </summary>
        Known = 1,
        /// <summary>
        /// Indicates that application is currently registered.
        /// </summary>
        Registered = 2,
        /// <summary>
        /// Indicates that the application is unregistered.
        /// </summary>
        Unregistered = 4,
        /// <summary>
        /// Indicates the trial run state of the application.
        /// </summary>
        TrialRun = 8,
        /// <summary>
        /// Indicates that the trial period of the application ran out.
        /// </summary>
        TrialExpired = 16,
        /// <summary>
        /// Indicates that the password has been invalid, this is an indicator of a possible hacking attempt.
        /// </summary>
        InvalidPassword = 32,
        /// <summary>
        /// Indicates that the registration key was invalid.
        /// </summary>
        InvalidKey = 64,
        /// <summary>
        /// Indicates that the system has detected illegal modification of the registry (please let us know this app).
        /// </summary>
        NoRightsRegistry = 128,
        /// <summary>
        /// Indicates that the application is in testing version.
        /// </summary>
        TestingVersion = 256,


    }
    /// <summary>
    /// Enumeration for all possible types of the application license
    /// </summary>
    [System.Flags]
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum LicenseType
    {
        /// <summary>
        /// No limits, rights for the whole system
        /// </summary>
        Root = 1,
        /// <summary>
        /// License key whether for a packet or a single application.
        /// </summary>
        License = 2,
        /// <summary>
        /// License key for a packet of applications.
        /// </summary>
        Packet = 4,
        /// <summary>
        /// License key for single application.
        /// </summary>
        Single = 8,
        /// <summary>
        /// License key for single application being part of a packet. In contrast to the type 
        /// "Packet" this is just for one single application.
        /// </summary>
        PacketModul = 16,
    }
    /// <summary>
    /// Zusätzliche Methoden für die Schnittstelle
    /// </summary>
    /// <remarks>
    /// <para>
    /// Alle gekennzeichneten Methoden dieser Datei sind nur intern nutzbar.
    /// </para>
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ILicense2 : ILicense
    {
        /// <summary>
        /// Evaluate the license status. This will check for registration as well as for remaining trial days.
        /// 
        /// This method must not be called before Init, otherwise it will throw an error.
        /// </summary>
        /// <returns>
        /// see LicenseStatus for the description
        /// </returns>
        /// <see cref="O:MIMENIX.Interfaces.ILicense.Init"/>
        new LicenseStatus GetStatus();
        /// <summary>
        /// returs type of license. currently available: testing, demo and full.
        /// </summary>
        /// <returns>testing,demo,full.</returns>
        new LicenseType GetLicenseType();
    }
}
