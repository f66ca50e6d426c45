/*
 * Lets layouts name a theme brush by an Office2013ResourceKey value. The generic base wraps that
 * value in an InternalResourceKey and stores it as DynamicResourceExtension's own key, so the
 * lookup stays dynamic.
 */
using System.ComponentModel;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Provides value of resource specified in Office2013ResourceKey enumeration.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Always)]
    public sealed class Office2013ResourceExtension : ThemeResourceExtension<Office2013ResourceKey>
    {
        #region Constructors
        public Office2013ResourceExtension()
            : base()
        {
        }
        #endregion Constructors

    }

    /// <summary>
    /// Provides generic base for DynamicResourceExtension.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class ThemeResourceExtension<T> : DynamicResourceExtension
    {
        internal ThemeResourceExtension() : base()
        {
        }

        /// <summary>
        /// A null base key gives default(T); any other base key must be an InternalResourceKey, or
        /// the cast throws InvalidCastException.
        /// </summary>
        public T ResourceKey
        {
            get
            {
                if (base.ResourceKey == null) return default(T);

                return (T)((InternalResourceKey)base.ResourceKey).Key;
            }
            set { base.ResourceKey = new InternalResourceKey(value); }
        }
    }
}
