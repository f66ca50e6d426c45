/*
 * Gives generated types a readable text form: ToString reflects over the instance's public
 * properties and writes them as {Name=Value, ...}, in the order reflection returns them.
 */
using System.Linq;
using System.Text;
using System.Reflection;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// A base class for types with automatically generated properties.
    /// </summary>
    public abstract class DynamicClass
    {
        #region Public Methods
        public override string ToString()
        {
            PropertyInfo[] props = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            StringBuilder sb = new StringBuilder();
            sb.Append("{");
            for (int i = 0; i < props.Length; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append(props[i].Name);
                sb.Append("=");
                // A null property value appends nothing, so it shows as 'Name='.
                sb.Append(props[i].GetValue(this, null));
            }
            sb.Append("}");
            return sb.ToString();
        }
        #endregion
    }
}
