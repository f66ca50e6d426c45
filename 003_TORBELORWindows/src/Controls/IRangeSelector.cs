namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Classes that implement this interface are supposed to have IsRangeControl property, which when 
    /// true would utilize SelectionStart, SelectionEnd and Selection properties instead of SelectedItem&SelectedRange
    /// </summary>
    /// <typeparam name="T">The type of the items that range will contain</typeparam>
    public interface IRangeSelector<T>
    {
        /// <summary>
        /// Gets or sets the lower bound of the selected items
        /// </summary>
        T SelectionStart { get; set; }

        /// <summary>
        /// Gets or sets the upper bound of the selected items
        /// </summary>
        T SelectionEnd { get; set; }

        /// <summary>
        /// Gets or sets the selected range
        /// </summary>
        SelectionRange<T> Selection { get; set; }

        /// <summary>
        /// Occurs when SelectionStart, SelectionEnd or Selection changes
        /// </summary>
        event RadRoutedEventHandler SelectionChanged;
    }
}
