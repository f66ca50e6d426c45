/*
 * Colors are converted by the shared converter between RGBA and the HSVA, HLSA, CMYKA and hex
 * forms. Each conversion is checked, along with a round trip back to the starting channel values.
 */
using TORBELOR.Windows.Controls.ColorEditor.ColorSchemas;
using Xunit;
using Converter = TORBELOR.Windows.Controls.ColorEditor.ColorConverter;

namespace TORBELOR.Tests.Services
{
    public class ColorConverterTests
    {
        private static readonly Converter converter = Converter.Instance;

        /// <summary>
        /// Values are compared to six decimals because conversions go through floating-point math;
        /// red, green and blue use a 0-255 scale and alpha 0-1.
        /// </summary>
        private static void AssertRgba(RgbaColor c, double r, double g, double b, double a)
        {
            Assert.Equal(r, c.Red, 6);
            Assert.Equal(g, c.Green, 6);
            Assert.Equal(b, c.Blue, 6);
            Assert.Equal(a, c.Alpha, 6);
        }

        [Fact]
        public void RgbaConvertsToHsvaHlsaCmykaAndBack()
        {
            var orange = new RgbaColor(255, 128, 0, 0.5);

            HsvaColor hsva = converter.RgbaToHsva(orange);
            // Hue is 60 × 128 / 255 = 30.117647, since green at 128 of 255 lies that far along the
            // 60-degree step from red to yellow.
            Assert.Equal(30.117647, hsva.Hue, 5);
            Assert.Equal(1, hsva.Saturation, 6);
            Assert.Equal(1, hsva.Value, 6);
            AssertRgba(converter.HsvaToRgba(hsva), 255, 128, 0, 0.5);

            HlsaColor hlsa = converter.RgbaToHlsa(orange);
            Assert.Equal(30.117647, hlsa.Hue, 5);
            Assert.Equal(0.5, hlsa.Luminance, 6);
            Assert.Equal(1, hlsa.Saturation, 6);
            AssertRgba(converter.HlsaToRgba(hlsa), 255, 128, 0, 0.5);

            CmykaColor cmyka = converter.RgbaToCmyka(orange);
            Assert.Equal(0, cmyka.Cyan, 6);
            // Magenta is 1 - 128/255 = 127/255, and Key is 0 because the brightest channel is
            // full.
            Assert.Equal(127 / 255.0, cmyka.Magenta, 6);
            Assert.Equal(1, cmyka.Yellow, 6);
            Assert.Equal(0, cmyka.Key, 6);
            AssertRgba(converter.CmykaToRgba(cmyka), 255, 128, 0, 0.5);

            // Grey has no hue: the achromatic branches.
            AssertRgba(converter.HsvaToRgba(converter.RgbaToHsva(new RgbaColor(51, 51, 51, 1))), 51, 51, 51, 1);
            AssertRgba(converter.HlsaToRgba(converter.RgbaToHlsa(new RgbaColor(51, 51, 51, 1))), 51, 51, 51, 1);
        }

        [Fact]
        public void HexAndKnownNamesParseAndHexFormatsBack()
        {
            RgbaColor parsed = converter.HexToRgba(new HexColor("#FF8000"));
            AssertRgba(parsed, 255, 128, 0, 1);
            HexColor hex = converter.RgbaToHex(parsed);
            // The formatted value puts alpha first, so opaque gives FF in front; with the 0x
            // prefix, alpha 80 reads as 128/255.
            Assert.Equal("FFFF8000", hex.Value);
            AssertRgba(converter.HexToRgba(hex), 255, 128, 0, 1);
            AssertRgba(converter.HexToRgba(new HexColor("0x80FF8000")), 255, 128, 0, 128 / 255.0);

            AssertRgba(converter.HexToRgba(new HexColor("orange")), 255, 165, 0, 1);
            AssertRgba(converter.HexToRgba(new HexColor("Transparent")), 255, 255, 255, 0);

            // Digits that are no hex give opaque black.
            AssertRgba(converter.HexToRgba(new HexColor("#GG0000")), 0, 0, 0, 1);

            // A single typed digit is padded rather than cut.
            AssertRgba(converter.HexToRgba(new HexColor("F")), 240, 0, 0, 1);
        }
    }
}
