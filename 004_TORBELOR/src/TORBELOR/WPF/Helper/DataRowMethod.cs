/*
 * Utilities for DataRow values: turning rows into a standalone DataTable, serialising a single
 * row, and comparing two rows column by column. CompareRow first moves the named columns to the
 * front of both rows' tables with ColumnSort. It then matches columns by name, uses CompareObject
 * to decide equality, and collects each differing column's two values as strings. The reordering
 * changes the source tables themselves, so column ordinals differ afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using System.Linq;

namespace TORBELOR.WPF.Helper
{
    public class DataRowMethod
    {
        /// <summary>
        /// 数据行数组，转换成数据表
        /// </summary>
        /// <param name="rows">数据行数组</param>
        /// <returns>转换的数据表</returns>
        public static DataTable ToDataTable(DataRow[] rows)
        {
            // Null or empty input gives null rather than an empty table, because the schema is
            // taken from the first row's table.
            if (rows == null || rows.Length == 0) return null;
            // Clone copies only the schema, so the result is detached from the source table and
            // holds copies made by ImportRow.
            DataTable tmp = rows[0].Table.Clone();  // 复制DataRow的表结构
            foreach (DataRow row in rows)
                tmp.ImportRow(row);  // 将DataRow添加到DataTable中
            return tmp;
        }
        /// <summary>
        /// 转换成Json格式
        /// </summary>
        /// <param name="dataRow"></param>
        /// <returns></returns>
        public static string DataRowToStr(DataRow dataRow)
        {
            string strJson = "";
            if (dataRow != null)
            {
                // Wraps the single row in a one-row table so the serialiser receives a whole
                // table; a null row yields an empty string.
                strJson = PublicFunction.SerializeObject(ToDataTable(new DataRow[1] { dataRow }));
            }
            return strJson;
        }
        /// <summary>
        /// 比较两个DataRow的值
        /// </summary>
        /// <param name="drA"></param>
        /// <param name="drB"></param>
        public static bool CompareRow(DataRow drA, DataRow drB, List<string> columnNames, out Dictionary<string, List<string>> retData)
        {
            bool isDifferent = false;
            retData = new Dictionary<string, List<string>>();
            ColumnSort(drA, columnNames);
            ColumnSort(drB, columnNames);

            // The inner loop finds the same-named column in drB and breaks once that column has
            // been recorded as different, so each column is added to retData at most once.
            foreach (DataColumn colA in drA.Table.Columns)
            {
                if (columnNames.Contains(colA.ColumnName))
                {
                    foreach (DataColumn colB in drB.Table.Columns)
                    {
                        if (columnNames.Contains(colB.ColumnName) && colB.ColumnName == colA.ColumnName)
                        {
                            //类型不同则直接判断不等
                            if (colB.DataType != colA.DataType)
                            {
                                isDifferent = true;
                                retData.Add(colB.ColumnName, new List<string> { TypeExtend.ToStringEx(drA[colB.ColumnName]), TypeExtend.ToStringEx(drB[colB.ColumnName]) });
                                break;
                            }
                            if (!CompareObject(drA[colB.ColumnName], drB[colB.ColumnName]))
                            {
                                isDifferent = true;
                                retData.Add(colB.ColumnName, new List<string> { TypeExtend.ToStringEx(drA[colB.ColumnName]), TypeExtend.ToStringEx(drB[colB.ColumnName]) });
                                break;
                            }
                        }

                    }
                }
            }
            return isDifferent;
        }

        /// <summary>
        /// 对DataRow指定列进行排序（默认排在最前面）
        /// </summary>
        /// <param name="drA"></param>
        /// <param name="columnNames"></param>
        public static void ColumnSort(DataRow drA, List<string> columnNames)
        {
            int orDI = 0;
            foreach (string columnName in columnNames)
            {
                if (drA.Table.Columns.Contains(columnName))
                {
                    drA.Table.Columns[columnName].SetOrdinal(orDI);
                    orDI++;
                }
            }
        }

        /// <summary>
        /// 比较两个对象
        /// </summary>
        /// <param name="objA"></param>
        /// <param name="objB"></param>
        public static bool CompareObject(object objA, object objB)
        {
            bool isEqual = false;
            if (objA == null || objB == null)
                isEqual = false;
            else if (objA == System.DBNull.Value && objB != System.DBNull.Value)
                isEqual = false;
            else if (objA != System.DBNull.Value && objB == System.DBNull.Value)
                isEqual = false;
            else if (objA == System.DBNull.Value && objB == System.DBNull.Value)
                isEqual = true;
            else if (objA.GetType() != objB.GetType())
                isEqual = false;
            else if (objA is int || objA is short || objA is Int64 || objA is float || objA is double || objA is decimal)
            {
                if (objA is int)
                {
                    if ((int)objA == (int)objB)
                        isEqual = true;
                }
                else if (objA is short)
                {
                    if ((short)objA == (short)objB)
                        isEqual = true;
                }
                else if (objA is Int64)
                {
                    if ((Int64)objA == (Int64)objB)
                        isEqual = true;
                }
                else if (objA is float)
                {
                    if ((float)objA == (float)objB)
                        isEqual = true;
                }
                else if (objA is double)
                {
                    if ((double)objA == (double)objB)
                        isEqual = true;
                }
                else if (objA is decimal)
                {
                    if ((decimal)objA == (decimal)objB)
                        isEqual = true;
                }
            }
            else
            {
                string sA = TypeExtend.ToStringEx(objA);
                string sB = TypeExtend.ToStringEx(objB);
                if (sA == sB)
                    isEqual = true;
            }
            return isEqual;
        }
    }
}
