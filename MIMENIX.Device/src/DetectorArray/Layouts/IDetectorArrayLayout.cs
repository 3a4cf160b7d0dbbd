using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray.Layouts
{
    /// <summary>
    /// Interface for detector array layouts.
    /// This interface needs to be implemented by the detector classes. Its members give access
    /// to the orthogonal layout properties of a detector array, i.e. number of profiles, number
    /// of chambers per profile, profile positions, chamber positions (per profile or global),...
    /// </summary>
    [ComVisible(false)]
    public interface IDetectorArrayLayout
    {
        /// <summary>
        /// Returns the total number of all chambers in this detector.
        /// </summary>
        /// <value>The total number of chambers.</value>
        int ChamberCountTotal { get; }

        int ChamberCountGT { get; }

        int ChamberCountLR { get; }

        /// <summary>
        /// Returns the number of chambers for each profile.
        /// </summary>
        /// <value>The chamber count per profile.</value>
        ProfileProperty<int> ChamberCount { get; }

        /// <summary>
        /// Start positions and position offsets are doubles, while chamber counts, start chambers
        /// and chamber offsets are integers.
        /// </summary>
        ProfileProperty<double> PositionStart { get; }

        ProfileProperty<double> PositionOffset { get; }

        ProfileProperty<double> InterProfilePositionOffset { get; }

        ProfileProperty<int> CenterProfileStartChamber { get; }

        /// <summary>
        /// Each profile's offset is an IntegerPair, so one value covers the negative side and one
        /// the positive side.
        /// </summary>
        ProfileProperty<IntegerPair> ProfileOffset { get; }

        ProfileProperty<int> ChamberOffset { get; }

        ProfileProperty<int> ProfilesCount { get; }

        /// <summary>
        /// Chamber numbers are a single list of short values rather than a ProfileProperty like the
        /// other members.
        /// </summary>
        IList<short> ChamberNumbers { get; }
    }
}
