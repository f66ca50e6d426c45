/*
 * IsActive is true from construction until Dispose, so a using block marks where the scope is
 * active; disposing twice only sets false again.
 */
using System;

namespace TORBELOR.Windows.Controls
{
    internal class InternalScope : IDisposable
    {
        internal bool IsActive { get; private set; }

        public InternalScope() {
            IsActive = true;
        }

        public void Dispose() {
            this.IsActive = false;
        }
    }

}
