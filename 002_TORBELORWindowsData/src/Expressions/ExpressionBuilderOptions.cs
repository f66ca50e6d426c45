/*
 * Settings shared by the expression builders. LiftMemberAccessToNull makes member paths give the
 * default value instead of throwing when a step on the way is null; it is turned on for in-memory
 * (LINQ to Objects) queries.
 */
namespace TORBELOR.Windows.Data.Expressions
{
    internal class ExpressionBuilderOptions
    {
        public bool LiftMemberAccessToNull { get; set; }

        public void CopyFrom(ExpressionBuilderOptions other)
        {
            this.LiftMemberAccessToNull = other.LiftMemberAccessToNull;
        }
    }
}
