/*
 * Relation whose data is the value at ParentPropertyName on the context object, read through
 * ObjectDataBinder; parentItems is not used.
 */
namespace TORBELOR.Windows.Data
{
    public class PropertyRelation : RelationBase
    {
        public PropertyRelation()
        {
        }

        public PropertyRelation(string parentPropertyName)
        {
            this.ParentPropertyName = parentPropertyName;
        }

        public string ParentPropertyName { get; set; }

        public override object GetDataSource(object context, DataItemCollection parentItems)
        {
            // A null context yields null.
            return context == null ? null : ObjectDataBinder.GetValue(context, this.ParentPropertyName);
        }
    }
}
