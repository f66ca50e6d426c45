using System;
using System.Windows.Media;
using TORBELOR.Windows.Controls.ColorEditor.ColorSchemas;

namespace TORBELOR.Windows.Controls.ColorEditor
{
    /// <summary>
    /// <see cref="ColorConverter" /> provides methods for conversions between 
    /// different color spaces.
    /// </summary>
    public class ColorConverter
    {
        private static readonly ColorConverter instance;
        private readonly double oneSixth = 1.0/6.0; // (0.167)
        private readonly double oneThird = 1.0/3.0; // (0.333)
        private readonly double twoThird = 2.0/3.0; // (0.667)

        /// <summary>
        /// Initializes static members of the <see cref="ColorConverter"/> class.
        /// </summary>
       static ColorConverter()
       {
           instance = new ColorConverter();
           KnownColors = new KnownColors();
       }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorConverter"/> class.
        /// </summary>
        public ColorConverter()
        { }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance of the <see cref="ColorConverter"/> class.</value>
        public static ColorConverter Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets the known colors.
        /// </summary>
        /// <value>The known colors.</value>
        public static KnownColors KnownColors { get; private set; }

        /// <summary>
        /// Converts from string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The <see cref="System.Windows.Media.Color"/> from string.</returns>
        public static Color ColorFromString(string value)
        {
            var hexColor = new HexColor(value);
            var rgbaColor = Instance.HexToRgba(hexColor);

            return Color.FromArgb((byte)(rgbaColor.Alpha * 255),
                                  (byte)rgbaColor.Red,
                                  (byte)rgbaColor.Green,
                                  (byte)rgbaColor.Blue);
        }

        /// <summary>
        /// Converts Cmyka to Hex color space.
        /// </summary>
        /// <param name="color">The Cmyka color.</param>
        /// <returns>The <see cref="HexColor"/> from CMYKA.</returns>
        public virtual HexColor CmykaToHex(CmykaColor color)
        {
            RgbaColor rgba = CmykaToRgba(color);
            HexColor hex = RgbaToHex(rgba);
            return hex;
        }

        /// <summary>
        /// Converts Cmyka to Hlsa color space.
        /// </summary>
        /// <param name="color">The Cmyka color.</param>
        /// <returns>The <see cref="HlsaColor"/> from CMYKA.</returns>
        public virtual HlsaColor CmykaToHlsa(CmykaColor color)
        {
            RgbaColor rgba = CmykaToRgba(color);
            HlsaColor hls = RgbaToHlsa(rgba);
            return hls;
        }

        /// <summary>
        /// Converts Cmyka to Hsva color space.
        /// </summary>
        /// <param name="color">The Cmyka color.</param>
        /// <returns>The <see cref="HsvaColor"/> from CMYKA.</returns>
        public virtual HsvaColor CmykaToHsva(CmykaColor color)
        {
            RgbaColor rgba = CmykaToRgba(color);
            HsvaColor hsv = RgbaToHsva(rgba);
            return hsv;
        }

        /// <summary>
        /// Converts Cmyka to Rgba color space.
        /// </summary>
        /// <param name="color">The Cmyka color to convert.</param>
        /// <returns>The <see cref="RgbaColor"/> from CMYKA.</returns>
        public virtual RgbaColor CmykaToRgba(CmykaColor color)
        {
            double r = (1.0 - color.Cyan)*(1.0 - color.Key);
            double g = (1.0 - color.Magenta)*(1.0 - color.Key);
            double b = (1.0 - color.Yellow)*(1.0 - color.Key);

            r *= 255;
            g *= 255;
            b *= 255;

            return new RgbaColor(r, g, b, color.Alpha);
        }

        /// <summary>
        /// Converts Hex to Cmyka color space.
        /// </summary>
        /// <param name="color">The Hex color.</param>
        /// <returns>The <see cref="CmykaColor"/> from Hex.</returns>
        public virtual CmykaColor HexToCmyka(HexColor color)
        {
            RgbaColor rgba = HexToRgba(color);
            CmykaColor cmyka = RgbaToCmyka(rgba);
            return cmyka;
        }

        /// <summary>
        /// Converts Hex to Hlsa color space.
        /// </summary>
        /// <param name="color">The Hex color.</param>
        /// <returns>The <see cref="HlsaColor"/> from Hex.</returns>
        public virtual HlsaColor HexToHlsa(HexColor color)
        {
            RgbaColor rgba = HexToRgba(color);
            HlsaColor hls = RgbaToHlsa(rgba);
            return hls;
        }

        /// <summary>
        /// Converts Hex to Hsva color space.
        /// </summary>
        /// <param name="color">The Hex color.</param>
        /// <returns>The <see cref="HsvaColor"/> from Hex.</returns>
        public virtual HsvaColor HexToHsva(HexColor color)
        {
            RgbaColor rgb = HexToRgba(color);
            HsvaColor hsv = RgbaToHsva(rgb);
            return hsv;
        }

        /// <summary>
        /// Converts Hex to Rgba color space.
        /// </summary>
        /// <param name="color">The Hex color to convert.</param>
        /// <returns>The <see cref="RgbaColor"/> from Hex.</returns>
        public virtual RgbaColor HexToRgba(HexColor color)
        {
            if (String.IsNullOrEmpty(color.Value))
            {
                return new RgbaColor(0.0, 0.0, 0.0, 1.0);
            }

            String hex;

            if (KnownColors.ContainsKey(color.Value))
            {
                hex = KnownColors[color.Value];
            }
            else
            {
                hex = color.Value;
            }
            
            String h;

            Byte r = 0;
            Byte g = 0;
            Byte b = 0;
            Byte a = 0;

            if (hex.StartsWith("#", StringComparison.Ordinal))
            {
                h = hex.Substring(1);
            }
            else if (hex.StartsWith("0x", StringComparison.Ordinal))
            {
                h = hex.Substring(2);
            }
            else
            {
                h = hex;
            }

            for (int i = h.Length; i < 6; i++)
            {
                h += "0";
            }
            
            if (h.Length == 6)
            {
                a = 255;
                var parseR = Byte.TryParse(h.Substring(0, 2), 
                                          System.Globalization.NumberStyles.HexNumber,
                                          System.Globalization.CultureInfo.CurrentCulture.NumberFormat,
                                          out r);
                var parseG = Byte.TryParse(h.Substring(2, 2),
                                          System.Globalization.NumberStyles.HexNumber,
                                          System.Globalization.CultureInfo.CurrentCulture.NumberFormat,
                                          out g);
                var parseB = Byte.TryParse(h.Substring(4, 2), 
                                           System.Globalization.NumberStyles.HexNumber,
                                           System.Globalization.CultureInfo.CurrentCulture.NumberFormat,
                                           out b);

                if (parseR && parseG && parseB)
                {
                    var color1 = new RgbaColor(r, g, b, a/(double)255.0);
                    return color1;

                }
                else
                {
                    var color1 = new RgbaColor(0.0, 0.0, 0.0, 1.0);
                    return color1;
                }
            }
            else if (h.Length == 8)
            {
                var parseA = Byte.TryParse(h.Substring(0, 2),
                                          System.Globalization.NumberStyles.HexNumber,
                                          System.Globalization.CultureInfo.CurrentCulture.NumberFormat,
                                          out a);
                var parseR = Byte.TryParse(h.Substring(2, 2), 
                                          System.Globalization.NumberStyles.HexNumber,
                                          System.Globalization.CultureInfo.CurrentCulture.NumberFormat,
                                          out r);
                var parseG = Byte.TryParse(h.Substring(4, 2),
                                          System.Globalization.NumberStyles.HexNumber,
                                          System.Globalization.CultureInfo.CurrentCulture.NumberFormat,
                                          out g);
                var parseB = Byte.TryParse(h.Substring(6, 2),
                                          System.Globalization.NumberStyles.HexNumber,
                                          System.Globalization.CultureInfo.CurrentCulture.NumberFormat,
                                          out b);

                if (parseA && parseR && parseG && parseB)
                {
                    var color1 = new RgbaColor(r, g, b, a/(double)255.0);
                    return color1;
                }
                else
                {
                    var color1 = new RgbaColor(0.0, 0.0, 0.0, 1.0);
                    return color1;
                }
            }
            else
            {
                return new RgbaColor(r, g, b, a/(double)255.0);
            }
        }

        /// <summary>
        /// Converts Hlsa to Cmyka color space.
        /// </summary>
        /// <param name="color">The Hlsa color.</param>
        /// <returns>The <see cref="CmykaColor"/> from HLSA.</returns>
        public virtual CmykaColor HlsaToCmyka(HlsaColor color)
        {
            RgbaColor rgba = HlsaToRgba(color);
            CmykaColor cmyka = RgbaToCmyka(rgba);
            return cmyka;
        }

        /// <summary>
        /// Converts Hlsa to Hex color space.
        /// </summary>
        /// <param name="color">The Hlsa color.</param>
        /// <returns>The <see cref="HexColor"/> from HLSA.</returns>
        public virtual HexColor HlsaToHex(HlsaColor color)
        {
            RgbaColor rgb = HlsaToRgba(color);
            HexColor hex = RgbaToHex(rgb);
            return hex;
        }

        /// <summary>
        /// Converts Hlsa to Hsva color space.
        /// </summary>
        /// <param name="color">The Hlsa color.</param>
        /// <returns>The <see cref="HsvaColor"/> from HLSA.</returns>
        public virtual HsvaColor HlsaToHsva(HlsaColor color)
        {
            double H = color.Hue;
            double L = color.Luminance;
            double S = color.Saturation;

            L *= 2;
            S *= ((L <= 1) ? L : 2 - L);

            double V = (L + S) / 2;
            double Ss = (2 * S) / (L + S);

            H = Double.IsNaN(H) ? 0 : H;
            V = Double.IsNaN(V) ? 0 : V;
            Ss = Double.IsNaN(Ss) ? 0 : Ss;

            return new HsvaColor(H, Ss, V, color.Alpha);
        }

        /// <summary>
        /// Converts a Hlsa to Rgba color space.
        /// </summary>
        /// <param name="color">The Hlsa color to convert.</param>
        /// <returns>The <see cref="RgbaColor"/> from HLSA.</returns>
        public virtual RgbaColor HlsaToRgba(HlsaColor color)
        {
            double hue = color.Hue/360;
            double luminance = color.Luminance;
            double saturation = color.Saturation;
            double alpha = color.Alpha;
            double m2;
            double r, g, b;

            if (saturation == 0)
            {
                // achromatic
                return new RgbaColor(luminance*255.0, luminance*255.0, luminance*255.0, alpha);
            }
            if (luminance <= 0.5)
            {
                m2 = luminance * (1 + saturation);
            }
            else
            {
                m2 = luminance + saturation - luminance * saturation;
            }

            double m1 = 2 * luminance - m2;
            r = _v(m1, m2, hue + oneThird);
            g = _v(m1, m2, hue);
            b = _v(m1, m2, hue - oneThird);

            return new RgbaColor(r*255.0, g*255.0, b*255.0, alpha);
        }

        /// <summary>
        /// Converts Hsva to Cmyka color space.
        /// </summary>
        /// <param name="color">The Hsva color.</param>
        /// <returns>The <see cref="CmykaColor"/> from HSVA.</returns>
        public virtual CmykaColor HsvaToCmyka(HsvaColor color)
        {
            var rgb = HsvaToRgba(color);
            var cmy = RgbaToCmyka(rgb);
            return cmy;
        }

        /// <summary>
        /// Converts Hsva to Hex color space.
        /// </summary>
        /// <param name="color">The Hsva color.</param>
        /// <returns>The <see cref="HexColor"/> from HSVA.</returns>
        public virtual HexColor HsvaToHex(HsvaColor color)
        {
            RgbaColor rgb = HsvaToRgba(color);
            HexColor hex = RgbaToHex(rgb);
            return hex;
        }

        /// <summary>
        /// Converts Hsva to Hlsa color space.
        /// </summary>
        /// <param name="color">The Hsva color.</param>
        /// <returns>The <see cref="HlsaColor"/> from HSVA.</returns>
        public virtual HlsaColor HsvaToHlsa(HsvaColor color)
        {
            double H = color.Hue;
            double L = (2 - color.Saturation)*color.Value;
            double S = color.Saturation*color.Value;
            S /= ((L <= 1) ? L : 2 - L);
            L /= 2;

            // Because we have nan/undefined values set them to zero
            // otherwise everything breaks. Don't know of a better way.
            H = double.IsNaN(H) ? 0 : H;
            L = double.IsNaN(L) ? 0 : L;
            S = double.IsNaN(S) ? 0 : S;

            return new HlsaColor(H, L, S, color.Alpha);
        }

        /// <summary>
        /// Converts Hsva to Rgba color space.
        /// </summary>
        /// <param name="color">The Hsva color to convert.</param>
        /// <returns>The <see cref="RgbaColor"/> from HSVA.</returns>
        public virtual RgbaColor HsvaToRgba(HsvaColor color)
        {
            double hue = color.Hue/360;
            double saturation = color.Saturation;
            double value = color.Value;
            double alpha = color.Alpha;

            if (saturation == 0)
            {
                // achromatic = gray
                return new RgbaColor(value*255, value*255, value*255, alpha);
            }

            var i = (double)(decimal.Truncate((decimal)hue * 6));
            var f = hue * 6 - i;
            var p = value * (1 - saturation);
            var q = value * (1 - saturation * f);
            var t = value * (1 - saturation * (1 - f));

            i %= 6;

            value *= 255;
            t *= 255;
            p *= 255;
            q *= 255;

            if (i == 0)
            {
                return new RgbaColor(value, t, p, alpha);
            }

            if (i == 1)
            {
                return new RgbaColor(q, value, p, alpha);
            }

            if (i == 2)
            {
                return new RgbaColor(p, value, t, alpha);
            }

            if (i == 3)
            {
                return new RgbaColor(p, q, value, alpha);
            }

            if (i == 4)
            {
                return new RgbaColor(t, p, value, alpha);
            }

            if (i == 5)
            {
                return new RgbaColor(value, p, q, alpha);
            }

            return new RgbaColor(0, 0, 0, alpha);
        }

        /// <summary>
        /// Converts Rgba to Cmyka color space.
        /// </summary>
        /// <param name="color">The Rgba color.</param>
        /// <returns>The <see cref="CmykaColor"/> from RGBA.</returns>
        public virtual CmykaColor RgbaToCmyka(RgbaColor color)
        {
            double kr = 1 - (color.Red/255);
            double kg = 1 - (color.Green/255);
            double kb = 1 - (color.Blue/255);

            double key = 0;
            double cyan = 0;
            double magenta = 0;
            double yellow = 0;

            key = Math.Min(kr, Math.Min(kg, kb));

            double c = (kr - key)/(1 - key);
            cyan = Double.IsNaN(c) ? 0 : c;

            double m = (kg - key)/(1 - key);
            magenta = Double.IsNaN(m) ? 0 : m;

            double y = (kb - key)/(1 - key);
            yellow = Double.IsNaN(y) ? 0 : y;
            
            return new CmykaColor(cyan, magenta, yellow, key, color.Alpha);
        }

        /// <summary>
        /// Converts Rgba to Hex color space.
        /// </summary>
        /// <param name="color">The Rgba color.</param>
        public virtual HexColor RgbaToHex(RgbaColor color)
        {
            return new HexColor(String.Format("{0}{1}{2}{3}",
                                              Convert.ToByte(color.Alpha*255).ToString("X2"),
                                              Convert.ToByte(color.Red).ToString("X2"),
                                              Convert.ToByte(color.Green).ToString("X2"),
                                              Convert.ToByte(color.Blue).ToString("X2")));
        }

        /// <summary>
        /// Converts Rgba to Hlsa color space.
        /// </summary>
        /// <param name="color">The Rgba color.</param>
        /// <returns>The <see cref="HlsaColor"/> from RGBA.</returns>
        public virtual HlsaColor RgbaToHlsa(RgbaColor color)
        {
            double red = color.Red/255;
            double green = color.Green/255;
            double blue = color.Blue/255;
            double alpha = color.Alpha;

            double max = Math.Max(red, Math.Max(green, blue));
            double min = Math.Min(red, Math.Min(green, blue));

            double L = (min + max)/2;
            double S = 0;
            double R = 0;
            double G = 0;
            double B = 0;
            double H = 0;

            if (min == max)
            {
                // achromatic
                return new HlsaColor(0, L, 0, alpha);
            }

            if (L <= 0.5)
            {
                S = (max - min)/(max + min);
            }
            else
            {
                S = (max - min)/(2 - max - min);
            }

            R = (max - red)/(max - min);
            G = (max - green)/(max - min);
            B = (max - blue)/(max - min);

            if (red == max)
            {
                H = B - G;
            }
            else if (green == max)
            {
                H = 2 + R - B;
            }
            else
            {
                H = 4 + G - R;
            }

            H /= 6;
            H = CustomMod(H);

            return new HlsaColor(H * 360, L, S, alpha);
        }

        /// <summary>
        /// Converts Rgba to Hsva color space.
        /// </summary>
        /// <param name="color">The Rgba color.</param>
        /// <returns>The <see cref="HsvaColor"/> from RGBA.</returns>
        public virtual HsvaColor RgbaToHsva(RgbaColor color)
        {
            double red = color.Red/255;
            double green = color.Green/255;
            double blue = color.Blue/255;
            double alpha = color.Alpha;

            double max = Math.Max(red, Math.Max(green, blue));
            double min = Math.Min(red, Math.Min(green, blue));

            // Value
            double V = max;
            double H = 0;

            if (min == max)
            {
                // achromatic
                return new HsvaColor(0, 0, V, alpha);
            }

            double S = (max - min)/max;
            double R = (max - red)/(max - min);
            double G = (max - green)/(max - min);
            double B = (max - blue)/(max - min);

            if (red == max)
            {
                H = B - G;
            }
            else if (green == max)
            {
                H = 2 + R - B;
            }
            else
            {
                H = 4 + G - R;
            }

            H /= 6;
            H = CustomMod(H);

            return new HsvaColor(H * 360, S, V, alpha);
        }

        private static double CustomMod(double number)
        {
            if (number > 0)
            {
                return (number - Math.Floor(number));
            }

            if (number < 0)
            {
                var ab = Math.Abs(number);
                return 1 - (ab - Math.Floor(ab));
            }

            return 0;
        }

        private double _v(double m1, double m2, double hue)
        {
            hue = CustomMod(hue);

            if (hue < oneSixth)
            {
                return m1 + (m2 - m1) * hue * 6;
            }

            if (hue < 0.5)
            {
                return m2;
            }

            if (hue < twoThird)
            {
                return m1 + (m2 - m1) * (twoThird - hue) * 6;
            }

            return m1;
        }

    }
}
