/*
 * Base for flags that mark whether code is running inside a scope. BeginScope opens the scope and
 * returns an object whose Dispose calls End, so a using block opens and closes it. End closes one
 * level and invokes CloseScopeCallback only once the flag is no longer active, while Cancel closes
 * a level without any callback. Calling either while inactive throws only if ThrowOnError is set;
 * otherwise it does nothing.
 */
using System;

namespace TORBELOR.Windows.Controls.Scopes
{
    public abstract class ScopeFlag: IScopeFlag
    {
        public abstract bool IsActive
        {
            get;
        }

        public bool ThrowOnError
        {
            get;
            set;
        }

        public Action CloseScopeCallback
        {
            get;
            set;
        }

        public Action CancelScopeCallback
        {
            get;
            set;
        }

        public IDisposable BeginScope()
        {
            return new Scope(this);
        }

        public void Cancel()
        {
            if (this.IsActive)
            {
                this.CloseScope();
            }
            else if (this.ThrowOnError)
            {
                throw new InvalidOperationException("Scope already closed!");
            }
        }

        public void End()
        {
            if (this.IsActive)
            {
                this.CloseScope();
                // Activity is checked again after CloseScope because a nested flag can stay
                // active, and the callback must wait until the outermost level closes.
                if (!this.IsActive)
                {
                    this.OnScopeClosed();
                }
            }
            else if (this.ThrowOnError)
            {
                throw new InvalidOperationException("Scope already closed!");
            }
        }

        public abstract void OpenScope();

        protected abstract void CloseScope();

        protected virtual void OnScopeClosed()
        {
            if (this.CloseScopeCallback != null)
            {
                this.CloseScopeCallback();
            }
        }

        protected virtual void OnScopeCanceled()
        {
            if (this.CancelScopeCallback != null)
            {
                this.CancelScopeCallback();
            }
        }

        class Scope : IDisposable
        {
            private ScopeFlag flag;
            public Scope(ScopeFlag flag)
            {
                this.flag = flag;
                this.flag.OpenScope();
            }

            public void Dispose()
            {
                this.flag.End();
                this.flag = null;
            }
        }
    }
}
