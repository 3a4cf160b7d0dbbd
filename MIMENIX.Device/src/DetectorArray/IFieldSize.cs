namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Field size in mm (implemented by FieldSize).
    /// </summary>
    [ComVisible(false)]
    public interface IFieldSize
    {
        float Inplane { get; }

        float Crossplane { get; }
    }
}
