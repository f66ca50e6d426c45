using System.Collections.Generic;
using System.IO;

namespace TORBELOR.Windows.Media.Imaging
{
    /// <summary>
    /// Defines an interface for an image decoder that decodes the input Stream in certain format and extensions.
    /// </summary>
    public interface IImageDecoder
    {
        /// <summary>
        /// Gets the name of the image decoder.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the supported extensions.
        /// </summary>        
        IEnumerable<string> SupportedExtensions { get; }

        /// <summary>
        /// Decodes the data.
        /// </summary>
        /// <param name="stream">The possible encoded stream in format and extension.</param>
        /// <returns>The decoded RadBitmapData.</returns>
        RadBitmapData Decode(Stream stream);
    }
}
