/*
 * Declares a COM interface with the same typed XML-path get, set and delete members as
 * ELLETRAConfiguration, initialized from an application path with a file title, or from a single
 * path, instead of from a configuration section. Compared with ELLETRAConfiguration it declares no
 * SetObject, Commit, GetEntryDict or existence checks, and it adds a GeneralXMLDocument property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    /// <summary>
    /// IUnknown-based with its own Guid and no relation to ELLETRAConfiguration; its member order
    /// differs (GetSubFolders precedes GetStringDictionary here), so the two vtables are not
    /// interchangeable even where names match.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("035AFDCC-D5E1-46A5-B95C-167DBA76BE07")]
    public interface ELLETRAGeneralXML
    {
        void Initialize(string p_strApplicationPath, string p_strFileTitle);

        /// <summary>
        /// Initialize2 is a separate name rather than an overload, so COM clients see it under
        /// exactly this name.
        /// </summary>
        void Initialize2(string p_strPath);
        /// <summary>
        /// GeneralXMLDocument is declared in addition to ConfigurationDocument below; both are
        /// read-only strings.
        /// </summary>
        string GeneralXMLDocument { get; }
        void SetString(string p_strXMLPath, string Value);
        void SetInt32(string p_strXMLPath, int Value);
        void SetInt64(string p_strXMLPath, long Value);
        void SetSingle(string p_strXMLPath, float Value);
        void SetDouble(string p_strXMLPath, double Value);
        void SetBool(string p_strXMLPath, bool Value);

        string ConfigurationPath { get; }
        string ConfigurationDocument { get; }

        /// <summary>
        /// Scalar getters take a Default of the same type; array and list getters take only the
        /// path.
        /// </summary>
        string GetString(string p_strXMLPath, String Default);
        int GetInt32(string p_strXMLPath, int Default);
        long GetInt64(string p_strXMLPath, long Default);
        float GetSingle(string p_strXMLPath, float Default);
        double GetDouble(string p_strXMLPath, double Default);
        bool GetBool(string p_strXMLPath, bool Default);

        /// <summary>
        /// The ref arrays let an implementation replace the caller's array reference, not just read
        /// it.
        /// </summary>
        void SetStringArray(string p_strXMLPath, ref string[] Values);
        void SetInt32Array(string p_strXMLPath, ref int[] Values);
        void SetInt64Array(string p_strXMLPath, ref long[] Values);
        void SetSingleArray(string p_strXMLPath, ref float[] Values);
        void SetDoubleArray(string p_strXMLPath, ref double[] Values);
        void SetBoolArray(string p_strXMLPath, ref bool[] Values);

        /// <summary>
        /// These list overloads are hidden from COM, which sees only the array setters above.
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

        /// <summary>
        /// Get sub folders of folder with path p_strXMLPath
        /// </summary>
        /// <param name="p_strXMLPath">look here for folders</param>
        [ComVisible(false)]
        IList<string> GetSubFolders(string p_strXMLPath);

        [ComVisible(false)]
        IDictionary<string,string> GetStringDictionary(String p_strXMLPath);
        void Delete(string p_strXMLPath);
        void DeleteList(string p_strXMLPath);

        void DeleteDictionary(string p_strXMLPath);
        void DeleteAll();
        void DeleteWithFolder(string p_strXMLPath);
        void DeleteFolder(string p_strXMLPath);

        [ComVisible(false)]
        Version Version { get; set; }
        /// <summary>
        /// XMLType reports an eXMLType; that enum's NOTINITIALIZED is 0, the value of an unset
        /// field of that type.
        /// </summary>
        eXMLType XMLType { get; }
    }
}
