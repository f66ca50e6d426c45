/*
 * One step of a member path: a property name or an indexer.
 */
namespace TORBELOR.Windows.Data.Expressions
{
    internal interface IMemberAccessToken
    {
    }
}
