/*
 * Holds the default inclinometer as a const, so its value is compiled into each caller.
 */
namespace MIMENIX.Device
{
    public static class Constants
    {
        public const Interfaces.mimenixInclinometer DEFAULT_INCLINOMETER = Interfaces.mimenixInclinometer.Fasa;
    }
}
