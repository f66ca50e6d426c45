namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Defines an interface that is providing and restoring saved values.
    /// </summary>
    public interface IValueProvider : IPersistenceProvider
    {
        /// <summary>
        /// Provides a value in form of a string.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <returns>The provided value.</returns>
        string ProvideValue(object context);

        /// <summary>
        /// Restores a saved value in some context.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="savedValue">The provided value.</param>
        void RestoreValue(object context, string savedValue);
    }
}
