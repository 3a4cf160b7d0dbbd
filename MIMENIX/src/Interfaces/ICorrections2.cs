using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
    using MIMENIXDefinesTlb51;

    /// <summary>
    /// Adds Clear and CopyFrom for ICorrectionsImmutable to the obsolete correction set.
    /// </summary>
    [System.Obsolete("Use interface ICorrections4 instead.")]
    public interface ICorrections2 : ICorrections, IAirDensityCorrections, ICorrectionsImmutable2, ICorrectionsImmutable, IAirDensityCorrectionsImmutable2, IAirDensityCorrectionsImmutable
    {
        //
        // Summary:
        //     Clears all previous set values.
        void Clear();
        //
        // Summary:
        //     Copies all information from another ICorrectionsImmutable structure.
        //
        // Parameters:
        //   p_oSorce:
        //     The ICorrectionsImmutable structure from which the information should be copied.
        //
        // Remarks:
        //
        void CopyFrom(ICorrectionsImmutable p_oSorce);
        
    }

}
