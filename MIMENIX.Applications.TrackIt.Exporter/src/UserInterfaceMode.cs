/*
 * Selects between a graphical and a command-line user interface.
 */
namespace MIMENIX.Applications.TrackIt.Exporter
{
   public enum UserInterfaceMode
   {
      Gui,
      Cli,
   }
}
