/*
 * Two plain records keyed by LOCID and ID. TStockSpace holds a field name with a number and a
 * name. TAuxProperty adds an AUXID, a value type and value source, a table name and the FVALUESET
 * flag.
 */
namespace TORBELOR.WPF.Helper
{
    public class TStockSpace
    {
        public string LOCID { set; get; }
        public string ID { set; get; }
        public string FieldName { set; get; }
        public string FNumber { set; get; }
        public string FName { set; get; }
    }

    public class TAuxProperty
    {
        public string LOCID { set; get; }
        public string ID { set; get; }
        public string AUXID { set; get; }
        public string FieldName { set; get; }
        public string FNumber { set; get; }
        public string FName { set; get; }
        public string FVALUETYPE { set; get; }
        public string FVALUESOURCE { set; get; }
        public string TableName { set; get; }
        public bool FVALUESET { set; get; }
    }
}
