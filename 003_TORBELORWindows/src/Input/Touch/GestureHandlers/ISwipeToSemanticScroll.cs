namespace TORBELOR.Windows.Input.Touch.GestureHandlers
{
	internal interface ISwipeToSemanticScroll
	{
		 #region Methods

        /// <summary>
        /// Called when the scroll delta is changed.
        /// </summary>
        void SemanticScroll(double delta);

        #endregion
	}
}
