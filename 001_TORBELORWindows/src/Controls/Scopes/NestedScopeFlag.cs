/*
 * Counts open scopes and stays active while the count is above zero. For example, opening twice
 * and ending once leaves it active with no callback, and the second End fires the callback.
 */
namespace TORBELOR.Windows.Controls.Scopes
{
    public class NestedScopeFlag: ScopeFlag
    {
        int nestedCount;

        public override bool IsActive
        {
            get
            {
                return this.nestedCount > 0;
            }
        }

        public override void OpenScope()
        {
            nestedCount++;
        }

        protected override void CloseScope()
        {
            nestedCount--;
        }
    }
}
