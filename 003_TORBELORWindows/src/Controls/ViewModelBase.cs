/*
 * Base view model that raises PropertyChanged, tracks a changed flag and stores validation errors
 * per property and error code for IDataErrorInfo bindings. Every notification path ends in
 * OnPropertyChanged(string, bool). That method returns early while notifications are disabled;
 * otherwise it sets HasChanges when the given flag is true and invokes subscribers. Plain property
 * notifications mark the model changed. AddError and RemoveError notify with false, which leaves
 * HasChanges as it is. While IsLoadData is true, HasChanges ignores writes, so properties can be filled
 * during loading without touching the flag. DisablePropertyChanged must be followed by
 * EnablePropertyChanged, or the object stays silent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Windows.Threading;

namespace TORBELOR.Windows.Controls {
    public class ViewModelBase : INotifyPropertyChanged, IDisposable, IDataErrorInfo {

        /// <summary>
        /// Warning: Nicht löschen oder Umbenennen, wird von VB.NET-Applikationen (VBViewModel) benutzt
        /// </summary>
        Dictionary<string, Dictionary<string, string>> errors;

        private bool hasChanges;
        /// <summary>
        /// When true, every OnPropertyChanged overload returns before touching HasChanges or
        /// raising the event.
        /// </summary>
        private bool _IsDisablePropertyChanged = false;
        private int _KBColor = 101;

        protected ViewModelBase() { }

        /// <summary>
        /// Conditional("DEBUG") removes calls from release builds. The check looks up a public
        /// property with this name on the runtime type and fails a debug assertion when none
        /// exists.
        /// </summary>
        [Conditional("DEBUG"), DebuggerStepThrough]
        protected void VerifyPropertyName(string propertyName) {
            if (GetType().GetProperty(propertyName) == null)
                Debug.Fail("Invalid property name: " + propertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Vererbte Methode von ViewModelbase um aus dem Presentation-Layer UI-Werte zu verändern.
        /// (Replacement für die Methode Dispatcher.BeginInvoke)
        /// </summary>
        /// <param name="action"></param>
        public static void InvokeOnUIThread(Action action) {
            // Runs the action at once when the calling thread owns the dispatcher; otherwise it
            // queues the action with BeginInvoke and does not wait for it.
            System.Windows.Application app = System.Windows.Application.Current;
            Dispatcher dispatcher = app != null ? app.Dispatcher : Dispatcher.CurrentDispatcher;
            if (dispatcher.CheckAccess()) {
                action();
            }
            else {
                dispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// Disposes the ViewModel.
        /// </summary>
        public void Dispose() {
            // Derived classes release their resources by overriding Dispose(bool).
            // SuppressFinalize follows the standard dispose pattern.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Internes setzen der PropertyChanged
        /// </summary>
        /// <param name="propertyName"></param>
        internal void RaisePropertyChanged(string propertyName) {
                if (_IsDisablePropertyChanged) { return; }
                OnPropertyChanged(propertyName);
        }
        /// <summary>
        /// Raises the PropertyChanged-event for a Property
        /// </summary>
        /// <param name="propertyName">Property that was changed</param>
        protected virtual void OnPropertyChanged(string propertyName) {
            // The single-argument form treats every notification as a change, so HasChanges
            // becomes true unless IsLoadData blocks the write.
            OnPropertyChanged(propertyName, true);
        }
        /// <summary>
        /// Raises the PropertyChanged-event for a Property
        /// </summary>
        /// <param name="propertyName">Property that was changed</param>
        protected virtual void OnPropertyChanged(string propertyName, bool mHasChanges) {
            if (_IsDisablePropertyChanged) { return; }
                // A notification with false marks no change and clears no earlier one, so a setter
                // followed by AddError leaves HasChanges true.
                if (mHasChanges) { HasChanges = true; }
                // Copying the delegate to a local keeps the null check and the call on the same
                // handler list, even if a subscriber detaches in between.
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null) {
                    var e = new PropertyChangedEventArgs(propertyName);
                    handler(this, e);
                }
        }

        protected virtual void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression) {
            if (_IsDisablePropertyChanged) { return; }
                // Expects a lambda whose body is a member access, such as () => Name. Any other
                // body shape, such as a boxing Convert when T is object and the property is a
                // value type, fails the cast with InvalidCastException.
                this.OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }

        /// <summary>
        /// Is called upon disposing of the ViewModel.
        /// </summary>
        /// <param name="disposing">Whether disposing or finalizing</param>
        protected virtual void Dispose(bool disposing) {
        }

        /// <summary>
        /// Warning: Nicht löschen oder Umbenennen, wird von VB.NET-Applikationen (VBViewModel) benutzt
        /// </summary>
        protected Dictionary<string, Dictionary<string, string>> Errors {
            // Created on first access, so callers never see null even after the setter assigned
            // null.
            get {
                if (this.errors == null) {
                    this.errors = new Dictionary<string, Dictionary<string, string>>();
                }
                return this.errors;
            }
            set {
                this.errors = value;
            }
        }

        public void AddError(string propertyName, string error) {
            this.AddError(propertyName, "", error);
        }

        public void AddError(string propertyName, string errcode, string error) {
            // A new property gets its own inner dictionary, and an existing code has its message
            // overwritten, so each property holds at most one message per code. A null property
            // name or code makes Dictionary throw ArgumentNullException.
            if (!Errors.ContainsKey(propertyName)) {
                Dictionary<string, string> clist = new Dictionary<string, string>();
                clist.Add(errcode, error);
                Errors.Add(propertyName, clist);
            }
            else {
                Dictionary<string, string> elist = Errors[propertyName];
                if (!elist.ContainsKey(errcode)) {
                    elist.Add(errcode, error);
                }
                else {
                    elist[errcode] = error;
                }
            }
            // Notifying the property makes bindings query the indexer again and show the error.
            // Passing false leaves HasChanges as it is.
            this.OnPropertyChanged(propertyName, false);
        }

        public void RemoveError(string propertyName) {
            this.RemoveError(propertyName, "");
        }

        public void RemoveError(string propertyName, string errcode) {
            // Removing an unknown code does nothing. The property entry is dropped once its last
            // code is gone, so Errors.Count counts only properties that still have errors.
            if (Errors.ContainsKey(propertyName)) {
                Dictionary<string, string> elist = Errors[propertyName];
                if (elist.ContainsKey(errcode)) {
                    elist.Remove(errcode);
                }
                if (elist.Count == 0) {
                    Errors.Remove(propertyName);
                }
            }
            // Notifies even when nothing was removed, so bindings always query again.
            this.OnPropertyChanged(propertyName, false);
        }

        public virtual string Error {
            get {
                // Joins every message of every property in dictionary enumeration order, each
                // followed by CRLF. For example, two errors "A" and "B" give "A\r\nB\r\n".
                if (Errors.Count > 0) {
                    string s = "";
                    foreach (KeyValuePair<string, Dictionary<string, string>> c in Errors) {
                        foreach (KeyValuePair<string, string> e in c.Value) {
                            s += e.Value + "\r\n";
                        }
                    }
                    return s;
                }
                return "";
            }
        }

        public virtual string this[string columnName] {
            get {
                if (Errors.ContainsKey(columnName)) {
                    // Returns only the first message enumerated for the property, so when there
                    // are several codes the rest are not shown here. An empty string tells WPF
                    // validation that there is no error.
                    foreach (KeyValuePair<string, string> e in Errors[columnName]) {

                        return e.Value;
                    }
                }
                return "";
            }
        }

        public bool IsLoadData { get; set; }

        /// <summary>
        /// Gibt an, ob die Properties dieses ViewModel-Objektes seit dem Aufruf irgendwann mal geändert worden sind.
        /// </summary>
        public virtual bool HasChanges {
            get { return this.hasChanges; }
            set {
                // While IsLoadData is true, the flag can be neither set nor cleared.
                if (IsLoadData) { return; }
                this.hasChanges = value;
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Property für TORBELOR Konsensbearbeitung
        /// </summary>
        public int TORBELOR_KBColor {
            get {
                return _KBColor;
            }

            set {
                _KBColor = value;
                // Uses the single-argument overload, so changing this value also marks the model
                // changed.
                this.OnPropertyChanged("TORBELOR_KBColor");
            }
        }

        public bool IsDisablePropertyChanged {
            get { return _IsDisablePropertyChanged; }
        }

        /// <summary>
        /// Deaktiviert die Events für Property Changed in diesem Objekt.
        /// So kann die Anwendung performanter gemacht werden.
        /// </summary>
        public virtual void DisablePropertyChanged() {
            // Also freezes HasChanges, because the early return in OnPropertyChanged comes before
            // the assignment.
            _IsDisablePropertyChanged = true;
        }

        /// <summary>
        /// Aktiviert das Senden der Events für Property Changed nach einem Aufruf von DisablePropertyChanged.
        /// Wird diese Methode nicht aufgerufen, bleiben die Events deaktiviert!
        /// </summary>
        public virtual void EnablePropertyChanged() {
            // Only clears the flag. Changes made while disabled are not announced afterwards, so
            // callers must raise those notifications themselves if bindings need them.
            _IsDisablePropertyChanged = false;
        }
    }
}
