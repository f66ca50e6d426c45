/*
 * Adds lookup of an aggregate function by name; the first match wins, and a missing name gives
 * null.
 */
using System.Linq;

namespace TORBELOR.Windows.Data {
  public class AggregateFunctionCollection : ObservableItemCollection<AggregateFunction> {
    public AggregateFunction this[string functionName] {
      get {
        return this.FirstOrDefault(f => f.FunctionName == functionName);
      }
    }
  }
}
