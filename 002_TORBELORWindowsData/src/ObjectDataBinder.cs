/*
 * Reads and writes values on any object by letting the WPF binding engine resolve a property path.
 * Each call creates a throwaway ValueSetter element and binds its Value property to the source. It
 * then reads or sets Value and clears the binding. String-path calls first rewrite the path for
 * data rows and XML nodes. Binding-based calls take a caller-supplied binding and resolve it
 * through DataContext. No state is shared between calls.
 */
using System;
using System.Data;
using System.Xml;
using System.Windows;
using System.Windows.Data;

namespace TORBELOR.Windows.Data
{
	internal static class ObjectDataBinder
	{
		internal static object GetValue( object bindingSource, string propertyPath )
		{
			object source = bindingSource;
			if( source == null )
				return null;

			// Values whose type ListBindingHelper treats as primitive are returned as they are,
			// without applying the path.
			if( ListBindingHelper.IsPrimitiveType( source.GetType() ) )
				return source;

			// OneTime reads the source once, and clearing Value afterwards detaches the binding.
			ValueSetter setter = PerformBinding( source, UpdatePropertyPath(propertyPath,source), BindingMode.OneTime );
			object v = setter.GetValue( ValueSetter.ValueProperty );
			setter.ClearValue( ValueSetter.ValueProperty );

			return v;
		}

		internal static object GetValue( object item, Binding binding )
		{
			ValueSetter setter = new ValueSetter() { DataContext = item };
			setter.SetBinding( ValueSetter.ValueProperty, binding );

			object v = setter.GetValue( ValueSetter.ValueProperty );

			setter.ClearValue( ValueSetter.ValueProperty );
			setter.ClearValue( ValueSetter.DataContextProperty );

			return v;
		}

		internal static void SetValue( object item, Binding binding, object value )
		{
			ValueSetter setter = new ValueSetter() { DataContext = item };
			setter.SetBinding( ValueSetter.ValueProperty, binding );
			setter.SetValue( ValueSetter.ValueProperty, value );

			setter.ClearValue( ValueSetter.ValueProperty );
			setter.ClearValue( ValueSetter.DataContextProperty );
		}

		internal static bool SetValue( object bindingSource, string propertyPath, object value )
		{
			// Reading the current value first lets the method skip the write and return false when
			// nothing would change, e.g. writing 5 over 5, or null over null.
			object oldValue = ObjectDataBinder.GetValue( bindingSource, propertyPath );

			if( value == null )
			{
				if( oldValue == null )
					return false;
			}
			else if( value.Equals( oldValue ) )
				return false;

			object source = bindingSource;
			// With a TwoWay binding in place, setting Value is pushed through the binding into the
			// source property.
			ValueSetter setter = PerformBinding( source, UpdatePropertyPath(propertyPath,source), BindingMode.TwoWay );
			setter.SetValue( ValueSetter.ValueProperty, value );
			setter.ClearValue( ValueSetter.ValueProperty );
			return true;
		}


		private static string UpdatePropertyPath( string propertyPath, object data )
		{
			// Rows are read through their column indexer, so "Price" becomes "[Price]"; for an
			// XmlNode, "Title" becomes "[Title].InnerText".
			if( data is DataRowView || data is DataRow )
				return "[" + propertyPath + "]";
			else if( data is XmlNode )
				return "[" + propertyPath + "].InnerText";

			return propertyPath;
		}

		private static ValueSetter PerformBinding( object bindingSource, string propertyPath, BindingMode bindingMode )
		{
			Binding binding = new Binding( propertyPath )
			{
				Mode = bindingMode,
				Source = bindingSource
			};

			ValueSetter setter = new ValueSetter();
			setter.SetBinding( ValueSetter.ValueProperty, binding );

			return setter;
		}

		class ValueSetter : System.Windows.FrameworkElement
		{
			internal static readonly DependencyProperty ValueProperty =
				DependencyProperty.Register( "Value", typeof( object ), typeof( ValueSetter ), null );
		}
	}
}
