/*
 * Abstract base for relations: subclasses supply the data source, while Name and IsSelfReference
 * are plain stored values.
 */
namespace TORBELOR.Windows.Data
{
    public abstract class RelationBase : IRelation
    {
        public abstract object GetDataSource(object context, DataItemCollection parentItems);

        #region IRelation Members

        public string Name { get; set; }
        public bool IsSelfReference { get; set; }

        #endregion
    }
}
