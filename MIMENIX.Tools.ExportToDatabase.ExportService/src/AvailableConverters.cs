using System;
using System.Collections.Generic;

namespace MIMENIX.Tools.ExportToDatabase.ExportService
{
  //! list of all available plugins
  public sealed class AvailableConverters : List<AvailableConverter>
  {
    /// <summary>
    /// Returns the first entry whose instance reports an identifier equal to the argument, or null
    /// when none matches. Entries with a null instance are skipped.
    /// </summary>
    public AvailableConverter Find(string p_strApplicationIdentifier)
    {
      return Find(plugin_to_find => plugin_to_find.Instance != null && plugin_to_find.Instance.ApplicationIdentifier.Equals(p_strApplicationIdentifier));
    }
  }
}
