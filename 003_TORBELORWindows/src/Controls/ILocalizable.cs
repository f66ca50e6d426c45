namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Defines an interface shared with localization service. Localizable objects that implement this interface might receive (on loaded event) new values for their localizable properties.
    /// </summary>
    public interface ILocalizable
    {
        /// <summary>
        /// Assigns new localized value.
        /// </summary>
        /// <param name="localizedValue">The new localized value.</param>
        void SetString(string localizedValue);
    }
}
