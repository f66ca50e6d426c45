using System.Windows;
using System.IO.Packaging;

namespace TORBELOR.Windows.Media.Imaging
{
}
