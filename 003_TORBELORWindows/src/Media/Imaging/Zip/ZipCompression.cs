namespace TORBELOR.Windows.Media.Imaging.Zip
{
    /// <summary>
    /// The compression of an entry written to a <see cref="ZipPackage"/>.
    /// </summary>
    internal enum ZipCompression
    {
        Deflated
    }
}
