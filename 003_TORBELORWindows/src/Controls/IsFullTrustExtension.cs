/*
 * Loads a XAML string into an object tree only when the process holds unrestricted UI permission,
 * and returns null otherwise. The trust check runs once, in the static constructor, by asserting
 * an unrestricted UIPermission; success sets a static flag that every instance reads. ProvideValue
 * wraps Content in a StringReader and an XmlReader and passes it to XamlReader.Load. Any exception
 * during parsing or loading is swallowed, so malformed markup also produces null.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;
using System.Windows.Markup;
using System.Xml;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A simple MarkupExtension which applies content depending on execution environment trust level
    /// </summary>
    [ContentProperty("Content")]
    [Description("A MarkupExtension which executes different code based on trust level.")]
    public class IsFullTrustExtension : MarkupExtension
    {
        /// <summary>
        /// Shared by all instances and written only in the static constructor; it stays false when
        /// the Assert throws.
        /// </summary>
        private static readonly bool isFullTrust;

        [Description("XAML content should be applied if application is executed in full trust environment")]
        private string content;

        /// <summary>
        /// Determines a trust level in the static constructor
        /// </summary>
        static IsFullTrustExtension()
        {
            try
            {
                UIPermission permission = new UIPermission(PermissionState.Unrestricted);
                // Assert throws a SecurityException when the caller lacks this permission, so the
                // flag below is set only when the permission is actually held.
                permission.Assert();
                isFullTrust = true;
            }
            catch
            {
                // Just eat it. Obviously it's not full trust.
            }
        }

        /// <summary>
        /// Gets or sets XAML content which should be applied if application is executed in full trust environment
        /// </summary>
        [Description("Gets or sets XAML content which should be applied if application is executed in full trust environment")]
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// When implemented in a derived class, returns an object that is set as the value of the target property for this markup extension.
        /// </summary>
        /// <param name="serviceProvider">This value is unused</param>
        /// <returns>An object set as the value of the target property for this markup extension. When in Full Trust, this will be contents of the <see cref="Content"/> property.</returns>
        [Description("When implemented in a derived class, returns an object that is set as the value of the target property for this markup extension.")]
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            object contentObject = null;
            // Without full trust, Content is never parsed and the result stays null.
            if (isFullTrust)
            {
                try
                {
                    // A null Content makes the StringReader constructor throw
                    // ArgumentNullException, which the catch below absorbs, so the result is null.
                    using (StringReader stringReader = new StringReader(Content))
                    {
                        using (XmlReader xmlReader = XmlReader.Create(stringReader))
                        {
                            // XamlReader.Load returns the root object described by the markup.
                            contentObject = XamlReader.Load(xmlReader);
                        }
                    }
                }
                catch (Exception) { }
            }
            // Null in partial trust or after any load failure; otherwise the root object of the
            // parsed markup.
            return contentObject;
        }
    }
}
