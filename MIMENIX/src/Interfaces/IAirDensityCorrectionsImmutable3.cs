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
    public interface IAirDensityCorrectionsImmutable3 : IAirDensityCorrectionsImmutable2, IAirDensityCorrectionsImmutable
    {
        //
        // Summary:
        //     Gets if the resulting k value concerning air density corrections is available.
        //
        // Returns:
        //     True if the value of k value concerning air density corrections is available,
        //     otherwise false.
        bool IsKAirDensityAvailable { get; }
        //
        // Summary:
        //     Gets if the value of total k is available.
        //
        // Returns:
        //     True if the value of total k is available, otherwise false.
        bool IsKTotalAvailable { get; }

        //
        // Summary:
        //     Gets the value of k air density corrections of the ion chamber.
        //
        // Returns:
        //     A double containing the value of k air density corrections of the ion chamber.
        double GetKAirDensity();
        //
        // Summary:
        //     Gets the value of k total of the ion chamber.
        //
        // Returns:
        //     A double containing the value of total k of the ion chamber.
        double GetKTotal();
    }
}
