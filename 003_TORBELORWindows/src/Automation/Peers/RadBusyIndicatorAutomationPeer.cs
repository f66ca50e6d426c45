using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Establishes a class that exposes the <see cref="RadBusyIndicator"/> that is queried and used by UI 
    /// Automation Client applications which want to take advantage of this accessibility framework.
    /// </summary>
    public class RadBusyIndicatorAutomationPeer : FrameworkElementAutomationPeer, IRangeValueProvider, IToggleProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadBusyIndicatorAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owning <see cref="RadBusyIndicator"/>.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the <paramref name="owner"/>
        /// is null.</exception>
        public RadBusyIndicatorAutomationPeer(RadBusyIndicator owner)
            : base(owner)
        {
        }

        private RadBusyIndicator BusyIndicator
        {
            get
            {
                var tc = Owner as RadBusyIndicator;
                if (tc == null)
                {
                    throw new InvalidOperationException("The Owner have to be a RadBusyIndicator or a Descendant");
                }

                return tc;
            }
        }

        /// <summary>
        /// Overrides <see cref="AutomationPeer.GetPattern(PatternInterface)"/>.
        /// </summary>
        /// <param name="patternInterface">The pattern interface.</param>
        /// <returns>
        /// An object that supports the specified pattern, or null if the pattern is not supported.
        /// </returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.RangeValue || patternInterface == PatternInterface.Toggle)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Defines the overall name for the <see cref="RadBusyIndicator"/> type.
        /// </summary>
        protected override string GetNameCore()
        {
            return BusyIndicator.BusyContent == null ? string.Empty : BusyIndicator.BusyContent.ToString();
        }

        /// <summary>
        /// Defines the localized name for the <see cref="RadBusyIndicator"/> type.
        /// </summary>
        protected override string GetLocalizedControlTypeCore()
        {
            return "rad busy indicator";
        }

        /// <summary>
        /// Defines the <see cref="AutomationControlType"/> of the <see cref="RadBusyIndicator"/> 
        /// control peer type. This value will be used to define the peer availability in the 
        /// UI Automation tree and to enable required interfaces such as rendering as a new peer element.
        /// </summary>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ProgressBar;
        }

        /// <summary>
        /// Gets a value indicating whether the value of the control is read-only.
        /// </summary>
        /// <returns>
        /// True if the value is read-only; false if it can be modified.
        /// </returns>
        public bool IsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Toggles the state of the control.
        /// </summary>
        public void Toggle()
        {
            BusyIndicator.IsBusy = !BusyIndicator.IsBusy;
        }

        /// <summary>
        /// Gets an <see cref="ToggleState"/> value specifying the toggle state of the control.
        /// </summary>
        /// <returns>
        /// A value of the enumeration.
        /// </returns>
        public ToggleState ToggleState
        {
            get { return BusyIndicator.IsBusy ? ToggleState.On : ToggleState.Off; }
        }

        /// <summary>
        /// Gets a value that indicates the step by which a large change in the range is made.
        /// </summary>
        /// <returns>
        /// The large change value supported by the control.
        /// </returns>
        public double LargeChange
        {
            get { return double.NaN; }
        }

        /// <summary>
        /// Gets a value that indicates the step by which a small change in the range is made. For example, unless modified, the arrow keys cause the value to change by this amount.
        /// </summary>
        /// <returns>
        /// The small change value supported by the control.
        /// </returns>
        public double SmallChange
        {
            get { return double.NaN; }
        }

        /// <summary>
        /// Sets the value of the element.
        /// </summary>
        /// <param name="value">The value to set. For a progress bar, treat progress as a range that yields a percentage complete or a similar measure.</param>
        public void SetValue(double value)
        {
            BusyIndicator.ProgressValue = value;
        }

        /// <summary>
        /// Gets a maximum value of the <see cref="IRangeValueProvider.Value"/> property.
        /// </summary>
        /// <returns>
        /// The maximum value.
        /// </returns>
        public double Maximum
        {
            get { return 100; }
        }

        /// <summary>
        /// Gets a minimum value of the <see cref="IRangeValueProvider.Value"/> property.
        /// </summary>
        /// <returns>
        /// The minimum value.
        /// </returns>
        public double Minimum
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the value of the control.
        /// </summary>
        /// <returns>
        /// The value of the control.
        /// </returns>
        public double Value
        {
            get { return BusyIndicator.ProgressValue; }
        }

        /// <summary>
        /// Raises a <see cref="AutomationProperties.ValueProperty"/> changed event.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseValuePropertyChangedEvent(double oldValue, double newValue)
        {
            RaisePropertyChangedEvent(RangeValuePatternIdentifiers.ValueProperty, oldValue, newValue);
        }

        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            RadBusyIndicator d = BusyIndicator;
            
            List<PropertyValuePair> ret = d.ListContentControlProperties();

            if (d != null)
            {
                ret.Add("IsBusyIndicationVisible", d.IsBusyIndicationVisible);
                ret.Add("IsIndeterminate", d.IsIndeterminate);
                ret.Add("BusyContent", d.BusyContent);
                ret.Add("DisplayAfter", d.DisplayAfter);
                ret.Add("IsBusy", d.IsBusy);
            }

            return ret;
        }

        protected override string GetClassNameCore()
        {
            return "RadBusyIndicator";
        }

        protected override string GetHelpTextCore()
        {
            return "RadBusyIndicator";
        }

        protected override string GetItemStatusCore()
        {
            return PropertyValuePairExtensions.Serialize(GetCustomPropertyValuesCore());
        }
    }
}
