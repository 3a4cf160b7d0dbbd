/*
 * Read-only export settings (input file, server address, optional port) extending the credentials
 * contract.
 */
using System;

namespace MIMENIX.Applications.TrackIt.Exporter
{
   public interface IExportParameters : ICredentials, IDisposable
   {
      String InputFile
      {
         get;
      }

      String ServerAddress
      {
         get;
      }

      Int32? ServerPort
      {
         get;
      }
   }
}
