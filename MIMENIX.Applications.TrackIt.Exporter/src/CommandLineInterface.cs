/*
 * Runs one export from command-line parameters and turns the outcome into ExitCodes flags instead
 * of letting exceptions escape. Execute checks the input file, server address and port itself
 * first. It then calls ExportLogic.ExecuteAsync and maps any thrown exception to flags after
 * logging it.
 */
using MIMENIX.Components.Wpf;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using System;
using System.Threading.Tasks;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Provides access to the functionality accessible from the command line.
    /// </summary>
    public class CommandLineInterface
    {
        /// <summary>
        /// Creates an instance of the CommandLineInterface class.
        /// </summary>
        /// <param name="p_oParameters">Parameters provided through the command line.</param>
        public CommandLineInterface(InputParameters p_oParameters)
        {
            m_oParameters = p_oParameters ?? throw new ArgumentNullException();
        }

        /// <summary>
        /// Starts the export operation.
        /// </summary>
        public async Task<ExitCodes> Execute()
        {
            var l_eExitCode = ExitCodes.Success;
            if (String.IsNullOrWhiteSpace(m_oParameters.InputFile) || String.IsNullOrWhiteSpace(m_oParameters.ServerAddress) || !m_oParameters.ServerPort.HasValue)
            {
                // Flags are OR-ed, so a missing input and a missing server together yield
                // FailureInputMissing | FailureOutputMissing. A missing address and a missing port
                // both map to FailureOutputMissing, which then appears once.
                l_eExitCode |=
                    (String.IsNullOrWhiteSpace(m_oParameters.InputFile) ? ExitCodes.FailureInputMissing : ExitCodes.Success) |
                    (String.IsNullOrWhiteSpace(m_oParameters.ServerAddress) ? ExitCodes.FailureOutputMissing : ExitCodes.Success) |
                    (!m_oParameters.ServerPort.HasValue ? ExitCodes.FailureOutputMissing : ExitCodes.Success);
                return l_eExitCode;
            }

            try
            {
                await ExportLogic.ExecuteAsync(m_oParameters);
            }
            catch (ExporterException ex)
            {
                Logger.Instance.Exception(ex);
                // The exception carries its own flags, for example FailureAccessDenied when
                // authentication fails.
                l_eExitCode |= ex.ExitCodes;
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex);
                // Any other exception, including the parameter checks inside ExportLogic, is
                // reported only as Failure.
                l_eExitCode |= ExitCodes.Failure;
            }
            return l_eExitCode;
        }
        #region Members
        private readonly InputParameters m_oParameters;
        #endregion
    }
}
