/*
 * Declares a contract that updates a long value from a range of bytes.
 */
namespace TORBELOR.Windows.Media.Imaging.Zip
{
    internal interface IValueUpdater
    {
        long UpdateValue(long value, byte[] buf, int index, int len);
    }
}
