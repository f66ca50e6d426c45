using System;
using TORBELOR.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Controls.Internal
{
    internal class ActiveSelectionScope : IDisposable
    {
        private SelectionHelper helper;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="helper">The selection helper.</param>
        public ActiveSelectionScope(SelectionHelper helper)
        {
            this.helper = helper;
            this.helper.IsActive = true;
        }

        /// <summary>
        /// Implements IDisposable.
        /// Ends the active scope and tries to execute the pending selection callback.
        /// </summary>
        public void Dispose()
        {
            helper.IsActive = false;
            helper.TryExecuteSelectionCallBack();
            helper = null;
        }
    }
}
