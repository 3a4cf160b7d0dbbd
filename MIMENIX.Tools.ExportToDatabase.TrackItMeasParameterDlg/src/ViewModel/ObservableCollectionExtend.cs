/*
 * Appends items to an observable collection one at a time, skipping any the collection already
 * contains by its equality check. Repeats within the input are therefore added only once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel
{
   public static class ObservableCollectionExtend
   {
      public static void AddRange<TSource>(this ObservableCollection<TSource> p_oSource, IEnumerable<TSource> p_oItems)
      {
         foreach (var oItem in p_oItems)
         {
            if (!p_oSource.Contains(oItem))
            {
               p_oSource.Add(oItem);
            }
         }
      }
   }
}
