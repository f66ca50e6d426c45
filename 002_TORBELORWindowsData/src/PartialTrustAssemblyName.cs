namespace TORBELOR.Windows.Data
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// Represents a decomposition of the assembly full name into its four component parts - name, version, culture info, and public key token.
    /// </summary>
    public sealed class PartialTrustAssemblyName
    {
        private string name;
        private string version;
        private string cultureInfo;
        private string publicKeyToken;

        /// <summary>
        /// Initializes a new instance of <see cref="PartialTrustAssemblyName"/> and the information it represents,
        /// </summary>
        /// <param name="assemblyFullName">The assembly full name.</param>
        public PartialTrustAssemblyName(string assemblyFullName)
        {
            int index = assemblyFullName.IndexOf(',');
            if (index > 0)
            {
                name = assemblyFullName.Substring(0, index);
            }

            string pattern = @"Version=(?<Version>([0-9]+\.){2}[0-9]+(\.[0-9]+)?),\s+Culture=(?<Culture>.+),\s+PublicKeyToken=(?<PublicKeyToken>[0-9A-Za-z]+)";
            var match = Regex.Match(assemblyFullName, pattern);
            this.version = match.Groups["Version"].Value;
            this.cultureInfo = match.Groups["Culture"].Value;
            this.publicKeyToken = match.Groups["PublicKeyToken"].Value;
        }

        /// <summary>
        /// Name of the assembly
        /// </summary>
        /// <value>The name.</value>
        public string Name { get { return this.name; } }

        /// <summary>
        /// Version of the assembly.
        /// </summary>
        /// <value>The version.</value>
        public string Version { get { return this.version; } }

        /// <summary>
        /// Culture information of the assembly.
        /// </summary>
        /// <value>The culture information.</value>
        public string CultureInfo { get { return this.cultureInfo; } }

        /// <summary>
        /// Public key token of the assembly.
        /// </summary>
        /// <value>The public key token.</value>
        public string PublicKeyToken { get { return this.publicKeyToken; } }
    }
}
