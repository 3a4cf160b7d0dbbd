using MIMENIX.Applications.TrackIt.Exporter;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.ExportService.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Views;
using MainWindow = MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Views.MainWindow;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Linq;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using GalaSoft.MvvmLight.Messaging;

namespace MIMENIX.Tools.ExportToDatabase.ExportService
{
    public class ExportService : IDisposable
    {
        #region Private properties

        private static readonly log4net.ILog msro_oLogger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Filled by the converter in ReadAndConvertToTrackItDataModel, then serialized and
        /// uploaded by ExportTrackItDataModel. ExportTrackItDataModel treats a null TrackitFileName
        /// as meaning the model has not been written to disk yet.
        /// </summary>
        private readonly TrackitDataModel.TrackitDataModel m_oTrackitDataModel;
        private readonly String m_strRequestFile;
        private Boolean m_bIsDisposed;
        private ConverterManager m_oConverterManager;
        /// <summary>
        /// Thread hosting the modal wait box. ShowWaitBox sets it and CloseWaitBox ends it and
        /// clears it.
        /// </summary>
        private Thread m_oWaitBoxThread;

        #endregion Private properties

        #region Public constructors

        public ExportService(String p_strRequest) : this(p_strRequest, true)
        { }

        public ExportService(String p_strRequest, Boolean p_bUseExport)
        {
            m_strRequestFile = p_strRequest;
            m_oTrackitDataModel = new TrackitDataModel.TrackitDataModel();
            m_bIsDisposed = false;
            m_oConverterManager = new ConverterManager();
            // Converters are searched for in the application base directory. When that directory
            // is blank, no search is made, so the later lookup by source ID has nothing discovered
            // to match.
            if (!String.IsNullOrWhiteSpace(AppDomain.CurrentDomain.BaseDirectory))
            {
                m_oConverterManager.FindConverters(AppDomain.CurrentDomain.BaseDirectory);
            }
            // Receives the credential requests sent from the retry loop in ExportTrackItDataModel.
            // Because ShowUserCredentials joins its dialog thread, Send returns only after the
            // dialog has closed.
            Messenger.Default.Register<DlgUserCredentialsModel>(this, ShowUserCredentials);
        }
        #endregion Public constructors

        #region Public functions

        /// <summary>
        /// STA is needed because LogWindow and the edit dialog are WPF windows shown on this
        /// thread. The method returns an eExportServiceResult code as the process exit code.
        /// </summary>
        [STAThread]
        public static Int32 Main(String[] p_arrCommandLineArguments)
        {
            log4net.Config.XmlConfigurator.Configure();
            #region Check for running instance

            try
            {
                // When the helper reports an instance with the same assembly name already running,
                // this process ends with InstanceAlreadyRunning and does nothing else.
                if (SingleInstanceHelper.ActivateExistingInstance(Assembly.GetExecutingAssembly().GetName().Name))
                {
                    Environment.ExitCode = (int)eExportServiceResult.InstanceAlreadyRunning;
                    return (int)eExportServiceResult.InstanceAlreadyRunning;
                }
            }
            catch (Exception)
            {
                msro_oLogger.Fatal(ExportServiceResource.LOGERROR_ParameterMissing);
                Environment.ExitCode = (int)eExportServiceResult.GeneralException;
                return (int)eExportServiceResult.GeneralException;
            }

            #endregion Check for running instance

            Boolean l_bUseGui = true;

            #region Special Case reset user name and password.

            // The switches are matched as substrings of any argument, not as whole arguments. /r
            // is checked before everything else: it deletes the stored credentials and ends with
            // Success, ignoring /f.
            if (!String.IsNullOrWhiteSpace(p_arrCommandLineArguments.FirstOrDefault(x => x.Contains(@"/r"))))
            {
                UserCredentials.DeleteStoredCredentials();
                return (int)eExportServiceResult.Success;
            }

            #endregion Special Case reset user name and password.

            #region Parse commandline

            // /l turns off every window: errors are only logged and the headless path below is
            // taken.
            if (!String.IsNullOrWhiteSpace(p_arrCommandLineArguments.FirstOrDefault(x => x.Contains(@"/l"))))
            {
                l_bUseGui = false;
            }

            // The file name must follow /f. For example, with arguments {"/l","/f"} the index is
            // 1, and 1 + 1 >= 2, so ParameterMissing is returned.
            Int32 l_iIndex = Array.IndexOf(p_arrCommandLineArguments, "/f");
            if (l_iIndex + 1 >= p_arrCommandLineArguments.Length)
            {
                if (l_bUseGui)
                {
                    LogWindow l_oLogWindow = new LogWindow();
                    Console.WriteLine(ExportServiceResource.LOGERROR_ParameterMissing);
                    msro_oLogger.Error(ExportServiceResource.LOGERROR_ParameterMissing);
                    l_oLogWindow.ShowDialog();
                    l_oLogWindow.Dispose();
                }
                Environment.ExitCode = (int)eExportServiceResult.ParameterMissing;
                return (int)eExportServiceResult.ParameterMissing;
            }
            String l_strFilename = p_arrCommandLineArguments[l_iIndex + 1].Trim();

            #endregion Parse commandline

            if (!File.Exists(l_strFilename))
            {
                if (l_bUseGui)
                {
                    LogWindow l_oLogWindow = new LogWindow();
                    Console.WriteLine(@"{0} - {1}", ExportServiceResource.LOGERROR_FileNotExist, l_strFilename);
                    msro_oLogger.Error(String.Format(@"{0} - {1}", ExportServiceResource.LOGERROR_FileNotExist, l_strFilename));
                    l_oLogWindow.ShowDialog();
                    l_oLogWindow.Dispose();
                }
                Environment.ExitCode = (int)eExportServiceResult.RequestFileNotFound;
                return (int)eExportServiceResult.RequestFileNotFound;
            }

            // ProcessWithGUI reports its outcome only through Environment.ExitCode, which is why
            // that value is returned here. The log window opens after all processing has ended.
            if (l_bUseGui)
            {
                using (var l_oAutoactor = new ExportService(l_strFilename, true))
                {
                    LogWindow l_oLogWindow = new LogWindow();
                    l_oAutoactor.ProcessWithGUI();

                    l_oLogWindow.ShowDialog();
                    l_oLogWindow.Dispose();
                }

                return Environment.ExitCode;
            }
            // Each task is waited on in turn. A nonzero conversion result ends the run before
            // anything is written or uploaded.
            try
            {
                using (var l_oAutoactor = new ExportService(l_strFilename))
                {
                    Task<Int32> l_oLoadTrackItDataModelTask = l_oAutoactor.ReadAndConvertToTrackItDataModel();
                    l_oLoadTrackItDataModelTask.Wait();
                    if (l_oLoadTrackItDataModelTask.Result != 0)
                    {
                        return l_oLoadTrackItDataModelTask.Result;
                    }

                    Task<Int32> l_iExportTrackItDataModelTask = l_oAutoactor.ExportTrackItDataModel();
                    l_iExportTrackItDataModelTask.Wait();
                    return l_iExportTrackItDataModelTask.Result;
                }
            }
            catch (Exception ex)
            {
                msro_oLogger.Error(String.Format(@"{0} - {1}", ExportServiceResource.LOGERROR_ConverterUnspecifiedException, ex));
            }

            // Reached only when the headless path threw; the exception has already been logged
            // above.
            return (int)eExportServiceResult.GeneralException;
        }

        /// <summary>
        /// Set by ReadAndConvertToTrackItDataModel from the request or a default folder. The export
        /// file is written there, and temporary-file cleanup empties it.
        /// </summary>
        public String ExportPath { get; set; }
        public Boolean ShowLogging { get; set; }

        #endregion Public functions

        #region Public and Overriden Methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Works in two phases against the configured server. First a version check, which needs at
        /// least 1.1.0.0. Then the upload, which is repeated while the server denies access and the
        /// user confirms new credentials. Each phase builds its own InputParameters through
        /// FillInputParameters. Failures in the first phase dispose the service model and return
        /// straight away. Failures in the second phase become result codes, and its finally block
        /// deletes temporary files whatever the outcome.
        /// </summary>
        public async Task<Int32> ExportTrackItDataModel()
        {
            Int32 l_iResult = 0;
            // The headless run arrives here with the model not yet written (the GUI path writes it
            // after its dialog), so it is written the same way first.
            if (m_oTrackitDataModel.TrackitFileName == null)
            {
                m_oTrackitDataModel.ExportLimits = Converter.Interface.Configuration.Load().GetIsLimitsInExport(m_oTrackitDataModel.TrackItApplicationIdentifier);
                m_oTrackitDataModel.TrackitFileName = Path.Combine(ExportPath, $@"{m_oTrackitDataModel.TrackItApplicationIdentifier.ToString().ToLower()}-trackit-{Math.Abs(Guid.NewGuid().GetHashCode())}.xml");
                await SerializerToTrackit.SerializeToTrackitFormatAsync(m_oTrackitDataModel);
            }
            var l_oServiceModel = new ExportServiceModel();
            // The UI culture follows the configured language so that localized resource strings in
            // the logs match it. It is set again after each await because the continuation may
            // resume on a different thread.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(l_oServiceModel.ExportConfiguration.Language);
            try
            {
                using (var l_oInputParameters = new InputParameters())
                {
                    // FillInputParameters returns true only when the configured URL is not a valid
                    // absolute URI, and it then hands back NoDatabaseSelected.
                    if (FillInputParameters(l_oServiceModel, l_oInputParameters, out var l_iExportTrackItDataModel))
                    {
                        l_oServiceModel.Dispose();
                        return l_iExportTrackItDataModel;
                    }
                    msro_oLogger.Debug(String.Format(ExportServiceResource.LOGINFO_CheckingTrackItVersion, l_oInputParameters.ServerAddress));
                    var l_oVersion = await ExportLogic.CheckVersionAsync(l_oInputParameters);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(l_oServiceModel.ExportConfiguration.Language);
                    // A null version is treated as the server being unreachable.
                    if (l_oVersion == null)
                    {
                        msro_oLogger.Warn(ExportServiceResource.LOGWARN_TrackItServerVersion);
                        DeleteTemporaryFiles(l_oServiceModel, ExportPath);
                        msro_oLogger.Debug(@"Temporary files deleted.");
                        ConverterUtilities.UiInvoke();
                        l_oServiceModel.Dispose();
                        return (int)eExportServiceResult.ServerNotAvailable;
                    }
                    Version l_oMinimumVersion = new Version(1, 1, 0, 0);
                    if (l_oVersion.CompareTo(l_oMinimumVersion) < 0)
                    {
                        msro_oLogger.Warn(String.Format(ExportServiceResource.LOGWARN_TrackItVersionIncorrect, l_oMinimumVersion, l_oVersion));
                        DeleteTemporaryFiles(l_oServiceModel, ExportPath);
                        msro_oLogger.Debug(@"Temporary files deleted.");
                        ConverterUtilities.UiInvoke();
                        l_oServiceModel.Dispose();
                        return (int)eExportServiceResult.WrongServerVersion;
                    }
                    msro_oLogger.Debug(String.Format(ExportServiceResource.LOGINFO_TrackItVersionOk, l_oVersion));
                }
            }
            catch (ExporterException ex)
            {
                msro_oLogger.Error(ex.Message);
                ConverterUtilities.UiInvoke();
                l_oServiceModel.Dispose();
                return (int)eExportServiceResult.ExporterException;
            }
            catch (Exception ex)
            {
                msro_oLogger.Error(ExportServiceResource.LOGERROR_TrackItExporterUnspecifiedException, ex);
                ConverterUtilities.UiInvoke();
                l_oServiceModel.Dispose();
                return (int)eExportServiceResult.GeneralException;
            }

            try
            {
                // New parameters are needed because the first phase's InputParameters were
                // disposed at the end of its using block.
                using (var l_oInputParameters = new InputParameters())
                {
                    if (FillInputParameters(l_oServiceModel, l_oInputParameters, out var l_iExportTrackItDataModel))
                    {
                        l_oServiceModel.Dispose();
                        return l_iExportTrackItDataModel;
                    }
                    msro_oLogger.Debug(String.Format(ExportServiceResource.LOGINFO_StartTransferToDatabase, m_oTrackitDataModel.TrackitFileName, l_oInputParameters.ServerAddress));
                    ConverterUtilities.UiInvoke();
                    Boolean l_bSuccess;
                    // Repeats until one upload attempt succeeds. The only way out other than
                    // success is an exception, caught by the handlers below.
                    do
                    {
                        ConverterUtilities.UiInvoke();
                        try
                        {
                            var l_oImportDescriptor = await ExportLogic.ExecuteAsync(l_oInputParameters);
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(l_oServiceModel.ExportConfiguration.Language);
                            String l_strLogging;
                            // A run with zero created measurements still counts as Success; it is
                            // only logged as a warning, as are any skipped measurements.
                            if (l_oImportDescriptor.MeasurementsCreated == 0)
                            {
                                l_strLogging = ExportServiceResource.LOGINFO_NoMeasurementsTransfered;
                                msro_oLogger.Warn(l_strLogging);
                            }
                            else
                            {
                                l_strLogging = String.Format(ExportServiceResource.LOGINFO_MeasurementsTransfered, l_oImportDescriptor.MeasurementsCreated);
                                msro_oLogger.Info(l_strLogging);
                            }
                            if (l_oImportDescriptor.MeasurementsSkipped != 0)
                            {
                                l_strLogging = String.Format(ExportServiceResource.LOGINFO_MeasurementsSkipped, l_oImportDescriptor.MeasurementsSkipped);
                                msro_oLogger.Warn(l_strLogging);
                            }
                            ConverterUtilities.UiInvoke();

                            l_iResult = (int)eExportServiceResult.Success;
                            l_bSuccess = true;
                            msro_oLogger.Info(ExportServiceResource.LOGINFO_CompletedTransferToDatabase);
                            ConverterUtilities.UiInvoke();
                        }
                        catch (ExporterException ex)
                        {
                            msro_oLogger.Debug(ex);
                            ConverterUtilities.UiInvoke();
                            l_bSuccess = false;
                            //Bad user name or password
                            if ((ex.ExitCodes & ExitCodes.FailureAccessDenied) != ExitCodes.FailureAccessDenied)
                            {
                                l_oServiceModel.Dispose();
                                throw;
                            }
                            // The dialog model is built over the same InputParameters that the
                            // next attempt uses. Send blocks until the dialog closes, so Result is
                            // final when it is read.
                            DlgUserCredentialsModel l_oDlgUserCredentialsModel = new DlgUserCredentialsModel(l_oInputParameters);

                            Messenger.Default.Send(l_oDlgUserCredentialsModel);

                            // Cancel (false) or a dialog closed without a result (null) ends the
                            // loop with an access-denied ExporterException instead of retrying.
                            if (l_oDlgUserCredentialsModel.Result != true)
                            {
                                ConverterUtilities.UiInvoke();
                                l_oServiceModel.Dispose();
                                throw new ExporterException(ExportServiceResource.LOGERROR_UserAuthentication, ExitCodes.FailureAccessDenied);
                            }
                        }
                    } while (!l_bSuccess);
                }
                msro_oLogger.Debug(@"Temporary files deleted.");
                ConverterUtilities.UiInvoke();
            }
            catch (ExporterException ex)
            {
                msro_oLogger.Error(ex.Message);
                ConverterUtilities.UiInvoke();
                l_iResult = (int)eExportServiceResult.ExporterException;
            }
            catch (Exception ex)
            {
                msro_oLogger.Error(ExportServiceResource.LOGERROR_TrackItExporterUnspecifiedException, ex);
                ConverterUtilities.UiInvoke();
                l_iResult = (int)eExportServiceResult.GeneralException;
            }
            finally
            {
                // Runs on every outcome of the upload phase, including the rethrown exceptions.
                DeleteTemporaryFiles(l_oServiceModel, ExportPath);
                l_oServiceModel.Dispose();
            }

            return l_iResult;
        }
        /// <summary>
        /// Runs on a thread-pool thread. It waits until the request file is complete, then takes
        /// ExportPath from the request and checks that a server URL is configured. It then finds
        /// the converter matching the request's Source/ID and lets it fill m_oTrackitDataModel. It
        /// returns 0 on success or an eExportServiceResult code.
        /// </summary>
        public async Task<Int32> ReadAndConvertToTrackItDataModel()
        {
            return await Task.Run(() =>
            {
                var l_iResult = 0;
                ExportServiceModel l_oServiceModel = null;
                AvailableConverter l_oDetectedConverter = null;
                // Polls every 5 ms until the file can be opened with no sharing and is non-empty,
                // so a file still being written is not read half-finished. A file that stays
                // locked, empty or missing keeps this loop running.
                while (!IsFileReady(m_strRequestFile))
                {
                    Thread.Sleep(5);
                }
                var l_oXmlDocument = XDocument.Load(m_strRequestFile);
                // Any missing element along the MIMENIX/Content/Request/ExportDataPath chain gives
                // null, which selects the default folder below.
                ExportPath = l_oXmlDocument.Element("MIMENIX")?.Element("Content")?.Element("Request")?.Element("ExportDataPath")?.Value;

                if (ExportPath == null)
                {
                    // The default is <CommonApplicationData>\MIMENIX\Tools\ExportToDatabase.
                    ExportPath = Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"MIMENIX"), @"Tools"),  @"ExportToDatabase");
                }

                try
                {
                    l_oServiceModel = new ExportServiceModel();

                    // This is the same URL test that FillInputParameters applies later. Here it
                    // stops the run before any conversion work is done.
                    if (!Uri.TryCreate(UriTools.CombineSchemeAndUri(RemoteProtocol.Https, l_oServiceModel.ExportConfiguration.TrackitUrl), UriKind.Absolute, out Uri _))
                    {
                        msro_oLogger.Error(ExportServiceResource.LOGINFO_NoDatabaseConfigured);
                        DeleteTemporaryFiles(l_oServiceModel, ExportPath);
                        return (int)eExportServiceResult.NoDatabaseSelected;
                    }
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(l_oServiceModel.ExportConfiguration.Language);

                    XElement l_oSourceType = l_oXmlDocument.Element("MIMENIX")?.Element("Content")?.Element("Request")?.Element("Source")?.Element("ID");
                    String l_strSource = String.Empty;
                    if (l_oSourceType != null)
                    {
                        l_strSource = l_oSourceType.Value;
                    }
                    // A null result means no discovered converter matches the source ID, and the
                    // run ends with ConverterNotFound.
                    l_oDetectedConverter = m_oConverterManager.AvailableConvertersList.Find(l_strSource);
                    if (l_oDetectedConverter == null)
                    {
                        msro_oLogger.Fatal(String.Format(ExportServiceResource.LOGFATAL_NoConverterFound, l_strSource));
                        DeleteTemporaryFiles(l_oServiceModel, ExportPath);
                        return (int)eExportServiceResult.ConverterNotFound;
                    }
                    msro_oLogger.Debug(String.Format(ExportServiceResource.LOGINFO_ConverterFound, l_strSource));

                    msro_oLogger.Debug(@"Starting conversion to intermediate file format ...");
                    ConverterUtilities.UiInvoke();
                    // The converter receives the same export path before converting, so any files
                    // it writes land in the folder that cleanup empties.
                    l_oDetectedConverter.Instance.ExportPath = ExportPath;

                    // The whole request root is handed to the converter, which writes its result
                    // into the shared model rather than returning one.
                    l_oDetectedConverter.Instance.DoConvertFromXElement(l_oXmlDocument.Document?.Root, m_oTrackitDataModel);
                    msro_oLogger.Debug(@"Conversion to intermediate file format completed successfully.");
                    ConverterUtilities.UiInvoke();
                }
                catch (Exception ex)
                {
                    msro_oLogger.Error(ExportServiceResource.LOGERROR_TrackItExporterUnspecifiedException, ex);
                    ConverterUtilities.UiInvoke();
                    if (l_oServiceModel != null)
                    {
                        DeleteTemporaryFiles(l_oServiceModel, ExportPath);
                    }
                    return (int)eExportServiceResult.GeneralException;
                }
                finally
                {
                    // Disposing the entry also disposes its Instance, whether or not the
                    // conversion succeeded.
                    l_oDetectedConverter?.Dispose();
                    l_oServiceModel?.Dispose();
                }

                return l_iResult;
            });
        }

        /// <summary>
        /// Shows the edit dialog modally and returns its result: true to go on with the export,
        /// false if the user cancelled. It returns null if creating or showing the dialog threw;
        /// the caller treats both null and false as an abort.
        /// </summary>
        public Boolean? UpdateTrackItDataModel(TrackitDataModel.TrackitDataModel p_oTrackItDataModel, Converter.Interface.Configuration p_oConfiguration)
        {
            MainWindow l_oMainWindow = null;

            try
            {
                l_oMainWindow = new MainWindow(p_oConfiguration);
                l_oMainWindow.SetApplicationSpecificData(p_oTrackItDataModel);
                return l_oMainWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                msro_oLogger.Error(ExportServiceResource.LOGERROR_TrackItExporterUnspecifiedException, ex);
                ConverterUtilities.UiInvoke();
            }
            finally
            {
                l_oMainWindow?.Dispose();
            }

            return null;
        }

        #endregion Public and Overriden Methods

        #region Protected functions

        /// <summary>
        /// Disposes the converter manager once and nulls it, so repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(Boolean p_bDisposing)
        {
            if (!m_bIsDisposed)
            {
                if (p_bDisposing)
                {
                    if (m_oConverterManager != null)
                    {
                        m_oConverterManager.Dispose();
                        m_oConverterManager = null;
                    }
                }
            }

            m_bIsDisposed = true;
        }

        #endregion Protected functions

        #region Private and Overriden Methods

        /// <summary>
        /// Does nothing unless the configuration enables deleting temporary files. It then deletes
        /// every file directly in the export folder except those with a .config extension, compared
        /// case-insensitively: "a.XML" is deleted, "app.Config" is kept. Failures on single files
        /// are ignored so one locked file does not stop the rest.
        /// </summary>
        private static void DeleteTemporaryFiles(ExportServiceModel p_oServiceModel, String p_strExportPath)
        {
            if (p_oServiceModel.ExportConfiguration.IsDeleteTemporaryFiles)
            {
                foreach (String l_strName in Directory.GetFiles(p_strExportPath))
                {
                    try
                    {
                        FileInfo l_oFileInfo = new FileInfo(l_strName);
                        if (l_oFileInfo.Extension.ToLower() != @".config")
                        {
                            File.Delete(l_strName);
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// FileShare.None makes the open fail while any other handle is open on the file. Any
        /// exception, including a missing file, counts as not ready, and so does a zero-length
        /// file.
        /// </summary>
        private static Boolean IsFileReady(String p_strFilename)
        {
            try
            {
                using (FileStream l_oStream = File.Open(p_strFilename, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    return l_oStream.Length > 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The dialog gets its own STA foreground thread because the sender may be a thread-pool
        /// thread after an await, and such a thread cannot host a WPF window. Join makes
        /// Messenger.Send block until the dialog is closed.
        /// </summary>
        private static void ShowUserCredentials(DlgUserCredentialsModel p_oUserCredentialsModel)
        {
            Thread thread = new Thread(() =>
            {
                DlgUserCredentials dlgUserCredential = new DlgUserCredentials(p_oUserCredentialsModel);
                dlgUserCredential.ShowDialog();
            })
            {
                IsBackground = false
            };

            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
        }

        /// <summary>
        /// The return value means "stop": true with NoDatabaseSelected when the URL is invalid, and
        /// false with Success once the parameters are filled.
        /// </summary>
        private Boolean FillInputParameters(ExportServiceModel p_oServiceModel, InputParameters p_oInputParameters, out Int32 p_iExportTrackItDataModel)
        {
            if (!Uri.TryCreate(UriTools.CombineSchemeAndUri(RemoteProtocol.Https, p_oServiceModel.ExportConfiguration.TrackitUrl), UriKind.Absolute, out Uri l_oUrl))
            {
                p_iExportTrackItDataModel = (int)eExportServiceResult.NoDatabaseSelected;
                return true;
            }
            // Only the user name is copied from the stored credentials. Host and port come from
            // the parsed URL; when that URL is https with no port, Uri.Port gives 443.
            UserCredentials l_oCredentials = UserCredentials.LoadFromSettings();
            p_oInputParameters.ServerAddress = l_oUrl.Host;
            p_oInputParameters.ServerPort = l_oUrl.Port;
            p_oInputParameters.InputFile = m_oTrackitDataModel.TrackitFileName;
            p_oInputParameters.UserName = l_oCredentials.UserName;
            p_iExportTrackItDataModel = (int)eExportServiceResult.Success;
            return false;
        }

        /// <summary>
        /// Only acts while the thread is alive, so a call before ShowWaitBox or a second call does
        /// nothing. Aborting the thread is what ends its modal dialog.
        /// </summary>
        private void CloseWaitBox()
        {
            if (m_oWaitBoxThread != null && m_oWaitBoxThread.IsAlive)
            {
                m_oWaitBoxThread.Abort();
                m_oWaitBoxThread.Join();
                m_oWaitBoxThread = null;
            }
        }

        /// <summary>
        /// The GUI run shows a wait box while reading and converting, then offers the edit dialog
        /// if the configuration allows editing for this application. If confirmed, it writes the
        /// model file and uploads it under a second wait box. Every outcome is stored in
        /// Environment.ExitCode.
        /// </summary>
        private void ProcessWithGUI()
        {
            try
            {
                ShowWaitBox(ExportServiceResource.WAITBOX_ReadingData);
                Task<Int32> loadFromXMLTask = ReadAndConvertToTrackItDataModel();
                loadFromXMLTask.Wait();
                ConverterUtilities.UiInvoke();

                Thread.Sleep(500);
                CloseWaitBox();

                if (loadFromXMLTask.Result != 0)
                {
                    Environment.ExitCode = loadFromXMLTask.Result;
                    return;
                }

                // The result starts as true, so when editing is not allowed the export goes ahead
                // without a dialog.
                Boolean? l_bResult = true;
                Converter.Interface.Configuration l_oConfigData = Converter.Interface.Configuration.Load();
                if (l_oConfigData.AllowEditing(m_oTrackitDataModel.TrackItApplicationIdentifier))
                {
                    l_bResult = UpdateTrackItDataModel(m_oTrackitDataModel, l_oConfigData);
                }

                // ExportLimits is set from a fresh configuration load after any editing, and
                // before the cancel check.
                Converter.Interface.Configuration l_oConfig = Converter.Interface.Configuration.Load();
                this.m_oTrackitDataModel.ExportLimits = l_oConfig.GetIsLimitsInExport(this.m_oTrackitDataModel.TrackItApplicationIdentifier);
                ConverterUtilities.UiInvoke();

                // Both null (the dialog threw) and false (the user cancelled) end the run without
                // an upload.
                if (!l_bResult.HasValue || !l_bResult.Value)
                {
                    msro_oLogger.Info(ExportServiceResource.LOGINFO_ImportAbortedByUser);
                    return;
                }
                ShowWaitBox(ExportServiceResource.WAITBOX_ExportingTrackitDataModel);

                    // The file name is the lower-cased identifier plus the absolute value of a
                    // random GUID's hash: for an identifier printing as Foo and a hash of -42, it
                    // is foo-trackit-42.xml.
                    String l_strFileName = Path.Combine(ExportPath, $@"{m_oTrackitDataModel.TrackItApplicationIdentifier.ToString().ToLower()}-trackit-{Math.Abs(Guid.NewGuid().GetHashCode())}.xml");
                    m_oTrackitDataModel.TrackitFileName = l_strFileName;
                SerializerToTrackit.SerializeToTrackitFormatAsync(m_oTrackitDataModel).Wait();
                ConverterUtilities.UiInvoke();

                // TrackitFileName is already set at this point, so ExportTrackItDataModel skips
                // its own write step and goes straight to the server.
                Environment.ExitCode = ExportTrackItDataModel().Result;
                ConverterUtilities.UiInvoke();

                Thread.Sleep(500);
                CloseWaitBox();
            }
            catch (Exception ex)
            {
                // The wait box thread is aborted here without being joined or cleared.
                m_oWaitBoxThread?.Abort();
                Environment.ExitCode = (int)eExportServiceResult.GeneralException;
                msro_oLogger.Error(String.Format(@"{0} - {1}", ExportServiceResource.LOGERROR_ConverterUnspecifiedException, ex));
            }
            finally
            {
                // Runs on every outcome, including the early returns, using a fresh service model
                // because none is kept in this method.
                DeleteTemporaryFiles(new ExportServiceModel(), ExportPath);
            }
        }
        /// <summary>
        /// The wait box runs its own modal dialog on a background STA thread, so it cannot keep the
        /// process alive on its own. The field holds only the latest thread, which CloseWaitBox
        /// ends.
        /// </summary>
        private void ShowWaitBox(String p_strMessage)
        {
            m_oWaitBoxThread = new Thread(() =>
            {
                WaitBox l_oBox = new WaitBox(p_strMessage);
                l_oBox.ShowDialog();
            })
            {
                IsBackground = true
            };

            m_oWaitBoxThread.SetApartmentState(ApartmentState.STA);
            m_oWaitBoxThread.Start();
        }
        #endregion Private and Overriden Methods
    }
}
