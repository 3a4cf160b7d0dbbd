using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
    using MIMENIXDefinesTlb51;

    /// <summary>
    /// Adds Clear and CopyFrom to the obsolete air density interface; replaced by
    /// IAirDensityCorrections3.
    /// </summary>
    [System.Obsolete("Use interface IAirDensityCorrections3 instead.")]
    public interface IAirDensityCorrections2 : IAirDensityCorrections, IAirDensityCorrectionsImmutable2, IAirDensityCorrectionsImmutable
    {
        //
        // Summary:
        //     Clears all previous set values.
        void Clear();
        //
        // Summary:
        //     Copies all information from another IAirDensityCorrectionsImmutable structure.
        //
        // Parameters:
        //   p_oSorce:
        //     The IAirDensityCorrectionsImmutable structure from which the information should
        //     be copied.
        //
        // Remarks:
        //
        void CopyFrom(IAirDensityCorrectionsImmutable p_oSorce);
        
    }

}
