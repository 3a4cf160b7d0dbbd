namespace MIMENIX.Device.DetectorArray
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Property bag for detector settings, keyed either by a mimenixDetectorPropertyString member
    /// or by a plain string, with every value held as a string. Callers parse numbers, flags and
    /// timestamps themselves, so a value written through one key form must be read back in the same
    /// text format. Enumeration yields string key and value pairs even for entries added through
    /// the enum overloads. ContainsKey and TryGetValue return false rather than the value when the
    /// key is absent, which lets callers tell "not set" apart from an empty value. Several enum
    /// entries below give absence its own meaning, for example a single-range device when
    /// MeasRangeMode is missing. PropertiesChanged reports edits made through the setters and Add.
    /// </summary>
    [ComVisible(false)]
    public interface IProperties : IEnumerable<KeyValuePair<string, string>>
    {
        /// <summary>
        /// Gets the count of properties in this object.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        int Count { get; }
        
        /// <summary>
        /// Determines whether the specified key contains key.
        /// </summary>
        /// <param name="p_eKey">The key.</param>
        /// <returns>
        /// True on success.
        /// </returns>
        bool ContainsKey(mimenixDetectorPropertyString p_eKey);

        /// <summary>
        /// Determines whether the specified key contains key.
        /// </summary>
        /// <param name="p_strKey">The key.</param>
        /// <returns>
        /// True on success.
        /// </returns>
        bool ContainsKey(string p_strKey);

        /// <summary>
        /// Tries the get value.
        /// </summary>
        /// <param name="p_eKey">The property key.</param>
        /// <param name="p_oValue">value as string (out ref).</param>
        /// <returns>
        /// True on success.
        /// </returns>
        bool TryGetValue(mimenixDetectorPropertyString p_eKey, out string p_oValue);

        /// <summary>
        /// Tries the get value.
        /// </summary>
        /// <param name="p_strKey">The key as a string.</param>
        /// <param name="p_oValue">value as string (out ref).</param>
        /// <returns>
        /// True on success.
        /// </returns>
        bool TryGetValue(string p_strKey, out string p_oValue);

        /// <summary>
        /// Gets or sets the value with the specified key.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        /// <param name="p_eKey">The key.</param>
        /// <returns>The propertie value as string.</returns>
        string this[mimenixDetectorPropertyString p_eKey] { get; set; }

        /// <summary>
        /// Gets or sets the value with the specified key.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        /// <param name="p_strKey">The key.</param>
        /// <returns>The propertie value a a string.</returns>
        string this[string p_strKey] { get; set; }
        
        /// <summary>
        /// Adds the specified key.
        /// </summary>
        /// <param name="p_eKey">The key.</param>
        /// <param name="p_oValue">The value.</param>
        void Add(mimenixDetectorPropertyString p_eKey, string p_oValue);

        /// <summary>
        /// Adds the specified key.
        /// </summary>
        /// <param name="p_strKey">The key.</param>
        /// <param name="p_oValue">The value.</param>
        void Add(string p_strKey, string p_oValue);

        /// <summary>
        /// Occurs when [properties changed].
        /// </summary>
        event EventHandler<PropertiesChangedEventArgs> PropertiesChanged;
    }
}
