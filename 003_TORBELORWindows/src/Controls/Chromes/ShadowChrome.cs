/*
 * Decoration control whose default style is chosen from the theme StyleManager reports for it. The
 * style key is resolved once, right after base initialization finishes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.Chromes
{
	public class ShadowChrome: Control
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShadowChrome"/> class.
		/// </summary>
		public ShadowChrome()
		{
		}


		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			this.SetDefaultStyleKey();
		}

		private void SetDefaultStyleKey()
		{
			Theme theme = StyleManager.GetTheme(this);
			// The theme and this control's type together select the style key.
			this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(theme, typeof(ShadowChrome));
		}
	}
}
