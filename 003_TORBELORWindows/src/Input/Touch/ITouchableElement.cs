using System.Windows;
using TORBELOR.Windows.Documents.Utils;

namespace TORBELOR.Windows.Input.Touch
{
    internal interface ITouchableElement : IStackCollectionElement
    {
        #region Properties

        UIElement Owner { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether a specified point is inside of the element.
        /// </summary>
        bool IsTouchInside(Point position);

        #endregion
    }
}
