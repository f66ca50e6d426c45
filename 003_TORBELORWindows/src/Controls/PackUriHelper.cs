/*
 * Builds relative pack URIs that address a file compiled into the assembly defining a given type,
 * in the form /AssemblyShortName;component/path.
 */
namespace TORBELOR.Windows.Controls
{
    public static class PackUriHelper
    {
        /// <summary>
        /// Creates a Pack Uri for a resource specific to a class and assembly
        /// </summary>
        /// <typeparam name="T">The class that was contained in the assembly</typeparam>
        /// <param name="relativeFile">The file that is in the assembly.</param>
        /// <returns>The Pack Uri</returns>
        public static System.Uri PackUri<T>(string relativeFile)
        {
            // Only the type argument is used, to pick the assembly.
            return(PackUri(typeof(T), relativeFile));
        }

        /// <summary>
        /// Creates a Pack Uri for a resource specific to a class and assembly
        /// </summary>
        /// <param name="type">The class type that was contained in the assembly</param>
        /// <param name="relativeFile">The file that is in the assembly.</param>
        /// <returns>The Pack Uri</returns>
        private static System.Uri PackUri(System.Type type, string relativeFile)
        {
            // Example: for a type in assembly MyLib and relativeFile "Themes/Generic.xaml", the
            // result is "/MyLib;component/Themes/Generic.xaml". relativeFile is appended as given,
            // without checks.
            System.Text.StringBuilder uri = new System.Text.StringBuilder();
            uri.Append("/");
            uri.Append(GetAssemblyShortName(type));
            uri.Append(";component/");
            uri.Append(relativeFile);

            // The string starts with "/", so RelativeOrAbsolute produces a relative Uri.
            return(new System.Uri(uri.ToString(), System.UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Gets the short name of the assembly where the current type resides.
        /// </summary>
        /// <returns>The short name by which this type is identified.</returns>
        private static string GetAssemblyShortName(System.Type type)
        {
            // Assembly.ToString() returns the full display name, for example "MyLib, Version=...,
            // Culture=..., PublicKeyToken=...". The part before the first comma is the short name.
            return(type.Assembly.ToString().Split(',')[0]);
        }
    }
}
