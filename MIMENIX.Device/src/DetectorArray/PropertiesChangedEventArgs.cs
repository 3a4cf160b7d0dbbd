namespace MIMENIX.Device.DetectorArray
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Event data of IProperties.PropertiesChanged: the key, the kind of change and the new value.
    /// </summary>
    [ComVisible(false)]
    public class PropertiesChangedEventArgs : EventArgs
    {
        public PropertiesChangedEventArgs(string p_strKey, PropertyModification p_eModification, string p_strValue)
        {
            Key = p_strKey;
            Modification = p_eModification;
            Value = p_strValue;
        }

        public string Key { get; private set; }

        public PropertyModification Modification { get; private set; }

        public string Value { get; private set; }
    }
}
