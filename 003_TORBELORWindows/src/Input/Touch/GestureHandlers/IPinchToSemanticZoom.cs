using System.Windows;

namespace TORBELOR.Windows.Input.Touch.GestureHandlers
{
	internal interface IPinchToSemanticZoom
	{
		 #region Methods

        /// <summary>
        /// Called when the scroll delta is changed.
        /// </summary>
        void SemanticZoom(System.Collections.Generic.IList<Point> originalPoints, double delta);

        #endregion
	}
}
