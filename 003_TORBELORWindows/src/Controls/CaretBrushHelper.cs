/*
 * Gives any element an attached CaretBrush property and copies its value onto TextBox.CaretBrush
 * whenever it changes, so a style can set the caret colour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls
{	
	public static class CaretBrushHelper
	{
		public static readonly DependencyProperty CaretBrushProperty =
			DependencyProperty.RegisterAttached("CaretBrush", typeof(Brush), typeof(CaretBrushHelper),
				new PropertyMetadata(OnCaretBrushChanged));

		public static Brush GetCaretBrush(DependencyObject obj)
		{
			return (Brush)obj.GetValue(CaretBrushProperty);
		}

		public static void SetCaretBrush(DependencyObject obj, Brush value)
		{
			obj.SetValue(CaretBrushProperty, value);
		}

		/// <summary>
		/// Elements that are not TextBoxes keep the attached value, but nothing else happens.
		/// </summary>
		static void OnCaretBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TextBox textBox = d as TextBox;
			if (textBox != null)
			{
				textBox.CaretBrush = GetCaretBrush(textBox);
			}
		}
	}
}
