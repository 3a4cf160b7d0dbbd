/*
 * Four status levels, ordered Success, Info, Warning, Error.
 */
namespace MIMENIX.Applications.TrackIt.Exporter
{
   public enum Status
   {
      Success,
      Info,
      Warning,
      Error
   }
}
