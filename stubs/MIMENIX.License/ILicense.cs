// Stand-in for the ILicense interface of the MIMENIX.License licence model (not served here). It joins
// the suite's own MIMENIX.Interfaces.ILicense (GetStatus, GetTrialDays, ...) and adds the two questions
// the navigator asks.
namespace MIMENIX.License
{
    public interface ILicense : MIMENIX.Interfaces.ILicense
    {
        bool IsTrial();

        bool IsRegistered();
    }
}
