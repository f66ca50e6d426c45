/*
 * Wraps the DataAnnotations Validator so that validation never passes argument exceptions to the
 * caller. A null instance or a null context returns false at once, and a caught ArgumentException,
 * including ArgumentNullException, also becomes false. A false result can therefore mean either
 * that rules failed or that the call could not run, and the return value alone does not tell these
 * apart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace TORBELOR.Windows.Data
{
	internal class SafeValidator
	{
		public static bool TryValidateObject(
			object instance,
			ValidationContext validationContext,
			ICollection<ValidationResult> validationResults,
			bool validateAllProperties)
		{
			if (instance == null)
			{
				return false;
			}

			try
			{
				return Validator.TryValidateObject(instance, validationContext, validationResults, validateAllProperties);
			}
			catch (ArgumentNullException)
			{
				// ignore, instance is null
			}
			catch (ArgumentException)
			{
				// ignore, instance is null, or the passed in validationResults list is read-only and validation fails
			}

			return false;
		}

		public static bool TryValidateProperty(
			object value,
			ValidationContext validationContext,
			ICollection<ValidationResult> validationResults)
		{
			if (validationContext == null)
			{
				return false;
			}

			try
			{
				return Validator.TryValidateProperty(value, validationContext, validationResults);
			}
			catch (ArgumentNullException)
			{
				// ignore, instance is null
			}
			catch (ArgumentException)
			{
				// ignore, instance is null, or the passed in validationResults list is read-only and validation fails
			}

			return false;
		}
	}
}
