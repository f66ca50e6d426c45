/*
 * The named animations of a control, set through AnimationManager.AnimationSelector, e.g. in XAML:
 * <AnimationSelector><SomeAnimation AnimationName="Show" /></AnimationSelector>.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Markup;

namespace TORBELOR.Windows.Controls.Animation
{
	[ContentProperty("Animations")]
	public class AnimationSelector
	{
		readonly Collection<RadAnimation> animations = new Collection<RadAnimation>();

		public Collection<RadAnimation> Animations
		{
			get { return animations; }
		}

		/// <summary>
		/// The first animation named <paramref name="name"/>, or null.
		/// </summary>
		public RadAnimation SelectAnimation(string name)
		{
			return animations.FirstOrDefault(a => a.AnimationName == name);
		}
	}
}
