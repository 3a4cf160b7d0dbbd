using System;
using MIMENIX.Interfaces;

namespace MIMENIX.Framework
{
	public partial class Accelerator2
	{
		/// <summary>
		/// Loading from and saving to the configuration is not supported on any view of this class.
		/// </summary>
		public void LoadFromConfiguration()
		{
			throw new NotSupportedException();
		}

		public void SaveToConfiguration()
		{
			throw new NotSupportedException();
		}
	}
}
