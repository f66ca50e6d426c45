/*
 * Exposes three toolbar elements to UI Automation through peers that derive directly from the
 * framework element peer and share one shape. The class name and help text are the constant type
 * name, the name comes from the base peer with null turned into an empty string, and the control
 * type is fixed per element. The tray and toolbar peers also build a status string of current
 * property values, each followed by "!#". No peer stores state, and none overrides GetPattern, so
 * pattern support is whatever the base peer gives.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Data;

namespace TORBELOR.Windows.Automation.Peers {
    /// <summary>
    /// Exposes <see cref="RadToolBarSeparator" /> type to UI Automation.
    /// </summary>
    public class ToolBarSeparatorAutomationPeer : System.Windows.Automation.Peers.FrameworkElementAutomationPeer {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolBarSeparatorAutomationPeer" /> class.
        /// </summary>
        /// <param name="owner">The <see cref="RadToolBarSeparator" /> which is associated with this peer.</param>
        public ToolBarSeparatorAutomationPeer(RadToolBarSeparator owner)
            : base(owner) {
        }

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Gets the name of the <see cref="RadToolBarSeparator" />.
        /// </summary>
        /// <returns>The name of the <see cref="RadToolBarSeparator" />.</returns>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetClassNameCore() {
            // typeof is fixed at compile time, so a subclass of the separator still reports
            // "RadToolBarSeparator" as its class name.
            return typeof(RadToolBarSeparator).Name;
        }

        /// <summary>
        /// Gets the help text for the <see cref="RadToolBarSeparator" />.
        /// </summary>
        /// <returns>The name of the <see cref="RadToolBarSeparator" /> type.</returns>
        /// <remarks>This method is called by <see cref="M:GetHelpText" />, which is intended for use by test automation toolsets rather than in the production UI. Therefore, implementations of this method should return the fully realized help text even if the top-level Automation Element is offscreen.</remarks>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetHelpTextCore() {
            // Help text repeats the constant type name rather than any text from the separator.
            return typeof(RadToolBarSeparator).Name;
        }

        /// <summary>
        /// Gets the name of the RadToolBarSeparator.
        /// </summary>
        /// <returns>The name from the base implementation, or an empty string if it has none.</returns>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetNameCore() {
            // Whatever the base peer resolves is used unchanged. A null result becomes an empty
            // string, so UI Automation never receives null for this separator's name.
            string name = base.GetNameCore();

            if (String.IsNullOrEmpty(name)) {
                name = string.Empty;
            }

            return name;
        }

        /// <summary>
        /// Gets the <see cref="AutomationControlType" /> for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The <see cref="F:System.Windows.Automation.Peers.AutomationControlType.Separator" /> enumeration value.</returns>
        /// <remarks>This property has no default implementation. It must be implemented by any class that uses the UI Automation class framework.</remarks>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override AutomationControlType GetAutomationControlTypeCore() {
            // Separator is a standard UI Automation control type, so clients see a known separator
            // role rather than a custom one.
            return AutomationControlType.Separator;
        }

        #endregion //Methods
    }

    /// <summary>
    /// Exposes <see cref="RadToolBarTray" /> type to UI Automation.
    /// </summary>
    public class ToolBarTrayAutomationPeer : System.Windows.Automation.Peers.FrameworkElementAutomationPeer {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolBarTrayAutomationPeer" /> class.
        /// </summary>
        /// <param name="owner">The <see cref="RadToolBarTray" /> which is associated with this peer.</param>
        public ToolBarTrayAutomationPeer(RadToolBarTray owner)
            : base(owner) {
        }

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Gets the name of the <see cref="RadToolBarTray" />.
        /// </summary>
        /// <returns>The name of the <see cref="RadToolBarTray" />.</returns>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetClassNameCore() {
            // Class name is the constant type name, unchanged for subclasses of the tray.
            return typeof(RadToolBarTray).Name;
        }

        /// <summary>
        /// Gets the help text for the <see cref="RadToolBarTray" />.
        /// </summary>
        /// <returns>The name of the <see cref="RadToolBarTray" /> type.</returns>
        /// <remarks>This method is called by <see cref="M:GetHelpText" />, which is intended for use by test automation toolsets rather than in the production UI. Therefore, implementations of this method should return the fully realized help text even if the top-level Automation Element is offscreen.</remarks>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetHelpTextCore() {
            // Help text matches the class name exactly.
            return typeof(RadToolBarTray).Name;
        }

        /// <summary>
        /// Gets the name of the RadToolBarTray.
        /// </summary>
        /// <returns>The name from the base implementation, or an empty string if it has none.</returns>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetNameCore() {
            // Same rule as the separator peer: the base name or, if that is null or empty, an
            // empty string, never null.
            string name = base.GetNameCore();

            if (String.IsNullOrEmpty(name)) {
                name = string.Empty;
            }

            return name;
        }

        /// <summary>
        /// Gets the <see cref="AutomationControlType" /> for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The <see cref="F:System.Windows.Automation.Peers.AutomationControlType.Custom" /> enumeration value.</returns>
        /// <remarks>This property has no default implementation. It must be implemented by any class that uses the UI Automation class framework.</remarks>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override AutomationControlType GetAutomationControlTypeCore() {
            // The tray is reported as Custom rather than as a standard type. Its lock state
            // reaches clients only through the status string below.
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the current status of the <see cref="RadToolBarTray" />.
        /// </summary>
        /// <returns>The status values of the <see cref="RadToolBarTray" />, each followed by the "!#" delimiter.</returns>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetItemStatusCore() {
            // The constructor takes a RadToolBarTray, but Owner is read back through a cast. A
            // failed cast yields an empty status rather than an exception.
            RadToolBarTray itemToolBarTray = Owner as RadToolBarTray;
            if (itemToolBarTray == null) {
                return string.Empty;
            }

            StringBuilder builderStatus = new StringBuilder();

            // The tray's status holds a single field, its IsLocked value followed by "!#", so an
            // unlocked tray reports "False!#". Unlike the panel bar item and toolbar peers, no
            // base control status is appended.
            builderStatus.Append(string.Format("{0}!#", itemToolBarTray.IsLocked));

            return builderStatus.ToString();
        }

        #endregion //Methods
    }

    /// <summary>
    /// Exposes <see cref="RadToolBar" /> type to UI Automation.
    /// </summary>
    public class ToolBarAutomationPeer : System.Windows.Automation.Peers.FrameworkElementAutomationPeer {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolBarAutomationPeer" /> class.
        /// </summary>
        /// <param name="owner">The <see cref="RadToolBar" /> which is associated with this peer.</param>
        public ToolBarAutomationPeer(RadToolBar owner)
            : base(owner) {
        }

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Gets the name of the <see cref="RadToolBar" />.
        /// </summary>
        /// <returns>The name of the <see cref="RadToolBar" />.</returns>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetClassNameCore() {
            // Constant type name, so subclasses of the toolbar still report "RadToolBar".
            return typeof(RadToolBar).Name;
        }

        /// <summary>
        /// Gets the help text for the <see cref="RadToolBar" />.
        /// </summary>
        /// <returns>The name of the <see cref="RadToolBar" /> type.</returns>
        /// <remarks>This method is called by <see cref="M:GetHelpText" />, which is intended for use by test automation toolsets rather than in the production UI. Therefore, implementations of this method should return the fully realized help text even if the top-level Automation Element is offscreen.</remarks>
        protected override string GetHelpTextCore() {
            // Help text is the same constant as the class name.
            return typeof(RadToolBar).Name;
        }

        /// <summary>
        /// Gets the name of the RadToolBar.
        /// </summary>
        /// <returns>The name from the base implementation, or an empty string if it has none.</returns>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetNameCore() {
            // A null or empty base name becomes an empty string, so this peer never returns null
            // as its name.
            string name = base.GetNameCore();

            if (String.IsNullOrEmpty(name)) {
                name = string.Empty;
            }

            return name;
        }

        /// <summary>
        /// Gets the <see cref="AutomationControlType" /> for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The <see cref="F:System.Windows.Automation.Peers.AutomationControlType.ToolBar" /> enumeration value.</returns>
        /// <remarks>This property has no default implementation. It must be implemented by any class that uses the UI Automation class framework.</remarks>
        protected override AutomationControlType GetAutomationControlTypeCore() {
            // ToolBar is a standard UI Automation control type, so unlike the tray this element
            // reports a known role.
            return AutomationControlType.ToolBar;
        }

        /// <summary>
        /// Gets the current status of the <see cref="RadToolBar" />.
        /// </summary>
        /// <returns>The status values of the <see cref="RadToolBar" />, each followed by the "!#" delimiter.</returns>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetItemStatusCore() {
            // A failed cast of Owner yields an empty status rather than an exception. The
            // constructor normally guarantees a RadToolBar.
            RadToolBar itemToolBar = this.Owner as RadToolBar;
            if (itemToolBar == null) {
                return string.Empty;
            }

            // The status lists six values in a fixed order, each followed by "!#": band, band
            // index, overflow-open flag, overflow button visibility, overflow mode and grip
            // visibility. The base control status comes last, with no delimiter added. Values are
            // written with their own ToString, so a toolbar with IsOverflowOpen false contributes
            // "False!#" in third position. Inserting or reordering a field shifts every later
            // position for anything that splits on the delimiter.
            StringBuilder builderStatus = new StringBuilder();

            builderStatus.Append(string.Format("{0}!#", itemToolBar.Band));
            builderStatus.Append(string.Format("{0}!#", itemToolBar.BandIndex));
            builderStatus.Append(string.Format("{0}!#", itemToolBar.IsOverflowOpen));
            builderStatus.Append(string.Format("{0}!#", itemToolBar.OverflowButtonVisibility));
            // Overflow mode is an attached property, so it is read through the static getter on
            // the toolbar itself. It is then turned into text before being formatted like the
            // others.
            String overflowMode = RadToolBar.GetOverflowMode(itemToolBar).ToString();
            builderStatus.Append(string.Format("{0}!#", overflowMode));
            builderStatus.Append(string.Format("{0}!#", itemToolBar.GripVisibility));
            // The base control status closes the string, and this method adds no delimiter after
            // it.
            builderStatus.Append(itemToolBar.GetBaseControlItemStatus());

            return builderStatus.ToString();
        }

        #endregion //Methods
    }
}
