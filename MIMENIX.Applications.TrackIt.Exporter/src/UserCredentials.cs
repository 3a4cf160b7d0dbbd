using System;
using System.Security;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Credentials to access the web api
    /// </summary>
    public sealed class UserCredentials : ICredentials, IDisposable
    {
        /// <summary>
        /// PArameterless Constructor
        /// </summary>
        private UserCredentials()
        {
        }

        /// <summary>
        /// Loads user credentials from settings
        /// </summary>
        /// <returns>User credentials</returns>
        public static UserCredentials LoadFromSettings() =>
            new UserCredentials
            {
                UserName = Properties.Settings.Default.UserName,
                AccessToken = Encryption.DecryptStringDPAPI(Properties.Settings.Default.WebApiToken)
            };

        /// <summary>
        /// Deletes user credentials from settings and save it
        /// </summary>
        public static void DeleteStoredCredentials()
        {
            // The temporary object owns the decrypted token, so the using block disposes it once
            // the settings are cleared.
            using (UserCredentials oCredentials = LoadFromSettings())
            {
                oCredentials.FullDeleteAndSaveCredentials();
            }
        }

        /// <summary>
        /// Backing Field of property AccessToken
        /// </summary>
        private SecureString m_oAccessToken;

        /// <summary>
        /// Access Token to access web api
        /// </summary>
        public SecureString AccessToken
        {
            get => m_oAccessToken;
            set => SetAccessToken(value);
        }

        /// <summary>
        /// User Name
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Backing Field of property Password
        /// </summary>
        private SecureString m_oPassword;

        /// <summary>
        /// User Password
        /// </summary>
        public SecureString Password
        {
            get => m_oPassword;
            set => SetPassword(value);
        }

        /// <summary>
        /// Save user credentials to settings
        /// </summary>
        public void SaveToSettings()
        {
            Properties.Settings.Default.UserName = UserName;
            // With a null token after a delete, the stored token is overwritten with whatever the
            // encryption returns for null, so nothing decryptable remains.
            Properties.Settings.Default.WebApiToken = Encryption.EncryptStringDPAPI(m_oAccessToken);
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Deletes and saves user credentials
        /// </summary>
        public void DeleteAndSaveCredentials()
        {
            // The user name is kept here, unlike the full delete, so the next login can prefill
            // it.
            SetAccessToken(null);
            SetPassword(null);
            SaveToSettings();
        }

        /// <summary>
        /// Deletes completely and saved them
        /// </summary>
        public void FullDeleteAndSaveCredentials()
        {
            // Clearing the name before saving also removes it from the stored settings.
            UserName = null;
            SetAccessToken(null);
            SetPassword(null);
            SaveToSettings();
        }

        /// <summary>
        /// Batch-Constructor
        /// </summary>
        /// <param name="p_strUserName">Username for connection</param>
        /// <param name="p_oPassword">Password for connection</param>
        /// <param name="p_oToken">Token for connection</param>
        /// <returns>New UserCredentials</returns>
        internal static UserCredentials Create(string p_strUserName, SecureString p_oPassword, SecureString p_oToken) =>
            new UserCredentials
            {
                UserName = p_strUserName,
                Password = p_oPassword,
                AccessToken = p_oToken
            };

        /// <summary>
        /// Creates an empty credentials object
        /// </summary>
        /// <returns>New UserCredentials</returns>
        internal static UserCredentials CreateEmpty() => new UserCredentials();

        #region Utils

        /// <summary>
        /// Set disposable reference
        /// </summary>
        /// <param name="p_oTarget">Reference to overwrite</param>
        /// <param name="p_oSource">new Reference</param>
        private static void SetDisposable<T>(ref T p_oTarget, T p_oSource) where T : class, IDisposable
        {
            // Setting the same instance again must not dispose it, or the field would keep a
            // disposed SecureString.
            if (p_oTarget == p_oSource)
            {
                return;
            }

            // Disposing the old value means any caller still holding a SecureString that was set
            // here can no longer use it; the object takes ownership of whatever it is given.
            p_oTarget?.Dispose();
            p_oTarget = p_oSource;
        }

        /// <summary>
        /// Disposing set of <see cref="m_oAccessToken"/> over <see cref="SetDisposable{T}(ref T, T)"/>
        /// </summary>
        /// <param name="p_oAccessToken">New <see cref="m_oAccessToken"/></param>
        private void SetAccessToken(SecureString p_oAccessToken) =>
            SetDisposable(ref m_oAccessToken, p_oAccessToken);

        /// <summary>
        /// Disposing set of <see cref="m_oPassword"/> over <see cref="SetDisposable{T}(ref T, T)"/>
        /// </summary>
        /// <param name="p_oPassword">New <see cref="Password"/></param>
        private void SetPassword(SecureString p_oPassword) =>
            SetDisposable(ref m_oPassword, p_oPassword);

        #endregion Utils

        #region IDisposable

        /// <summary>
        /// Dispose <see cref="m_oAccessToken"/> and <see cref="m_oPassword"/>
        /// </summary>
        public void Dispose()
        {
            // Disposing goes through the setters so both fields end up null and a second Dispose
            // does nothing.
            SetAccessToken(null);
            SetPassword(null);
        }

        #endregion IDisposable
    }
}
