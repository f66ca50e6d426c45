using TORBELOR.Windows.Documents.Utils;
using TORBELOR.Windows.Input.Touch.Arguments;

namespace TORBELOR.Windows.Input.Touch.TouchableElements
{
	/// <summary>
	/// Represents a swipe touchable element that has HorizontalInertia and VerticalInertia methods.
	/// </summary>
	internal interface ISwipeWithInertiaTouchableElement : ISwipeTouchableElement
	{
		#region Methods

		void HorizontalInertia(InertiaArguments args);
		void VerticalInertia(InertiaArguments args);

		#endregion
	}
}
