/*
 * Contract for touch handlers that get initialization, down, move and up calls, each with a
 * TouchHandlerArgs.
 */
using TORBELOR.Windows.Controls.Input.Touch.HandlerArgs;
using TORBELOR.Windows.Documents.Utils;

namespace TORBELOR.Windows.Input.Touch
{
    /// <summary>
    /// Takes its Name member from IStackCollectionElement.
    /// </summary>
    internal interface ITouchHandler : IStackCollectionElement
    {
        #region Events

        void TouchInitialized(TouchHandlerArgs args);

        void RegisterTouchUp(TouchHandlerArgs args);

        void RegisterTouchDown(TouchHandlerArgs args);

        void RegisterTouchMove(TouchHandlerArgs args);

        #endregion
    }
}
