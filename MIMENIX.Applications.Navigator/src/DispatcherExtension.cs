using System;
using System.Windows.Threading;

namespace MIMENIX.Applications.Navigator
{
	public static class DispatcherExtension
	{
		/// <summary>
		/// Runs the action once on the dispatcher's thread after the given milliseconds.
		/// </summary>
		public static void DelayInvoke(this Dispatcher p_oDispatcher, int p_iMilliseconds, Action p_oAction)
		{
			// A running timer is held by its dispatcher, so no reference is kept here.
			new DispatcherTimer(TimeSpan.FromMilliseconds(p_iMilliseconds), DispatcherPriority.Normal, (s, e) =>
			{
				((DispatcherTimer)s).Stop();
				p_oAction();
			}, p_oDispatcher);
		}
	}
}
