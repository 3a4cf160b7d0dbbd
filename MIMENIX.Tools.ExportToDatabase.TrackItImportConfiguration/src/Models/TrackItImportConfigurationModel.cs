/*
 * Holds editable TrackIt connection settings for a settings view, read from the shared converter
 * Configuration when constructed. The constructor splits the stored "host:port" URL into address
 * and port, falling back to localhost and 8080, and records a Backup snapshot. Setters raise
 * PropertyChanged only on real changes, and HasChanges compares current values with that snapshot.
 * SaveSettings writes the values back, saves the configuration, rebuilds the navigator XML, then
 * refreshes the snapshot so HasChanges reads false. Dispose unregisters the instance from the
 * MvvmLight messenger.
 */
using log4net;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;


namespace MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration.Models {
    public class TrackItImportConfigurationModel : IDisposable, INotifyPropertyChanged {
        public TrackItImportConfigurationModel() {
            m_bIsDisposed = false;

            IsTrackItActivated = false;

            m_oBackUp = new Backup();

            m_oMIMENIXConfiguration = MIMENIX.Tools.ExportToDatabase.Converter.Interface.Configuration.Load();

            IsDeleteTemporaryFiles = m_oMIMENIXConfiguration.IsDeleteTemporaryFiles;
            IsTrackItActivated = m_oMIMENIXConfiguration.IsTrackItActivated;
            m_strTrackitUrl = m_oMIMENIXConfiguration.TrackitUrl;

            m_strTrackItIPAdress = "localhost";
            m_iTrackItPort = 8080;

            if (!String.IsNullOrWhiteSpace(m_strTrackitUrl)) {
                String[] arrayOfTrackItUrl = m_strTrackitUrl.Split(':');
                if (arrayOfTrackItUrl.Length == 2) {
                    m_strTrackItIPAdress = arrayOfTrackItUrl[0];
                    if (!Int32.TryParse(arrayOfTrackItUrl[1], NumberStyles.Integer, CultureInfo.CurrentUICulture.NumberFormat, out int v_iTrackItPort)) {
                        m_iTrackItPort = 8080;
                    } else {
                        m_iTrackItPort = v_iTrackItPort;
                    }
                }
            }

            // The snapshot is taken after parsing, so HasChanges compares against the parsed
            // address and port rather than the raw URL.
            m_oBackUp.IsTrackItActivated = IsTrackItActivated;
            m_oBackUp.TrackItPort = m_iTrackItPort;
            m_oBackUp.TrackItIPAdress = m_strTrackItIPAdress;
            m_oBackUp.Language = m_oMIMENIXConfiguration.Language;
        }


        /// <summary>
        /// Returns the instance held in the field, which is the one SaveSettings updates and saves.
        /// </summary>
        public Configuration ExportConfiguration => m_oMIMENIXConfiguration;


        public string TrackItIPAdress {
            get { return m_strTrackItIPAdress; }
            set {
                // Returning early on equal values keeps bound views from getting PropertyChanged
                // when nothing changed.
                if (value == m_strTrackItIPAdress) {
                    return;
                }
                m_strTrackItIPAdress = value;

                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Nullable, so a setter may assign null; SaveSettings then formats it as an empty port,
        /// e.g. "localhost:".
        /// </summary>
        public int? TrackItPort {
            get { return m_iTrackItPort; }
            set {
                if (value == m_iTrackItPort) {
                    return;
                }
                m_iTrackItPort = value;

                OnPropertyChanged();
            }
        }


        public bool IsDeleteTemporaryFiles {
            get { return m_bIsDeleteTemporaryFiles; }
            set {
                if (value == m_bIsDeleteTemporaryFiles) {
                    return;
                }
                m_bIsDeleteTemporaryFiles = value;

                OnPropertyChanged();
            }
        }


        public bool IsTrackItActivated {
            get { return m_bIsTrackItActivated; }
            set {
                if (value == m_bIsTrackItActivated) {
                    return;
                }
                m_bIsTrackItActivated = value;

                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Language is compared with the configuration's current value, so it only counts as a
        /// change if ExportConfiguration.Language is altered after loading.
        /// </summary>
        public bool HasChanges =>
           (IsTrackItActivated != m_oBackUp.IsTrackItActivated)
           || (m_oBackUp.TrackItPort != TrackItPort)
           || (m_oBackUp.TrackItIPAdress != TrackItIPAdress)
           || (m_oBackUp.Language != m_oMIMENIXConfiguration.Language);


        /// <summary>
        /// Order matters: fields are copied, the configuration is saved, the navigator file is
        /// built from a fresh load, and only then is the snapshot refreshed.
        /// </summary>
        public void SaveSettings() {
            m_oMIMENIXConfiguration.IsDeleteTemporaryFiles = IsDeleteTemporaryFiles;
            m_oMIMENIXConfiguration.IsTrackItActivated = IsTrackItActivated;
            // Address "localhost" and port 8080 give "localhost:8080".
            m_strTrackitUrl = string.Format("{0}:{1}", m_strTrackItIPAdress, m_iTrackItPort);
            m_oMIMENIXConfiguration.TrackitUrl = m_strTrackitUrl;

            MIMENIX.Tools.ExportToDatabase.Converter.Interface.Configuration.Save(m_oMIMENIXConfiguration);

            // CreateNavigatorXml loads the configuration again from storage, so it must run after
            // Save to see the new URL.
            CreateNavigatorXml();

            m_oBackUp.IsTrackItActivated = IsTrackItActivated;
            m_oBackUp.TrackItPort = TrackItPort;
            m_oBackUp.TrackItIPAdress = TrackItIPAdress;
            m_oBackUp.Language = m_oMIMENIXConfiguration.Language;
        }


        /// <summary>
        /// Reads the template relative to the working directory, fills in program URL, guid and
        /// icon path, saves it under common application data and copies the icon there. Any
        /// exception is logged and swallowed, so SaveSettings still refreshes its snapshot.
        /// </summary>
        private void CreateNavigatorXml() {
            try {
                String v_strPathIcon = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"MIMENIX\MEPHYSTO Navigator\icons\TrackIt.ico");
                String v_strPathNavigatorTrackIt = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"MIMENIX\MEPHYSTO Navigator\config\TrackIt.xml");
                Configuration v_oMIMENIXConfiguration = MIMENIX.Tools.ExportToDatabase.Converter.Interface.Configuration.Load();

                XDocument v_oXDocumentNavigator = XDocument.Load(@"Track-it\Navigator-TrackIt.template");
                v_oXDocumentNavigator.Element("parts")?.Element("modul")?.Element("program")?.SetValue(new Uri($@"http://{v_oMIMENIXConfiguration.TrackitUrl}/web/index.html"));
                v_oXDocumentNavigator.Element("parts")?.Element("modul")?.Element("guid")?.SetValue(@"C5A31609-941A-4C47-B1AB-A7A03508DFE0");
                v_oXDocumentNavigator.Element("parts")?.Element("modul")?.Element("icon")?.SetValue(v_strPathIcon);

                v_oXDocumentNavigator.Save(v_strPathNavigatorTrackIt);

                // Passing true overwrites an icon already at the target path.
                File.Copy(@"Track-it\TrackIt.ico", v_strPathIcon, true);
            }
            catch (Exception ex) {
                msro_oLogger.Error(ex.Message);
            }
        }


        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// The flag limits unregistering to the first call; p_bDisposing is not consulted.
        /// </summary>
        protected virtual void Dispose(bool p_bDisposing) {
            if (!m_bIsDisposed) {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(this);
            }

            m_bIsDisposed = true;
        }


        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// CallerMemberName supplies the calling setter's property name when none is passed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string p_oPropertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_oPropertyName));
        }

        private readonly Configuration m_oMIMENIXConfiguration;
        private bool m_bIsDeleteTemporaryFiles;
        private bool m_bIsDisposed;
        private bool m_bIsTrackItActivated;
        private int? m_iTrackItPort;
        private Backup m_oBackUp;
        private String m_strTrackItIPAdress;
        private String m_strTrackitUrl;

        /// <summary>
        /// Values as last loaded or saved, used by HasChanges to detect edits.
        /// </summary>
        private struct Backup {
            public bool IsTrackItActivated;
            public string TrackItIPAdress;
            public int? TrackItPort;
            public string Language;
        }

        protected static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    }
}
