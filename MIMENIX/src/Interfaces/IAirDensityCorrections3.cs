using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
    using MIMENIXDefinesTlb51;

    //
    // Summary:
    //     Contains all the information about the air density corrections of an ion chamber.
    //
    // Remarks:
    //
    public interface IAirDensityCorrections3 : IAirDensityCorrections2, IAirDensityCorrections, IAirDensityCorrectionsImmutable3, IAirDensityCorrectionsImmutable2, IAirDensityCorrectionsImmutable
    {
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
        void CopyFrom(IAirDensityCorrectionsImmutable3 p_oSorce);
    }
}
