/*
 * Holds one property name from a member path; the tokenizer creates it only with a trimmed,
 * non-empty name.
 */
namespace TORBELOR.Windows.Data.Expressions
{
    internal class PropertyToken : IMemberAccessToken
    {
        private readonly string propertyName;

        public string PropertyName
        {
            get { return this.propertyName; }
        }

        public PropertyToken(string propertyName)
        {
            this.propertyName = propertyName;
        }
    }
}
