/*
 * Holds aggregate results with lookup by function name, which returns the first match or null. It
 * renders all results as text, one per line.
 */
using System.Linq;
using System.Text;

namespace TORBELOR.Windows.Data
{
    public class AggregateResultCollection : RadObservableCollection<AggregateResult>
    {
        public AggregateResult this[string functionName]
        {
            get
            {
            	return this.FirstOrDefault(r => r.FunctionName == functionName);
            }
        }

        public override string ToString()
        {
            // Every result ends with a line break, so an empty collection gives an empty string.
            var sb = new StringBuilder();

            foreach (var result in this)
            {
                sb.AppendLine(result.ToString());
            }

            return sb.ToString();
        }
    }
}
