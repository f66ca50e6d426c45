/*
 * Tracks a single on/off scope. Opening while already active throws when ThrowOnError is set and
 * otherwise leaves the flag active, so one End closes it however many times it was opened.
 */
using System;

namespace TORBELOR.Windows.Controls.Scopes
{
    public class SingleScopeFlag:ScopeFlag
    {
        private bool isActive;

        public override bool IsActive
        {
            get
            {
                return this.isActive;
            }
        }

        public override void OpenScope()
        {
            if (this.IsActive && this.ThrowOnError)
            {
                throw new InvalidOperationException("Already in scope!");
            }

            this.isActive = true;
        }

        protected override void CloseScope()
        {
            this.isActive = false;
        }
    }
}
