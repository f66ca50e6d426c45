/*
 * Reads the error text for one property, or for the whole object when the name is empty, and
 * returns it as a one-element array, or null when there is no error. A DataRowView without that
 * column, or an implementation that throws NotImplementedException, counts as having no error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace TORBELOR.Windows.Data
{
	internal static class DataErrorInfoExtensions
	{
		public static IEnumerable<string> GetErrorsForProperty(this IDataErrorInfo dataErrorInfo, string propertyName)
		{
			if (!string.IsNullOrEmpty(propertyName) && dataErrorInfo is DataRowView drView && !drView.DataView.Table.Columns.Contains(propertyName))
			{
				return null;
			}

			var error = default(string);

			try
			{
				error = string.IsNullOrEmpty(propertyName) ? dataErrorInfo.Error : dataErrorInfo[propertyName];
			}
			catch (NotImplementedException)
			{
				// ignore, simply check for property errors, valid
				error = null;
			}

			if (!string.IsNullOrEmpty(error))
			{
				return new[] { error };
			}

			return null;
		}
	}
}
