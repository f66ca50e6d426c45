/*
 * Category names as string constants, each matching its field name except Common.
 */
namespace TORBELOR.Windows.Controls
{
    internal static class RadCategory
    {
        public const string Behavior = "Behavior";
        public const string Appearance = "Appearance";        
        public const string Brushes = "Brushes";
        public const string Layout = "Layout";
        public const string Misc = "Misc";
        public const string Range = "Range";
        public const string Scale = "Scale";
        public const string Content = "Content";
        /// <summary>
        /// Its text is CommonCategory, not Common, so code matching on the string must use that
        /// value.
        /// </summary>
        public const string Common = "CommonCategory";
    }
}
