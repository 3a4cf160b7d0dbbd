/*
 * Contract for a user name plus a SecureString password; implementers are disposable.
 */
using System;
using System.Security;

namespace MIMENIX.Applications.TrackIt.Exporter
{
   public interface ICredentials : IDisposable
   {
      String UserName
      {
         get;
         set;
      }

      SecureString Password
      {
         get;
         set;
      }
   }
}
