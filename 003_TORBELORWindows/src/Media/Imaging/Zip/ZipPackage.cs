using System;
using System.IO;
using System.IO.Compression;

namespace TORBELOR.Windows.Media.Imaging.Zip
{
    /// <summary>
    /// Writes a zip package (such as an xlsx file) to a stream through System.IO.Compression.
    /// </summary>
    internal class ZipPackage
    {
        private readonly Stream stream;
        private readonly ZipArchive archive;

        private ZipPackage(Stream stream)
        {
            this.stream = stream;
            this.archive = new ZipArchive(stream, ZipArchiveMode.Create, true);
        }

        /// <summary>
        /// Creates a package that writes to the given stream.
        /// </summary>
        public static ZipPackage Create(Stream stream)
        {
            return new ZipPackage(stream);
        }

        /// <summary>
        /// Adds the content of a stream as an entry; '\' in the path is written as '/'.
        /// </summary>
        public void AddStream(ZipCompression compression, string path, Stream content, DateTime time)
        {
            ZipArchiveEntry entry = this.archive.CreateEntry(path.Replace('\\', '/'), CompressionLevel.Optimal);
            entry.LastWriteTime = time;
            using (Stream entryStream = entry.Open())
            {
                content.CopyTo(entryStream);
            }
        }

        /// <summary>
        /// Finishes the package; closes the underlying stream too if closeStream is true.
        /// </summary>
        public void Close(bool closeStream)
        {
            this.archive.Dispose();
            if (closeStream)
            {
                this.stream.Close();
            }
        }
    }
}
