using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using System;
using System.IO;
using System.Reflection;

namespace MIMENIX.Tools.ExportToDatabase.ExportService
{
  //! manager for converters
  public sealed class ConverterManager : IDisposable
  {
    public ConverterManager()
    {
      m_bIsDisposed = false;
      AvailableConvertersList = new AvailableConverters();
    }

    /// <summary>
    /// loaded converters
    /// </summary>
    public AvailableConverters AvailableConvertersList { get; }

    #region IDisposable implementation

    public void Dispose()
    {
      Dispose(true);
    }

    /// <summary>
    /// The flag is set even when called with false, so a later call with true releases nothing.
    /// </summary>
    private void Dispose(bool p_bDisposing)
    {
      if (!m_bIsDisposed && p_bDisposing)
      {
        foreach (AvailableConverter available_converter in AvailableConvertersList)
        {
          // Entries are added even when instance creation left Instance null, so the check is
          // required.
          if (available_converter.Instance != null)
          {
            available_converter.Instance.Dispose();
            available_converter.Instance = null;
          }
        }
        // Clearing after disposal keeps Find from returning converters whose instance is already
        // released.
        AvailableConvertersList.Clear();
      }
      m_bIsDisposed = true;
    }
    #endregion

    /// <summary>
    /// Methode to find converter dlls.
    /// </summary>
    /// <param name="p_strPath">
    /// Path where converter dlls are located.
    /// </param>
    public void FindConverters(string p_strPath)
    {
      // Clear the list.
      AvailableConvertersList.Clear();

      // Collect list of files.
      string[] p_straStrings = Directory.GetFiles(p_strPath);

      // Process every single file.
      foreach (string strFile in p_straStrings)
      {
        // The extension comparison is case-sensitive and ordinal, so a file named ".DLL" is
        // skipped.
        FileInfo picked_file = new FileInfo(strFile);
        // Check if it is a dll.
        if (picked_file.Extension.Equals(".dll"))
        {
          // Any failure to load or scan a file is swallowed, and that file's converters are
          // skipped. Converters already added from that file stay in the list.
          try
          {
            // Try to create instance object.
            AddConverter(strFile);
          }
          catch { }
        }
      }
    }

    /// <summary>
    /// Methode to parse a file and add its converters.
    /// </summary>
    /// <param name="p_strFileName">
    /// File name to be parsed.
    /// </param>
    private void AddConverter(string p_strFileName)
    {
      // Load assembly from file.
      Assembly assembly = Assembly.LoadFrom(p_strFileName);

      // Walk through each type in the assembly looking for our class.
      foreach (Type type in assembly.GetTypes())
      {
        if (type.IsPublic)
        {
          if (!type.IsAbstract)
          {
            // The interface is matched by full name ignoring case. A type can therefore match
            // without being assignable to the interface the host loaded, and it is then kept with
            // a null Instance.
            if (type.GetInterface(typeof(ELLETRAExportToDatabase).FullName, true) != null)
            {
              AvailableConverter converter = new AvailableConverter
              {
                AssemblyPath = p_strFileName
              };

              // Create an instance.
              Object converter_instance = Activator.CreateInstance(assembly.GetType(type.ToString()));
              if (converter_instance is ELLETRAExportToDatabase)
              {
                converter.Instance = (ELLETRAExportToDatabase)converter_instance;
              }
              AvailableConvertersList.Add(converter);
            }
          }
        }
      }
    }

    /// <summary>
    /// control dispose
    /// </summary>
    private bool m_bIsDisposed;
  }
}
