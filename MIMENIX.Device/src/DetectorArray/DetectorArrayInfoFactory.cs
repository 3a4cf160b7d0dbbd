/*
 * Resolves a detector key to its detector array description and caches the result in a static
 * dictionary, so each later call with the same key returns the same instance. Several keys share
 * one implementation class; where the key is passed to the constructor, that class can tell the
 * variants apart, but each key still gets its own cached object.
 */
using System;
using System.Collections.Generic;

namespace MIMENIX.Device.DetectorArray
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public class DetectorArrayInfoFactory
  {
    public static IDetectorArrayInfo GetDetectorArrayInfo(mimenixDetectorKey p_eDetectorKey)
    {
      // An entry is built only on first request. An unsupported key throws before anything is
      // added, so a later call with that key throws again.
      if (!msro_oMatrixInfoDictionary.ContainsKey(p_eDetectorKey))
      {
        switch (p_eDetectorKey)
        {
          case mimenixDetectorKey.LA48:
            msro_oMatrixInfoDictionary.Add(p_eDetectorKey, new La48DetectorArrayInfo());
            break;
          case mimenixDetectorKey.StarCheck:
            msro_oMatrixInfoDictionary.Add(p_eDetectorKey, new StarcheckDetectorArrayInfo());
            break;
          case mimenixDetectorKey.StarCheckMaxi:
          case mimenixDetectorKey.StarCheckMaxiMR:
            // StarCheckMaxi and StarCheckMaxiMR get separate instances of the same class, each
            // given its own key.
            msro_oMatrixInfoDictionary.Add(p_eDetectorKey, new StarcheckMaxiDetectorArrayInfo(p_eDetectorKey));
            break;
          case mimenixDetectorKey.TwoDArray:
          case mimenixDetectorKey.Octavius_729:
          case mimenixDetectorKey.TwoDArrayXDR:
          case mimenixDetectorKey.Octavius_729XDR:
          case mimenixDetectorKey.TwoDArrayDemo:
            msro_oMatrixInfoDictionary.Add(p_eDetectorKey, new Seven29FamilyDetectorArrayInfo(p_eDetectorKey));
            break;
          case mimenixDetectorKey.Octavius_1000:
          case mimenixDetectorKey.Octavius_1000XDR:
            msro_oMatrixInfoDictionary.Add(p_eDetectorKey, new Octavius1000DetectorArrayInfo(p_eDetectorKey));
            break;
          case mimenixDetectorKey.Octavius_1500:
          case mimenixDetectorKey.Octavius_1500MR:
          case mimenixDetectorKey.Octavius_1500XDR:
            msro_oMatrixInfoDictionary.Add(p_eDetectorKey, new Octavius1500DetectorArrayInfo(p_eDetectorKey));
            break;
          case mimenixDetectorKey.Octavius_3000:
            msro_oMatrixInfoDictionary.Add(p_eDetectorKey, new Octavius3000DetectorArrayInfo());
            break;
          default:
            throw new ArgumentException(string.Format("The detector key {0} is not supported.", p_eDetectorKey));
        }
      }
      return msro_oMatrixInfoDictionary[p_eDetectorKey];
    }

    #region Private Fields

    /// <summary>
    /// Shared by all callers for the life of the process; entries are only added and never removed.
    /// </summary>
    private static readonly Dictionary<mimenixDetectorKey, IDetectorArrayInfo> msro_oMatrixInfoDictionary = new Dictionary<mimenixDetectorKey, IDetectorArrayInfo>();

    #endregion
  }
}
