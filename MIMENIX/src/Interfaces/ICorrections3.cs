using System.Collections.Generic;
using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
    using MIMENIXDefinesTlb51;

    /// <summary>
    /// Adds SetFlags, which writes the list that IAirDensityCorrectionsImmutable.Flags returns.
    /// </summary>
    [System.Obsolete("Use interface ICorrections4 instead.")]
    public interface ICorrections3 : ICorrections2, ICorrections, IAirDensityCorrections, ICorrectionsImmutable2, ICorrectionsImmutable, IAirDensityCorrectionsImmutable2, IAirDensityCorrectionsImmutable
    {
        //
        // Summary:
        //     Sets the flags of the correstions.
        //
        // Parameters:
        //   p_oFlags:
        //     List of flags of the corrections to be set, for values see mimenixCorrections.
        //
        // Remarks:
        //
        void SetFlags(List<mimenixCorrections> p_oFlags);
    }

}
