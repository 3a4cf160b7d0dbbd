namespace MIMENIX.Device.DetectorArray
{
  using System;  
  using System.Collections.Generic;
  using System.IO;
  using System.IO.Compression;
  using System.Runtime.Serialization;  
  using System.Security.Cryptography;
  using System.Xml;

  public static class Serialization
  {
    public static SymmetricAlgorithm DefaultCrpytoProvider
    {
      get
      {
        return new AesCryptoServiceProvider
               {
                 Key = new byte[32], // placeholder key
                 IV = new byte[16],  // placeholder IV
               };
      }
    }

    #region Enums

    /// <summary>
    /// Data format to be serialized.
    /// </summary>
    public enum Format
    {
      /// <summary>
      /// Xml data format.
      /// </summary>
      XML,

      /// <summary>
      /// Binary data format.
      /// </summary>
      Binary,

      /// <summary>
      /// Encrypted data format.
      /// </summary>
      Encrypted
    }

    #endregion

    #region Methods: Serialize

    /// <summary>
    /// Serializes an object to xml data. 
    /// </summary>
    /// <typeparam name="T">Any serializable type.</typeparam>
    /// <param name="p_oObject">Object to be serialized.</param>
    /// <param name="p_strFileName">Path to file where data are to be written into.</param>
    public static void Serialize<T>(this T p_oObject, string p_strFileName)
    {
      Serialize(p_oObject, p_strFileName, Format.XML, null, null);
    }

    /// <summary>
    /// Serializes an object instance
    /// </summary>
    /// <typeparam name="T">The type of the object.</typeparam>
    /// <param name="p_oObject">Object to be serialized.</param>
    /// <param name="p_strFileName">Path to file where data are to be written into.</param>
    /// <param name="p_eDataFormat">Format to write the XML data in.</param>
    public static void Serialize<T>(this T p_oObject, string p_strFileName, Format p_eDataFormat)
    {
      Serialize(p_oObject, p_strFileName, p_eDataFormat, null, null);
    }

    /// <summary>
    /// Serializes an object instance
    /// </summary>
    /// <typeparam name="T">The type of the object.</typeparam>
    /// <param name="p_oObject">Object to be serialized.</param>
    /// <param name="p_strFileName">Path to file where data are to be written into.</param>
    /// <param name="p_eDataFormat">Format to write the XML data in.</param>
    /// <param name="p_oKnownTypes">List of serialized types.</param>
    public static void Serialize<T>(this T p_oObject, string p_strFileName, Format p_eDataFormat, IEnumerable<Type> p_oKnownTypes)
    {
      Serialize(p_oObject, p_strFileName, p_eDataFormat, p_oKnownTypes, null);
    }

    /// <summary>
    /// Serializes an object instance
    /// </summary>
    /// <typeparam name="T">The type of the object.</typeparam>
    /// <param name="p_oObject">Object to be serialized.</param>
    /// <param name="p_strFileName">Path to file where data are to be written into.</param>
    /// <param name="p_eDataFormat">Format to write the XML data in.</param>
    /// <param name="p_oKnownTypes">List of serialized types.</param>
    /// <param name="p_oCryptoProvider">Encryption provider.</param>
    public static void Serialize<T>(this T p_oObject, string p_strFileName, Format p_eDataFormat, IEnumerable<Type> p_oKnownTypes, SymmetricAlgorithm p_oCryptoProvider)
    {
      using (FileStream oStream = new FileStream(p_strFileName, FileMode.Create))
      {
        switch (p_eDataFormat)
        {
          case Format.XML:
            SerializeToXml(p_oObject, oStream, p_oKnownTypes);
            break;

          case Format.Binary:
            SerializeToBinary(p_oObject, oStream, p_oKnownTypes);
            break;

          case Format.Encrypted:
            if (p_oCryptoProvider == null)
            {
              throw new ArgumentException("A crypto provider is needed for encrypted serialization.");
            }

            SerializeToEncrypted(p_oObject, oStream, p_oKnownTypes, p_oCryptoProvider);
            break;

          default:
            throw new ArgumentException("Invalid data format.");
        }
      }
    }

    private static void SerializeToXml<T>(T p_oObject, Stream p_oStream, IEnumerable<Type> p_oKnownTypes)
    {
      XmlWriterSettings oSettings = new XmlWriterSettings 
                                    {
                                      Indent = true, 
                                      IndentChars = "\t"
                                    };

      using (XmlWriter oWriter = XmlWriter.Create(p_oStream, oSettings))
      {
        SerializeFromObject(p_oObject, oWriter, p_oKnownTypes);
      }   
    }

    private static void SerializeToBinary<T>(T p_oObject, Stream p_oStream, IEnumerable<Type> p_oKnownTypes)
    {
      using (GZipStream oGZipStream = new GZipStream(p_oStream, CompressionMode.Compress))
      {
        using (XmlDictionaryWriter oWriter = XmlDictionaryWriter.CreateBinaryWriter(oGZipStream)) //Conformance, Disable this message - WCF API14001
        {
          SerializeFromObject(p_oObject, oWriter, p_oKnownTypes);
        }
      }
    }

    private static void SerializeToEncrypted<T>(T p_oObject, Stream p_oStream, IEnumerable<Type> p_oKnownTypes, SymmetricAlgorithm p_oCryptoProvider)
    {
      using (CryptoStream oStream = new CryptoStream(p_oStream, p_oCryptoProvider.CreateEncryptor(), CryptoStreamMode.Write))
      {
        SerializeToBinary(p_oObject, oStream, p_oKnownTypes);
      }
    }

    private static void SerializeFromObject<T>(T p_oObject, XmlWriter p_oWriter, IEnumerable<Type> p_oKnownTypes)
    {
      DataContractSerializer oContractSerializer = p_oKnownTypes != null ?
          new DataContractSerializer(typeof(T), p_oKnownTypes) : new DataContractSerializer(typeof(T));

      oContractSerializer.WriteObject(p_oWriter, p_oObject);
    }
    #endregion

    #region Methods: DeSerialize

    /// <summary>
    /// XML-Deserializes an object.
    /// </summary>
    /// <typeparam name="T">The object type.</typeparam>
    /// <param name="p_strFileName">Path to the source file.</param>
    /// <returns>Dataobject of given type containing XML data.</returns>
    public static T DeSerialize<T>(string p_strFileName)
    {
      return DeSerialize<T>(p_strFileName, Format.XML, null, null);
    }

    /// <summary>
    /// XML-Deserializes an object.
    /// </summary>
    /// <typeparam name="T">The type of the resulting object.</typeparam>
    /// <param name="p_strFileName">Path to the source file.</param>
    /// <param name="p_eDataFormat">Format to write the XML data in.</param>
    /// <returns>Dataobject of given type containing XML data.</returns>
    public static T DeSerialize<T>(string p_strFileName, Format p_eDataFormat)
    {
      return DeSerialize<T>(p_strFileName, p_eDataFormat, null, null);
    }

    /// <summary>
    /// XML-Deserializes an object.
    /// </summary>
    /// <typeparam name="T">The type of the resulting object.</typeparam>
    /// <param name="p_strFileName">Path to the source file.</param>
    /// <param name="p_eDataFormat">Format to write the XML data in.</param>
    /// <param name="p_oKnownTypes">List of serialized types.</param>
    /// <returns>Dataobject of given type containing XML data.</returns>
    public static T DeSerialize<T>(string p_strFileName, Format p_eDataFormat, IEnumerable<Type> p_oKnownTypes)
    {
      return DeSerialize<T>(p_strFileName, p_eDataFormat, p_oKnownTypes, null);
    }

    /// <summary>
    /// XML-Deserializes an object.
    /// </summary>
    /// <typeparam name="T">The type of the resulting object.</typeparam>
    /// <param name="p_strFileName">Path to the source file.</param>
    /// <param name="p_eDataFormat">Format to write the XML data in.</param>
    /// <param name="p_oKnownTypes">List of serialized types.</param>
    /// <param name="p_oCryptoProvider">Encryption provider.</param>
    /// <returns>Dataobject of given type containing XML data.</returns>
    public static T DeSerialize<T>(string p_strFileName, Format p_eDataFormat, IEnumerable<Type> p_oKnownTypes, SymmetricAlgorithm p_oCryptoProvider)
    {
      T tResult;
      using (FileStream oFileStream = new FileStream(p_strFileName, FileMode.Open, FileAccess.Read))
      {
        switch (p_eDataFormat)        
        {
          case Format.XML:
            tResult = DeSerializeFromXml<T>(oFileStream, p_oKnownTypes);
            break;

          case Format.Binary:
            tResult = DeSerializeFromBinary<T>(oFileStream, p_oKnownTypes);
            break;

          case Format.Encrypted:
            if (p_oCryptoProvider == null)
            {
              throw new ArgumentException("A crypto provider is needed for encrypted deserialization.");
            }

            tResult = DeSerializeFromEncrypted<T>(oFileStream, p_oKnownTypes, p_oCryptoProvider);
            break;

          default:
            throw new ArgumentException("Invalid data format.");
        }
      }

      return tResult;
    }

    private static T DeSerializeFromXml<T>(Stream p_oStream, IEnumerable<Type> p_oKnownTypes)
    {
      using (XmlDictionaryReader oReader = XmlDictionaryReader.CreateTextReader(p_oStream, new XmlDictionaryReaderQuotas()))
      {       
        return DeSerializeToObject<T>(oReader, p_oKnownTypes);
      }
    }  

    private static T DeSerializeFromBinary<T>(Stream p_oStream, IEnumerable<Type> p_oKnownTypes)
    {
      using (GZipStream oGZipStream = new GZipStream(p_oStream, CompressionMode.Decompress))
      {      
        using (XmlDictionaryReader oReader = XmlDictionaryReader.CreateBinaryReader(oGZipStream, new XmlDictionaryReaderQuotas()))
        {   
          return DeSerializeToObject<T>(oReader, p_oKnownTypes);
        }
      }
    }

    private static T DeSerializeFromEncrypted<T>(Stream p_oStream, IEnumerable<Type> p_oKnownTypes, SymmetricAlgorithm p_oCryptoProvider)
    {
      if (p_oCryptoProvider == null)
      {
        throw new ArgumentNullException();
      }

      using (CryptoStream oStream = new CryptoStream(p_oStream, p_oCryptoProvider.CreateDecryptor(), CryptoStreamMode.Read))
      {
        return DeSerializeFromBinary<T>(oStream, p_oKnownTypes);
      }
    }

    private static T DeSerializeToObject<T>(XmlReader p_oReader, IEnumerable<Type> p_oKnownTypes)
    {
      DataContractSerializer oContractSerializer = p_oKnownTypes != null ?
          new DataContractSerializer(typeof(T), p_oKnownTypes) : new DataContractSerializer(typeof(T));
      
      return (T)oContractSerializer.ReadObject(p_oReader);
    }
    #endregion
  }
}
