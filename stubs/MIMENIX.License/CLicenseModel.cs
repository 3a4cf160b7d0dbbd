// Stand-in for the CLicenseModel coclass of the MIMENIX.License licence model (not served here). No
// licence store is served, so no product has a registered or trial licence: every product asked for
// gets an unregistered licence, which the navigator refuses to start.
using MIMENIX.Interfaces;

namespace MIMENIX.License
{
    public interface CLicenseModel
    {
        void CreateFromRegistry();

        ILicense FindLicenseByName(ref string p_strName, ref string p_strVersion);
    }

    public class CLicenseModelClass : CLicenseModel
    {
        public void CreateFromRegistry()
        {
            // Nothing to read: there is no licence store here.
        }

        public ILicense FindLicenseByName(ref string p_strName, ref string p_strVersion)
        {
            if (string.IsNullOrWhiteSpace(p_strName))
                return null;
            return new CUnregisteredLicense { ApplicationName = p_strName, ApplicationVersion = p_strVersion };
        }

        private class CUnregisteredLicense : ILicense
        {
            public void Init(string p_strAppName, string p_strAppVersion, string p_strAppPath) => Init(p_strAppName, p_strAppVersion, p_strAppPath, string.Empty);

            public void Init(string p_strAppName, string p_strAppVersion, string p_strAppPath, string p_strTestVersion)
            {
                ApplicationName = p_strAppName;
                ApplicationVersion = p_strAppVersion;
                ApplicationPath = p_strAppPath;
                TestVersion = p_strTestVersion;
            }

            public int GetStatus() => (int)(LicenseStatus.Known | LicenseStatus.Unregistered);
            public string GetStatusText() => "Unregistered";
            public bool ShowLicenseControlCenter() => false;
            public int GetTrialDays() => 0;
            public int GetLicenseType() => 0;
            public override string ToString() => ApplicationName + " " + ApplicationVersion + ": " + GetStatusText();
            public string Owner => string.Empty;
            public string Company => string.Empty;
            public string SerialNumber => string.Empty;
            public string ApplicationName { get; set; }
            public string ApplicationVersion { get; set; }
            public string ApplicationPath { get; set; }
            public string ApplicationRevision { get; set; }
            public string ApplicationVersionFull => ApplicationVersion + (string.IsNullOrEmpty(ApplicationRevision) ? string.Empty : "." + ApplicationRevision);
            public string TestVersion { get; set; }
            public bool IsTestVersion => !string.IsNullOrEmpty(TestVersion) && TestVersion == ApplicationVersion;
            public string GetDisplayCaption() => ApplicationName + " (" + GetStatusText() + ")";
            public bool IsPartOfPacket => false;
            public string PacketName => string.Empty;
            public bool IsAlwaysRegistered { get; set; }
            public bool IsTrial() => false;
            public bool IsRegistered() => false;
        }
    }
}
