/*
 * Declares the data operations a client offers: loading, saving and deleting bill data, and
 * running SQL into DataSet, DataTable or entity results. It also covers changing status columns on
 * chosen rows, fetching bill definitions, and running plugin operations. Most members take an
 * optional Window. The SQL members take tagDbParameter values as params, so callers may pass none.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;

namespace TORBELOR.WPF.Helper
{
    public interface IClient
    {
         DataSet GetBillListData(string PrgKey, LoadDataSqlInfo LoadSqlInfo, string FilterExpression = "", Window MainWindow = null);

         DataSet GetEmptyBillListData(string PrgKey, LoadDataSqlInfo LoadSqlInfo, string FilterExpression = "", Window MainWindow = null);

         /// <summary>
         /// IsLast is passed by reference, so an implementation can write a value back into the
         /// caller's variable.
         /// </summary>
         DataSet GetBillData(string PrgKey, LoadDataSqlInfo LoadSqlInfo, string FilterExpression, string SortExpression, ref bool IsLast, Window MainWindow = null);

         List<string> SaveBillData(string PrgKey, LoadDataSqlInfo LoadSqlInfo, DataSet SaveDataSet, Window MainWindow = null);

         string DelBillData(string PrgKey, LoadDataSqlInfo LoadSqlInfo, List<string> ValueList,  Window MainWindow = null);

         /// <summary>
         /// The four OpenDataSet overloads differ only in whether a PrgKey is given and whether one
         /// SQL string or a list of statements is sent.
         /// </summary>
         DataSet OpenDataSet(string PrgKey, List<string> sqlList, Window MainWindow = null, params tagDbParameter[] Parameters);

         DataSet OpenDataSet(string PrgKey, string SQL, Window MainWindow = null, params tagDbParameter[] Parameters);

         DataSet OpenDataSet(string SQL, Window MainWindow = null, params tagDbParameter[] Parameters);

         DataSet OpenDataSet(List<string> sqlList, Window MainWindow = null, params tagDbParameter[] Parameters);

         /// <summary>
         /// Same as the OpenDataTable overload below, with a PrgKey added.
         /// </summary>
         DataTable OpenDataTable(string PrgKey,  string SQL, Window MainWindow = null, params tagDbParameter[] Parameters);

         DataTable OpenDataTable(string SQL, Window MainWindow = null, params tagDbParameter[] Parameters);

         /// <summary>
         /// Disable and the seven status members after it share one shape. They take a table name,
         /// the column to change, a bool flag, the key column with the list of key values to act
         /// on, a display column and PrgKey, and they return a string.
         /// </summary>
         string Disable(string TableName, string DisableColumn, bool IsDisable, string Key, List<string> ValueList, string DisplayColumn, string PrgKey);

         string Verify(string TableName, string StatusColumn, bool IsVerify, string Key, List<string> ValueList, string DisplayColumn, string PrgKey);

         string Sure(string TableName, string StatusColumn, bool IsSure, string Key, List<string> ValueList, string DisplayColumn, string PrgKey);

         string Submit(string TableName, string StatusColumn, bool IsSubmit, string Key, List<string> ValueList, string DisplayColumn, string PrgKey);

         string Review(string TableName, string StatusColumn, bool IsReview, string Key, List<string> ValueList, string DisplayColumn, string PrgKey);

         string Final(string TableName, string StatusColumn, bool IsFinal, string Key, List<string> ValueList, string DisplayColumn, string PrgKey);

         string Close(string TableName, string StatusColumn, bool IsClose, string Key, List<string> ValueList, string DisplayColumn, string PrgKey);

         string Failed(string TableName, string StatusColumn, bool IsFailed, string Key, List<string> ValueList, string DisplayColumn, string PrgKey);

         BillDefinitionInfo GetBillInfo(string PrgKey,Window MainWindow = null);

         void ReloadBillInfo(string PrgKey, Window MainWindow = null);

         bool IsRunTime { get; }

        /// <summary>
        /// DT must implement IDataEntity, but the result is typed as object, so callers must cast
        /// it.
        /// </summary>
        object OpenDataEntity<DT>(string PrgKey, string SQL, Window MainWindow = null, params tagDbParameter[] Parameters)where DT :IDataEntity;

       string DoPlugOperate(string PrgKey,string Operate,string DateEntity);

       /// <summary>
       /// When iRand is omitted, the value 6 is passed.
       /// </summary>
       decimal GetMaterQty2(string MaterialID, string UnitID, string BaseUnitID, decimal Qty,int iRand=6);
    }
}
