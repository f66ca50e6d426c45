/*
 * Two flags, Extend and MinimallyModify, that ItemSelectionHandler compares against four internal
 * presets to choose between single, toggle and range selection. Each preset getter returns a new
 * value, and equality compares both flags, so any value built with the same flags matches a preset
 * with == or Equals.
 */
namespace TORBELOR.Windows.Data.Selection
{
    public struct SelectionModificationOptions
    {
        public bool Extend { get; set; }

        public bool MinimallyModify { get; set; }

        #region Static options
        internal static SelectionModificationOptions MinimallyModifyAndExtend
        {
            // Both flags: in Extended mode the range from the anchor is added to the existing
            // selection.
            get { return new SelectionModificationOptions() { Extend = true, MinimallyModify = true }; }
        }

        internal static SelectionModificationOptions None
        {
            get { return new SelectionModificationOptions() { Extend = false, MinimallyModify = false }; }
        }

        internal static SelectionModificationOptions ExtendOnly
        {
            get { return new SelectionModificationOptions() { Extend = true, MinimallyModify = false }; }
        }

        internal static SelectionModificationOptions MinimallyModifyOnly
        {
            // MinimallyModify alone: in Extended mode a single item is toggled.
            get { return new SelectionModificationOptions() { Extend = false, MinimallyModify = true }; }
        }
        #endregion

        #region Operators / Equals / GetHash
        public override bool Equals(object obj)
        {
            return (obj is SelectionModificationOptions && Equals((SelectionModificationOptions)obj));
        }

        public bool Equals(SelectionModificationOptions otherOption)
        {
            return this.Extend == otherOption.Extend &&
                    this.MinimallyModify == otherOption.MinimallyModify;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // bool hashes are 1 and 0, so XOR gives 1 when exactly one flag is set and 0 for both
            // None and MinimallyModifyAndExtend; equal values still hash equally.
            return Extend.GetHashCode() ^ MinimallyModify.GetHashCode();
        }

        /// <summary>
        /// Provides the implementation for operator ==
        /// </summary>
        /// <param name="firstOptions">Left operand</param>
        /// <param name="secondOptions">Right operand</param>
        /// <returns>True if firstOptions equals secondOptions</returns>
        public static bool operator ==(SelectionModificationOptions firstOptions, SelectionModificationOptions secondOptions)
        {
            return firstOptions.Equals(secondOptions);
        }

        /// <summary>
        /// Provides the implementation for operator !=
        /// </summary>
        /// <param name="firstOptions">Left operand</param>
        /// <param name="secondOptions">Right operand</param>
        /// <returns>True if firstOptions does not equal secondOptions</returns>
        public static bool operator !=(SelectionModificationOptions firstOptions, SelectionModificationOptions secondOptions)
        {
            return !firstOptions.Equals(secondOptions);
        }
        #endregion
    }
}
