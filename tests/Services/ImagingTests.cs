using System;
using System.IO;
using System.Linq;
using TORBELOR.Windows.Media.Imaging;
using Xunit;

namespace TORBELOR.Tests.Services
{
    public class ImagingTests
    {
        // A placeable WMF, 20x10 units at 96 a inch, with a red rectangle over its left half.
        private static byte[] Metafile()
        {
            int[] words =
            {
                0xCDD7, 0x9AC6, 0, 0, 0, 20, 10, 96, 0, 0, 0,   // placeable header (key, bounds, inch; checksum last)
                1, 9, 0x300, 0, 0, 1, 7, 0, 0,                  // header (file size in words at [14])
                4, 0, 0x103, 8,                                 // SetMapMode(MM_ANISOTROPIC)
                5, 0, 0x20B, 0, 0,                              // SetWindowOrg(0, 0)
                5, 0, 0x20C, 10, 20,                            // SetWindowExt(10, 20)
                7, 0, 0x2FC, 0, 0x00FF, 0, 0,                   // CreateBrushIndirect(solid, red)
                4, 0, 0x12D, 0,                                 // SelectObject(0)
                7, 0, 0x41B, 10, 10, 0, 0,                      // Rectangle(bottom 10, right 10, top 0, left 0)
                3, 0, 0,                                        // EOF
            };
            for (int i = 0; i < 10; i++)
            {
                words[10] ^= words[i];
            }
            words[14] = words.Length - 11;
            return words.SelectMany(w => BitConverter.GetBytes((ushort)w)).ToArray();
        }

        [Fact]
        public void WmfDecoderIsFoundByExtensionAndDecodesAMetafile()
        {
            IImageDecoder decoder = ImageCodecManager.GetDecoderByExtension(".wmf");
            Assert.IsType<WmfImageDecoder>(decoder);
            Assert.Contains("wmf", ImageCodecManager.SupportedDecoderExtensions);

            RadBitmapData image = decoder.Decode(new MemoryStream(Metafile()));

            Assert.Equal(20, image.Width);
            Assert.Equal(10, image.Height);
            Assert.Equal(unchecked((int)0xFFFF0000), image.Pixels[5 * 20 + 5]);
            Assert.Equal(0, image.Pixels[5 * 20 + 15] >> 24);
        }
    }
}
