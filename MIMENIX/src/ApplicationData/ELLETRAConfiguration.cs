/*
 * Declares a COM interface for typed reads, writes and deletes of values addressed by XML path
 * strings. Scalar get and set come in six types (string, Int32, Int64, Single, Double, Bool), with
 * array, list and dictionary variants and folder-level deletes. Both Initialize overloads take an
 * application path and an eConfigurationSection; the second also takes an eTransactionMode, whose
 * DelayCommit value sits beside the Commit method.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    /// <summary>
    /// Declared IUnknown-based, so COM clients bind to methods by vtable slot in declaration order;
    /// reordering members or inserting them above others changes the slots existing clients call.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C507BCB8-2148-4626-9C0B-766F6BD1A6A3")]
    public interface ELLETRAConfiguration
    {
        void Initialize(string p_strAppPath, eConfigurationSection p_eConfigType);
        void SetString(string p_strXMLPath, string Value);
        void SetInt32(string p_strXMLPath, int Value);
        void SetInt64(string p_strXMLPath, long Value);
        void SetSingle(string p_strXMLPath, float Value);
        void SetDouble(string p_strXMLPath, double Value);
        void SetBool(string p_strXMLPath, bool Value);
        string ConfigurationPath { get; }
        string ConfigurationDocument { get; }

        /// <summary>
        /// Scalar getters take a caller-supplied Default of the same type, while the array and list
        /// getters below take only the path.
        /// </summary>
        string GetString(string p_strXMLPath, String Default);
        int GetInt32(string p_strXMLPath, int Default);
        long GetInt64(string p_strXMLPath, long Default);
        float GetSingle(string p_strXMLPath, float Default);
        double GetDouble(string p_strXMLPath, double Default);
        bool GetBool(string p_strXMLPath, bool Default);

        /// <summary>
        /// Arrays are passed by ref, so an implementation may replace the caller's array reference
        /// as well as read it.
        /// </summary>
        void SetStringArray(string p_strXMLPath, ref string[] Values);
        void SetInt32Array(string p_strXMLPath, ref int[] Values);
        void SetInt64Array(string p_strXMLPath, ref long[] Values);
        void SetSingleArray(string p_strXMLPath, ref float[] Values);
        void SetDoubleArray(string p_strXMLPath, ref double[] Values);
        void SetBoolArray(string p_strXMLPath, ref bool[] Values);

        /// <summary>
        /// The IList overloads differ only by element type and are hidden from COM, so COM callers
        /// see only the array setters above.
        /// </summary>
        [ComVisible(false)]
        void SetList(string p_strXMLPath, IList<string> p_oValues);
        [ComVisible(false)]
        void SetList(string p_strXMLPath, IList<int> p_oValues);
        [ComVisible(false)]
        void SetList(string p_strXMLPath, IList<long> p_oValues);
        [ComVisible(false)]
        void SetList(string p_strXMLPath, IList<float> p_oValues);
        [ComVisible(false)]
        void SetList(string p_strXMLPath, IList<double> p_oValues);
        [ComVisible(false)]
        void SetList(string p_strXMLPath, IList<bool> p_oValues);

        [ComVisible(false)]
        void SetDictionary(string p_strXMLPath, IDictionary<string, string> p_oDictionary);
 
        string[] GetStringArray(string p_strXMLPath);
        int[] GetInt32Array(string p_strXMLPath);
        long[] GetInt64Array(string p_strXMLPath);
        float[] GetSingleArray(string p_strXMLPath);
        double[] GetDoubleArray(string p_strXMLPath);
        bool[] GetBoolArray(string p_strXMLPath);

        [ComVisible(false)]
        IList<string> GetStringList(string p_strXMLPath);

        [ComVisible(false)]
        IList<int> GetInt32List(string p_strXMLPath);

        [ComVisible(false)]
        IList<long> GetInt64List(string p_strXMLPath);

        [ComVisible(false)]
        IList<float> GetSingleList(string p_strXMLPath);

        [ComVisible(false)]
        IList<double> GetDoubleList(string p_strXMLPath);

        [ComVisible(false)]
        IList<bool> GetBoolList(string p_strXMLPath);

        [ComVisible(false)]
        IDictionary<string, string> GetStringDictionary(string p_strXMLPath);


        /// <summary>
        /// Get sub folders of folder with path p_strXMLPath
        /// </summary>
        /// <param name="p_strXMLPath">look here for folders</param>
        [ComVisible(false)]
        IList <string>GetSubFolders(string p_strXMLPath);

        void Delete(string p_strXMLPath);
        void DeleteList(string p_strXMLPath);

        void DeleteDictionary(string p_strXMLPath);

        void DeleteAll();
        void DeleteWithFolder(string p_strXMLPath);
        void DeleteFolder(string p_strXMLPath);

        /// <summary>
        /// get values in folder with path p_strXMLPath as a Dictionary; Key=Element name, Value= attribute "value"
        /// </summary>
        [ComVisible(false)]
        IDictionary <string,object> GetEntryDict(string p_strXMLPath);


        /// <summary>
        /// SetObject takes an untyped object, which crosses COM as a VARIANT because no MarshalAs
        /// narrows it.
        /// </summary>
        void SetObject(string p_strXMLPath, object p_oValue);

        bool IsStringEntryExisting(string p_strXMLPath);

        [ComVisible(false)]
        Version Version { get; set; }


        /// <summary>
        /// COM has no overloading; a type library export exposes this second Initialize under a
        /// decorated name such as Initialize_2, while managed callers pick it by argument count.
        /// </summary>
        void Initialize(string p_strAppPath, eConfigurationSection p_eConfigType, eTransactionMode p_eTranscationMode);

        void Commit();

        eXMLType XMLType { get; }

        /// <summary>
        /// IsBoolEntryExisting and IsSingleEntryExisting come after Commit and take the last vtable
        /// slots; IsStringEntryExisting is declared much earlier.
        /// </summary>
        bool IsBoolEntryExisting(string p_strXMLPath);
        bool IsSingleEntryExisting(string p_strXMLPath);
    }
}
