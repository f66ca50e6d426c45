namespace TORBELOR.Windows.Controls
{
    using System;

    /// <summary>
    /// Specifies the type of an option list.
    /// </summary>
    public enum OptionListType
    {
        /// <summary>
        /// The items are displayed as a check list.
        /// </summary>
        CheckList = 0,

        /// <summary>
        /// The items are displayed as an option list.
        /// </summary>
        [Obsolete("This enum value will be removed", false)]
        OptionList = 1,

        /// <summary>
        /// No option list.
        /// </summary>
        None = 2,

        /// <summary>
        /// The default option list type.
        /// </summary>
        [Obsolete("This enum value will be removed", false)]
        Default = 3,
    }
}
