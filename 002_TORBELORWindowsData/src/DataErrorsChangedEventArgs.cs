/*
 * Carries the name of the property whose validation errors changed, set once when the object is
 * created.
 */
using System;

namespace TORBELOR.Windows.Data
{
	public class DataErrorsChangedEventArgs : EventArgs
	{
		public string PropertyName
		{
			get;
			private set;
		}

		public DataErrorsChangedEventArgs(string propertyName)
		{
			PropertyName = propertyName;
		}
	}
}
