// Stand-in for the scans COM type library MIMENIXScansLib59 (not served here): its enums, with the members the callers use.
namespace MIMENIXScansLib59
{
    public enum mimenixScansError
    {
        mimenixScansError_None = 0,
        mimenixScansError_FileNotFound = 1,
        mimenixScansError_FileFormat = 2,
        mimenixScansError_FileWrite = 3,
        mimenixScansError_NoData = 4,
        mimenixScansError_UnknownDevice = 5
    }

    public enum mimenixDataFormat
    {
        mimenixDataFormat_MccDoseProfile = 0
    }

    public enum mimenixFileMode
    {
        mimenixFileMode_OverWrite = 0
    }
}
