/*
 * Reorders the parameter view models in place by parameter name. On equal names, the
 * application-provided ones come first because ThenBy on the negated flag sorts false, meaning
 * provided, ahead of true.
 */
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel;
using System.Collections.ObjectModel;
using System.Linq;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg
{
   public static class Extensions
   {
      public static void Sort(this ObservableCollection<TrackItParameterViewModel> p_oObservableCollection)
      {
         var oList = p_oObservableCollection.OrderBy(y => y.OriginalTrackItParameter.Name).ThenBy(x => !x.IsApplicationProvided).ToList();
         // Clearing and re-adding keeps the same collection instance, so views bound to it see the
         // new order.
         p_oObservableCollection.Clear();
         foreach (var oParamVm in oList)
         {
            p_oObservableCollection.Add(oParamVm);
         }
      }
   }
}
