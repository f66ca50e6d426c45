using System.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A button that shows an image or glyph as its content, such as the find button of <see cref="FindTextBox"/>.
    /// </summary>
    public class ImageButton : Button
    {
    }
}
