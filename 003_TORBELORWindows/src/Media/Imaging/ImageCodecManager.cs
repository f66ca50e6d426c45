/*
 * Static registry of image encoders and decoders. Each registration stores the codec with an
 * IsDefault flag and adds its extensions to a set of supported extensions. The static constructor
 * registers a WmfImageDecoder as a default before any member is used. Extension lookups match
 * without regard to case or a leading dot. They prefer non-default codecs: OrderBy on a bool puts
 * false first, and the sort is stable, so codecs with equal flags keep their registration order.
 * Name lookups ignore the flag and return the first registered match. No member removes a codec.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TORBELOR.Windows.Media.Imaging
{
    /// <exclude/>
    public static class ImageCodecManager
    {
        /// <summary>
        /// Pairs an encoder with whether it was registered as a built-in default.
        /// </summary>
        class ImageEncoderInfo
        {
            public ImageEncoderInfo(IImageEncoder imageEncoder, bool isDefault)
            {
                this.IsDefault          = isDefault;
                this.Encoder            = imageEncoder;
            }

            public bool                         IsDefault           { get; private set; }
            public IImageEncoder                Encoder             { get; private set; }
        }

        class ImageDecoderInfo
        {
            public ImageDecoderInfo(IImageDecoder imageDecoder, bool isDefault)
            {
                this.IsDefault              = isDefault;
                this.Decoder                = imageDecoder;
            }

            public bool                         IsDefault           { get; private set; }
            public IImageDecoder                Decoder             { get; private set; }
        }

        /// <summary>
        /// The lists keep registration order, which settles ties in the lookups below.
        /// </summary>
        private static readonly List<ImageEncoderInfo>      encoders                    = new List<ImageEncoderInfo>();
        private static readonly List<ImageDecoderInfo>      decoders                    = new List<ImageDecoderInfo>();

        /// <summary>
        /// Extensions are stored as each codec reports them. Entries that differ only by case or a
        /// leading dot are therefore kept separately.
        /// </summary>
        private static readonly HashSet<string>             supportedDecoderExtensions      = new HashSet<string>();
        private static readonly HashSet<string>             supportedEncoderExtensions      = new HashSet<string>();

        /// <exclude/>
        public static IEnumerable<IImageEncoder>          Encoders
        {
            get
            {
                // The projection is deferred, so enumerating it later also shows codecs registered
                // after this call.
                return encoders.Select(info => info.Encoder);
            }
        }

        /// <exclude/>
        public static IEnumerable<IImageDecoder>          Decoders
        {
            get
            {
                return decoders.Select(info => info.Decoder);
            }
        }

        /// <exclude/>
        public static IEnumerable<string>                   SupportedDecoderExtensions
        {
            get
            {
                // Returns the live set, so later registrations show up in it.
                return supportedDecoderExtensions;
            }
        }

        /// <exclude/>
        public static IEnumerable<string>                   SupportedEncoderExtensions
        {
            get
            {
                return supportedEncoderExtensions;
            }
        }

        /// <summary>
        /// Runs once, before the first use of any member, so the WMF decoder is always present.
        /// </summary>
        static ImageCodecManager()
        {
            RegisterDecoderInternal(new WmfImageDecoder(), true);
        }

        internal static void RegisterEncoderInternal<TEncoder>(TEncoder encoder, bool isDefault) where TEncoder : IImageEncoder
        {
            if (encoder == null)
                throw new ArgumentNullException("encoder");

            // Adding does not check for duplicates; the same codec registered twice appears twice.
            encoders.Add(new ImageEncoderInfo(encoder, isDefault));

            foreach (string ext in encoder.SupportedExtensions)
                supportedEncoderExtensions.Add(ext);
        }


        internal static void RegisterDecoderInternal<TDecoder>(TDecoder decoder, bool isDefault) where TDecoder : IImageDecoder
        {
            if (decoder == null)
                throw new ArgumentNullException("decoder");

            decoders.Add(new ImageDecoderInfo(decoder, isDefault));

            foreach (string ext in decoder.SupportedExtensions)
                supportedDecoderExtensions.Add(ext);
        }

        /// <exclude/>
        public static void RegisterEncoder<TEncoder>(TEncoder encoder) where TEncoder : IImageEncoder
        {
            // Public registrations are never marked default, so they win over defaults for the
            // same extension.
            RegisterEncoderInternal(encoder, false);
        }

        /// <exclude/>
        public static void RegisterDecoder<TDecoder>(TDecoder decoder) where TDecoder : IImageDecoder
        {
            RegisterDecoderInternal(decoder, false);
        }

        /// <exclude/>
        public static IImageDecoder GetDecoderByExtension(string extension)
        {
            // A null extension throws here. ".WMF" becomes "WMF" and then matches a codec
            // reporting "wmf" or ".wmf".
            extension = extension.TrimStart('.');
            // Among matches, non-default decoders come first. The result is null when no decoder
            // claims the extension.
            return decoders.Where(info => info.Decoder.SupportedExtensions.Any(s => String.Equals(s.TrimStart('.'), extension, StringComparison.OrdinalIgnoreCase)))
                .OrderBy(info => info.IsDefault)
                .Select(info => info.Decoder)
                .FirstOrDefault();
        }

        /// <exclude/>
        public static IImageEncoder GetEncoderByExtension(string extension)
        {
            extension = extension.TrimStart('.');
            // Same selection as the decoder lookup: non-default first, then registration order,
            // null when nothing matches.
            return encoders.Where(info => info.Encoder.SupportedExtensions.Any(s => String.Equals(s.TrimStart('.'), extension, StringComparison.OrdinalIgnoreCase)))
                .OrderBy(info => info.IsDefault)
                .Select(info => info.Encoder)
                .FirstOrDefault();
        }

        /// <exclude/>
        public static IImageDecoder GetDecoderByName(string decoderName)
        {
            // The comparison is exact and case-sensitive; the first match in registration order
            // wins whatever its flag.
            return Decoders.Where(dec => dec.Name == decoderName).FirstOrDefault();
        }

        /// <exclude/>
        public static IImageEncoder GetEncoderByName(string encoderName)
        {
            return Encoders.Where(enc => enc.Name == encoderName).FirstOrDefault();
        }
    }
}
