using System.Collections.Generic;
using System.IO;

namespace TORBELOR.Windows.Media.Imaging
{
    /// <summary>
    /// Defines an interface for an image encoder that encodes the input in certain format and extensions.
    /// </summary>
    public interface IImageEncoder
    {
        /// <summary>
        /// Gets the name of the ImageEncoder.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the supported extensions.
        /// </summary>
        IEnumerable<string> SupportedExtensions { get; }

        /// <summary>
        /// Encodes the specified image.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="output">The output stream where the encoded data would be information about image.</param>
        void Encode(RadBitmapData image, Stream output);
    }
}
