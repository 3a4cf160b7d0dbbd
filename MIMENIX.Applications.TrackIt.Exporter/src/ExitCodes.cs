/*
 * Process exit codes as bit flags; each failure kind owns one bit, so several can be combined.
 */
using System;

namespace MIMENIX.Applications.TrackIt.Exporter
{
   [Flags]
   public enum ExitCodes
   {
      Success = 0x0000,
      Failure = 0x0001,
      FailureCommandLine = 0x0002,
      FailureInputMissing = 0x0004,
      FailureOutputMissing = 0x0008,
      FailureXmlRead = 0x0010,
      FailureDatabase = 0x0020,
      FailureAccessDenied = 0x0040
   }
}
