/*
 * Puts all these hosts of a root visual into one shared manager, whose AdornerPopup content panel
 * holds every window. The manager is stored on the root through the attached property and reused
 * until the root Window's Content changes, when a new one is created. Z-indices are assigned in
 * pairs in host-list order, so each background sits just under its own presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.InternalWindow
{
    internal class SinglePopupWindowHost : PopupWindowHost
    {
        protected override void UpdateZIndex(IList<WindowHostBase> oldHostsOrder) {
            // For hosts A then B: A's background 0, A's presenter 1, B's background 2, B's
            // presenter 3.
            int index = 0;
            foreach (var host in Hosts.OfType<SinglePopupWindowHost>()) {
                Panel.SetZIndex(host.BackgroundVisual, index++);
                Panel.SetZIndex(host.Presenter, index++);
            }
        }

        protected override PopupHostManagerBase GetHostManager() {
            var root = ApplicationHelper.GetRootVisual(FindRootOwner(this.DragableWindow));

            var manager = PopupHostManagerBase.GetManager(root) as PopupHostManager;
            var window = root as Window;

            // The content seen when the manager was created or first checked is kept weakly, so
            // the manager does not keep replaced content alive.
            if (window != null && manager != null) {
                if (manager.OldContent == null && window.Content != null) {
                    manager.OldContent = new WeakReference(window.Content);
                } else if (manager.OldContent != null && manager.OldContent.Target != window.Content) {
                    manager = null; //Window.Content has changed, need a new popup
                }
            }

            if (manager == null) {
                manager = new PopupHostManager(root);
                PopupHostManagerBase.SetManager(root, manager);

                if (window != null && window.Content != null) {
                    manager.OldContent = new WeakReference(window.Content);
                }
            }

            return manager;
        }

        private class PopupHostManager : PopupHostManagerBase {
            private AdornerPopup popup;

            #region Ctor
            public PopupHostManager(FrameworkElement visual) : base(visual) {
                // The popup receives a callback that attaches this manager to a root it is given;
                // its content panel becomes the host for the windows.
                this.popup = new AdornerPopup(visual, root => SetManager(root, this));
                this.Host = this.popup.Content;

                this.popup.Open();
            }
            #endregion // Ctor

            public WeakReference OldContent { get; set; }
        }
    }
}
