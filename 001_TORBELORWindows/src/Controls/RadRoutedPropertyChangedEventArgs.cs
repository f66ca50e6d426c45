/*
 * Routed event arguments that carry the old and new values of a property change of type T. Both
 * values are fixed at construction and exposed read-only. One constructor also binds the arguments
 * to a RoutedEvent. InvokeEventHandler calls the handler as a
 * RadRoutedPropertyChangedEventHandler<T>, passing the target and these arguments.
 */
using System;
using System.Linq;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
	/// <summary>
	/// Represents a class that holds information about a dependency property change.
	/// The oldValue and newValue are automatically provided from a OwnerProperty
	/// change callback.
	/// </summary>
	/// <typeparam name="T">Type of the dependency property.</typeparam>
	internal class RadRoutedPropertyChangedEventArgs<T>: RadRoutedEventArgs
	{
		private T newValue;
		private T oldValue;

		/// <summary>
		/// Current value.
		/// </summary>
		public T NewValue
		{
			get
			{
				return this.newValue;
			}
		}

		/// <summary>
		/// Previous value;
		/// </summary>
		public T OldValue
		{
			get
			{
				return this.oldValue;
			}
		}

		/// <summary>
		/// Initializes a new instance of <see cref="RadRoutedPropertyChangedEventArgs&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="oldValue">oldValue</param>
		/// <param name="newValue">newValue</param>
		public RadRoutedPropertyChangedEventArgs(T oldValue, T newValue)
		{
			// Values are stored as given, with no equality check, so identical old and new values
			// still produce arguments.
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

		/// <summary>
		/// Initializes a new instance of <see cref="RadRoutedPropertyChangedEventArgs&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="oldValue">oldValue</param>
		/// <param name="newValue">newValue</param>
		/// <param name="routedEvent">routedEvent</param>
		public RadRoutedPropertyChangedEventArgs(T oldValue, T newValue, RoutedEvent routedEvent) :
			this(oldValue, newValue)
		{
			// Chains to the two-value constructor first, then records which routed event these
			// arguments belong to.
			this.RoutedEvent = routedEvent;
		}

		/// <summary>
		/// Invokes event handler
		/// </summary>
		/// <param name="genericHandler">generic handler</param>
		/// <param name="genericTarget">generic target</param>
		protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
		{
			// Casting through object lets the general Delegate be converted to the generic handler
			// type; a handler of any other delegate type throws InvalidCastException here.
			var handler = (RadRoutedPropertyChangedEventHandler<T>)(object)genericHandler;
			handler(genericTarget, this);
		}
	}
}
