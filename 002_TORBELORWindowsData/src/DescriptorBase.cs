/*
 * Base for descriptor objects that raise property-change events which can be paused. While
 * notifications are suspended, changes reported by property name are dropped. Resuming raises one
 * event with an empty property name, which tells listeners that every property may have changed.
 * Each instance also creates its own expression-builder options object on first use.
 */
using System.ComponentModel;
using System.Windows;
using TORBELOR.Windows.Data.Expressions;

namespace TORBELOR.Windows.Data {
    public class DescriptorBase : InheritanceContextPropagator, INotifyPropertyChanged, ISuspendNotifications {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This overload raises the event directly and ignores suspension; only the string overload
        /// checks the flag.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args) {
            if(PropertyChanged != null) {
                PropertyChanged(this, args);
            }
        }

        protected void OnPropertyChanged(string propertyName) {
            if(!notificationsSuspended) {
                OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            }
        }

        ExpressionBuilderOptions options;
        internal ExpressionBuilderOptions ExpressionBuilderOptions {
            get {
                if(options == null)
                    options = new ExpressionBuilderOptions();
                return options;
            }
        }
        bool notificationsSuspended;
        public bool NotificationsSuspended { 
            get { return notificationsSuspended; } 
        }
        public void SuspendNotifications() {
            notificationsSuspended = true;
        }
        public void ResumeNotifications() {
            notificationsSuspended = false;
            OnPropertyChanged(string.Empty);
        }
    }
}
