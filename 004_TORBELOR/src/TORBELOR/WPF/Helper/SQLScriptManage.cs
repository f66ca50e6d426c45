/*
 * Builds database creation scripts for SQL Server, MySQL or Oracle from three DataTables: head
 * rows name each table and its type, body rows list its columns, and index rows list its indexes,
 * all linked by FINTERID and ordered by FENTRYID. GenerateScript picks a dialect. Each dialect
 * loops over the head rows, selects the matching body and index rows, and joins a guarded CREATE
 * TABLE, a branch that adds missing columns to an existing table, index drop-and-create statements
 * and seed rows for a fixed set of system tables. These pieces must be joined in that order,
 * because one generator opens a block (CREATE TABLE, IF, a string literal) that the next one
 * closes. The class only returns text and never touches a database.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace TORBELOR.WPF.Helper
{
    /// <summary>
    /// 生成SQL Script类
    /// </summary>
    public class SQLScriptManage
    {
        /// <summary>
        /// One row per table to script. The generators read FNUMBER as the table name, FNAME as its
        /// description, FINTERID as the key into the other two tables and FTTYPE as the code that
        /// adds key columns. Oracle also reads FNEEDTBSP to decide on partitioning.
        /// </summary>
        private DataTable HeadTable;
        /// <summary>
        /// Column definitions. Each row carries its owner's FINTERID and an FENTRYID for ordering,
        /// plus FNUMBER (column name), FNAME (description), FFIELDTYPE (one-letter type code),
        /// FLENGTH, FSCALE and FDEFAULTVALUE.
        /// </summary>
        private DataTable BodyTable;
        /// <summary>
        /// Index definitions keyed by FINTERID and sorted by FENTRYID. Each row gives FNumber
        /// (index name), FName (description), FType (kind code) and FFieldInfo, a column list
        /// placed verbatim inside the index parentheses.
        /// </summary>
        private DataTable IndexTable;

        /// <summary>
        /// Stores the three tables by reference without checking them. Every dialect calls Select
        /// on IndexTable once per head row, so IndexTable must be non-null whenever HeadTable has
        /// rows.
        /// </summary>
        public SQLScriptManage(DataTable HeadTable, DataTable BodyTable, DataTable IndexTable)
        {
            this.HeadTable = HeadTable;
            this.BodyTable = BodyTable;
            this.IndexTable = IndexTable;
        }

        /// <summary>
        /// Returns the complete script as one string for the chosen backend. isRunImmediately only
        /// affects MySQL, where it decides whether DELIMITER lines are written. isViewList only
        /// affects Oracle, where it adds the tablespace prologue and seed banners. The SQL Server
        /// path ignores both flags.
        /// </summary>
        public string GenerateScript(Backend dbType, Boolean isRunImmediately = false, Boolean isViewList = false)
        {
            string outScript = string.Empty;
            // Without head or body rows there is nothing to describe, so an empty string is
            // returned instead of a partial script; callers can test for empty to detect this
            // case.
            if (HeadTable == null || BodyTable == null)
            {
                return outScript;
            }
            switch (dbType)
            {
                // SQL Server output is a sequence of GO-separated batches, one group per table,
                // meant for a client that understands GO.
                case Backend.MsSql:
                    outScript = GenerateMssqlScript();
                    break;
                // Oracle output is one anonymous PL/SQL block, and isViewList controls the extra
                // storage prologue inside it.
                case Backend.Oracle:
                    outScript = GenerateOracleScript(isViewList);
                    break;
                // MySQL is also the fallback: any Backend value other than MsSql and Oracle
                // produces a MySQL script.
                case Backend.MySql:
                default:
                    outScript = GenerateMysqlScript(isRunImmediately);
                    break;
            }
            return outScript;
        }

        /// <summary>
        /// 生成Sql-Server的Script
        /// </summary>
        /// <returns></returns>
        private string GenerateMssqlScript()
        {
            // Each head row adds a self-contained group of batches, appended in HeadTable row
            // order. A table's seed data therefore runs right after that table's own DDL and
            // indexes, before the next table is created.
            StringBuilder strSql = new StringBuilder();
            foreach (DataRow HeadRow in this.HeadTable.Rows)
            {
                // The trimmed FNUMBER is used verbatim as the SQL Server table name in every
                // statement for this table. It also selects seed data in GenerateMssqlInitData
                // through a case-insensitive match.
                string tableName = TypeExtend.ToStringEx(HeadRow["FNUMBER"]).Trim();
                string strINTERID = TypeExtend.ToStringEx(HeadRow["FINTERID"]);

                // DataTable.Select keeps only rows whose FINTERID equals the head row's and sorts
                // them by FENTRYID, so column order in CREATE TABLE follows FENTRYID. A head row
                // with no body rows still produces a table made only of the standard columns.
                DataRow[] BDRows = this.BodyTable.Select("FINTERID='" + strINTERID + "'", "FENTRYID");
                // Index rows are filtered and sorted the same way; an empty result simply produces
                // no index statements.
                DataRow[] BIRows = this.IndexTable.Select("FINTERID='" + strINTERID + "'", "FENTRYID");

                // AppendLine adds a blank line after each table group so the groups stay visually
                // separate in the output.
                strSql.AppendLine(this.GenerateMssqlTable(tableName, HeadRow, BDRows, BIRows));
            }
            return strSql.ToString();
        }

        /// <summary>
        /// Writes the statements for one table: header comments, a commented-out DROP, an IF NOT
        /// EXISTS guard and the opening of CREATE TABLE. It then appends the field text, which
        /// closes that block, followed by index statements and seed rows. The caller supplies the
        /// rows already filtered for this table.
        /// </summary>
        private string GenerateMssqlTable(string tableName, DataRow headRow, DataRow[] fieldRows, DataRow[] indexRows)
        {
            StringBuilder str = new StringBuilder();

            // Header comments record the export time, TORBELORContext.UserName and the table name
            // with its FNAME. They are comments only and have no effect when the script runs.
            str.AppendLine(string.Format("/* 脚本导出时间:{0} */ ", TypeExtend.ToStringEx(DateTime.Now, "YMD HMS")));
            str.AppendLine(string.Format("/* 脚本导出人员:{0} */ ", TORBELORContext.UserName));
            str.AppendLine(string.Format("/* 脚本    说明:{0} {1}*/ ", tableName, TypeExtend.ToStringEx(headRow["FNAME"])));
            // The DROP is written behind --, so running the script never removes an existing
            // table. Deleting the -- would make the guard below always see a missing table and
            // recreate it.
            str.AppendLine(string.Format(" -- DROP TABLE {0}", tableName));
            // The guard checks sys.objects for a user table (type U) with this name. When the
            // table exists, control goes to the ELSE branch that GenerateMssqlField writes, where
            // missing columns are added instead.
            str.AppendLine(string.Format("IF  NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'{0}') AND type in (N'U'))", tableName));
            str.AppendLine("BEGIN");
            // Only the opening of CREATE TABLE is written here. The column list, closing
            // parenthesis, END, ELSE BEGIN, the ALTER fallbacks and the final END and GO all come
            // from GenerateMssqlField, so the two methods must change together.
            str.AppendLine(string.Format("CREATE TABLE {0}(", tableName));
            // FTTYPE is passed as text, and GenerateMssqlField compares it against "1" to "5" to
            // add the key columns for that table type.
            str.AppendLine(this.GenerateMssqlField(tableName, TypeExtend.ToStringEx(headRow["FTTYPE"]), fieldRows));
            // Index statements come after the table batch's GO, so they run whether the table was
            // just created or already existed.
            str.AppendLine(this.GenerateMssqlIndex(tableName, indexRows));
            // Seed data for known system tables follows the indexes. For any other table
            // GenerateMssqlInitData returns an empty string, and only a blank line is added.
            str.AppendLine(this.GenerateMssqlInitData(tableName));
            // A closing GO separates this table's last batch from the next table's header.
            str.AppendLine("GO");
            return str.ToString();
        }

        /// <summary>
        /// Walks the column rows once and fills two buffers. strSql receives column definitions for
        /// the CREATE TABLE branch. strAppend receives one guarded ALTER TABLE ADD per column for
        /// the branch where the table already exists. Both buffers use the same type string, so a
        /// column gets the same definition whether the table is new or patched. The result also
        /// closes the CREATE TABLE parenthesis and the IF/ELSE block opened by GenerateMssqlTable.
        /// </summary>
        private string GenerateMssqlField(string scriptTableName, string tableType, DataRow[] fieldRows)
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strAppend = new StringBuilder();
            foreach (DataRow fieldRow in fieldRows)
            {
                // FNUMBER becomes the column name verbatim in both the CREATE and the ALTER text.
                String MSFNUMBER = TypeExtend.ToStringEx(fieldRow["FNUMBER"]);
                String MSFFIELDTYPE = "";
                // FDEFAULTVALUE is spliced in verbatim after DEFAULT, so a text default must
                // already carry its own SQL quotes. Only an empty value is replaced, with a
                // type-specific default below.
                String defaultStr = TypeExtend.ToStringEx(fieldRow["FDEFAULTVALUE"]);

                // FFIELDTYPE is a one-letter code. Any code not listed, including an empty one,
                // falls into the A branch and becomes VARCHAR.
                switch (TypeExtend.ToStringEx(fieldRow["FFIELDTYPE"]))
                {
                    case "A":
                    default:
                        MSFFIELDTYPE = "VARCHAR";
                        // Length rule for A: -1 gives VARCHAR(max), a positive length is used as
                        // is, and zero or any other negative value falls back to 50. For example,
                        // FLENGTH 100 with no default gives VARCHAR(100) NOT NULL DEFAULT ''.
                        if (TypeExtend.ToInt(fieldRow["FLENGTH"]) == -1)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(max)";
                        }
                        else if (TypeExtend.ToInt(fieldRow["FLENGTH"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + TypeExtend.ToInt(fieldRow["FLENGTH"]).ToString() + ")";
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(50)";
                        }

                        // An empty default becomes two single quotes, an empty string literal.
                        // This lets the column be NOT NULL while rows can still be inserted
                        // without naming it.
                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "''";
                        }
                        MSFFIELDTYPE = MSFFIELDTYPE + " NOT NULL DEFAULT " + defaultStr;
                        break;
                    // B follows the same rules as A but uses NVARCHAR, with a fallback length of
                    // 255 instead of 50.
                    case "B":
                        MSFFIELDTYPE = "NVARCHAR";
                        if (TypeExtend.ToInt(fieldRow["FLENGTH"]) == -1)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(max)";
                        }
                        else if (TypeExtend.ToInt(fieldRow["FLENGTH"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + TypeExtend.ToInt(fieldRow["FLENGTH"]).ToString() + ")";
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(255)";
                        }

                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "''";
                        }
                        MSFFIELDTYPE = MSFFIELDTYPE + " NOT NULL DEFAULT " + defaultStr;
                        break;
                    // C, D and E all map to DECIMAL(precision,scale). A non-positive FLENGTH gives
                    // precision 24 and a non-positive FSCALE gives scale 6. For example, FLENGTH
                    // 18 with FSCALE 0 gives DECIMAL(18,6), and FLENGTH 0 with FSCALE 2 gives
                    // DECIMAL(24,2).
                    case "C":
                    case "D":
                    case "E":
                        MSFFIELDTYPE = "DECIMAL";
                        // The opening parenthesis is written with the precision and closed only in
                        // the scale step, so both if/else pairs must stay in place to produce
                        // balanced text.
                        if (TypeExtend.ToInt(fieldRow["FLENGTH"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + TypeExtend.ToInt(fieldRow["FLENGTH"]).ToString();
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(24";
                        }
                        if (TypeExtend.ToInt(fieldRow["FSCALE"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "," + TypeExtend.ToInt(fieldRow["FSCALE"]).ToString() + ")";
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + ",6)";
                        }

                        // Numeric columns default to 0 when FDEFAULTVALUE is empty and, like the
                        // text types, are NOT NULL.
                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "0";
                        }
                        MSFFIELDTYPE = MSFFIELDTYPE + " NOT NULL DEFAULT " + defaultStr;
                        break;
                    // The date and time codes F, G and H, like L and M below, create nullable
                    // columns without a DEFAULT, so any FDEFAULTVALUE on such a row is ignored.
                    case "F":
                        MSFFIELDTYPE = "DATE";
                        MSFFIELDTYPE += " NULL ";
                        break;
                    case "G":
                        MSFFIELDTYPE = "DATETIME";
                        MSFFIELDTYPE += " NULL ";
                        break;
                    case "H":
                        MSFFIELDTYPE = " TIME ";
                        MSFFIELDTYPE += " NULL ";
                        break;
                    case "I":
                        MSFFIELDTYPE = "BIT";
                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "0";
                        }
                        MSFFIELDTYPE = MSFFIELDTYPE + " NOT NULL DEFAULT  " + defaultStr;
                        break;
                    // J becomes INT NOT NULL, with 0 as the default when none is given.
                    case "J":
                        MSFFIELDTYPE = "INT";
                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "0";
                        }
                        MSFFIELDTYPE = MSFFIELDTYPE + " NOT NULL DEFAULT " + defaultStr;
                        break;
                    // K becomes binary with the same length rule as B: max for -1, the given
                    // length if positive, otherwise 255. Its default is 0 when none is set.
                    case "K":
                        MSFFIELDTYPE = "binary";
                        if (TypeExtend.ToInt(fieldRow["FLENGTH"]) == -1)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(max)";
                        }
                        else if (TypeExtend.ToInt(fieldRow["FLENGTH"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + TypeExtend.ToInt(fieldRow["FLENGTH"]).ToString() + ")";
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(255)";
                        }

                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = " 0 ";
                        }
                        MSFFIELDTYPE = MSFFIELDTYPE + " NOT NULL DEFAULT " + defaultStr;
                        break;
                    // L and M are nullable and take no length. N (TEXT) and P (XML) are NOT NULL
                    // with an empty-string default, and FLENGTH and FDEFAULTVALUE are not read for
                    // them.
                    case "L":
                        MSFFIELDTYPE = "TIMESTAMP";
                        MSFFIELDTYPE += " NULL ";
                        break;
                    case "M":
                        MSFFIELDTYPE = "IMAGE";
                        MSFFIELDTYPE += " NULL ";
                        break;
                    case "N":
                        MSFFIELDTYPE = "TEXT";
                        MSFFIELDTYPE += " NOT NULL DEFAULT '' ";
                        break;
                    case "P":
                        MSFFIELDTYPE = "XML";
                        MSFFIELDTYPE += " NOT NULL DEFAULT '' ";
                        break;
                }

                // Every generated column line ends with a comma, because standard columns always
                // follow and the last of them, UID, is written without one. FNAME is appended as a
                // -- comment for readers of the script.
                strSql.AppendLine(string.Format("   {0}     {1} ,    -- {2}", MSFNUMBER, MSFFIELDTYPE, TypeExtend.ToStringEx(fieldRow["FNAME"])));

                // The ALTER fallback looks in SysColumns for a column of this name on this table's
                // OBJECT_ID and adds it only when it is missing. Rerunning the script against an
                // existing table therefore adds new columns without altering columns already
                // present.
                strAppend.AppendLine(string.Format("if(not exists(select name from SysColumns where name ='{0}' and id= OBJECT_ID('{1}'))) ", MSFNUMBER, scriptTableName));
                // The ALTER reuses the exact type string built for CREATE TABLE, so a NOT NULL
                // column added to a table with rows relies on its DEFAULT to fill existing rows.
                strAppend.AppendLine(string.Format("     Alter Table {0} add ", scriptTableName) + string.Format("   {0}     {1}     -- {2}", MSFNUMBER, MSFFIELDTYPE, TypeExtend.ToStringEx(fieldRow["FNAME"])));
            }

            // FTTYPE adds key columns before the standard ones. Types 1 and 5 add FINTERID and
            // FGROUPID; type 2 adds FINTERID, FBILLNO and FGROUPID; type 3 adds FINTERID, FENTRYID
            // and FDETAILID; type 4 adds those three plus FBODYID. Any other value adds no key
            // columns.
            switch (tableType)
            {
                case "1":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 表内码 ");
                    strSql.AppendLine("   FGROUPID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 分组内码 ");
                    break;
                case "2":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 表内码 ");
                    strSql.AppendLine("   FBILLNO\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 单据编号 ");
                    strSql.AppendLine("   FGROUPID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 分组内码 ");
                    break;
                case "3":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 表内码 ");
                    strSql.AppendLine("   FENTRYID\t\tINT             NOT NULL DEFAULT 0 ,\t-- 行号 ");
                    strSql.AppendLine("   FDETAILID     VARCHAR(50)     NOT NULL DEFAULT '' ,   --表体内码 ");
                    break;
                case "4":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 表内码 ");
                    strSql.AppendLine("   FENTRYID\t\tINT             NOT NULL DEFAULT 0 ,\t-- 行号 ");
                    strSql.AppendLine("   FBODYID       VARCHAR(50)     NOT NULL DEFAULT '' ,   --父阶表体内码 ");
                    strSql.AppendLine("   FDETAILID     VARCHAR(50)     NOT NULL DEFAULT '' ,   --表体内码 ");
                    break;
                case "5":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 表内码 ");
                    strSql.AppendLine("   FGROUPID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 分组内码 ");
                    break;
            }

            // These standard columns are written for every table whatever its type: a status code,
            // a disabled flag, a company code, and creation and last-change stamps with user
            // names.
            strSql.AppendLine("   FSTATUS\t\t    INT NOT NULL DEFAULT 0 ,\t -- 状态 ");
            strSql.AppendLine("   FDELETED          BIT NOT NULL DEFAULT  0 ,    --禁用状态 0 = 正常 1 = 禁用 ");
            strSql.AppendLine("   FCOMPANYID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 组织代码 ");
            strSql.AppendLine("   C_YMD\t\t\t\tDATETIME\t\tNULL,\t\t            -- 资料创建日期");
            strSql.AppendLine("   C_USER\t\t\t\tVARCHAR(20)\t\tNOT NULL DEFAULT '',\t-- 资料创建帐号");
            strSql.AppendLine("   M_YMD\t\t\t\tDATETIME\t\tNULL,\t\t            -- 最后异动日期");
            strSql.AppendLine("   M_USER\t\t\t\tVARCHAR(20)\t\tNOT NULL DEFAULT '',\t-- 最后异动帐号");
            // UID ends the column list without a comma and is the primary key, named PK_ plus the
            // table name. It is NONCLUSTERED, so an index row with FType 1 or 4 can still make the
            // table's one clustered index, since SQL Server allows only one per table.
            strSql.AppendLine(string.Format("   UID VARCHAR(50) NOT NULL CONSTRAINT [PK_{0}] PRIMARY KEY NONCLUSTERED", scriptTableName));
            // The closing parenthesis ends CREATE TABLE. END closes the IF NOT EXISTS branch, and
            // ELSE BEGIN opens the branch that runs when the table already exists.
            strSql.AppendLine(string.Format(" ) "));
            strSql.AppendLine(string.Format("END"));
            strSql.AppendLine(string.Format("ELSE"));
            strSql.AppendLine(string.Format("BEGIN"));


            // In the existing-table branch, FCOMPANYID and FINTERID are checked for every table
            // type, in addition to the per-column checks already collected from the body rows.
            strAppend.AppendLine(string.Format("if(not exists(select name from SysColumns where name ='{0}' and id= OBJECT_ID('{1}'))) ", "FCOMPANYID", scriptTableName));
            strAppend.AppendLine(string.Format("     Alter Table {0} add ", scriptTableName) + string.Format("   {0}     {1}     -- {2}", "FCOMPANYID", "VARCHAR(50) NOT NULL DEFAULT '' ", "组织代码"));

            strAppend.AppendLine(string.Format("if(not exists(select name from SysColumns where name ='{0}' and id= OBJECT_ID('{1}'))) ", "FINTERID", scriptTableName));
            strAppend.AppendLine(string.Format("     Alter Table {0} add ", scriptTableName) + string.Format("   {0}     {1}     -- {2}", "FINTERID", "VARCHAR(50) NOT NULL DEFAULT '' ", "表内码"));

            // Key columns for the table type are also added when missing. FINTERID is covered
            // above for all types, so only FGROUPID, FBILLNO, FDETAILID, FENTRYID and FBODYID are
            // checked here, each for the types that define it.
            switch (tableType)
            {
                case "1":
                    strAppend.AppendLine(string.Format("if(not exists(select name from SysColumns where name ='{0}' and id= OBJECT_ID('{1}'))) ", "FGROUPID", scriptTableName));
                    strAppend.AppendLine(string.Format("     Alter Table {0} add ", scriptTableName) + string.Format("   {0}     {1}     -- {2}", "FGROUPID", "VARCHAR(50) NOT NULL DEFAULT '' ", "分组内码"));
                    break;
                case "2":
                    strAppend.AppendLine(string.Format("if(not exists(select name from SysColumns where name ='{0}' and id= OBJECT_ID('{1}'))) ", "FBILLNO", scriptTableName));
                    strAppend.AppendLine(string.Format("     Alter Table {0} add ", scriptTableName) + string.Format("   {0}     {1}     -- {2}", "FBILLNO", "VARCHAR(50) NOT NULL DEFAULT '' ", "单据编号"));
                    strAppend.AppendLine(string.Format("if(not exists(select name from SysColumns where name ='{0}' and id= OBJECT_ID('{1}'))) ", "FGROUPID", scriptTableName));
                    strAppend.AppendLine(string.Format("     Alter Table {0} add ", scriptTableName) + string.Format("   {0}     {1}     -- {2}", "FGROUPID", "VARCHAR(50) NOT NULL DEFAULT '' ", "分组内码"));
                    break;
                case "3":
                    strAppend.AppendLine(string.Format("if(not exists(select name from SysColumns where name ='{0}' and id= OBJECT_ID('{1}'))) ", "FDETAILID", scriptTableName));
                    strAppend.AppendLine(string.Format("     Alter Table {0} add ", scriptTableName) + string.Format("   {0}     {1}     -- {2}", "FDETAILID", "VARCHAR(50) NOT NULL DEFAULT '' ", "表体内码"));
                    strAppend.AppendLine(string.Format("if(not exists(select name from SysColumns where name ='{0}' and id= OBJECT_ID('{1}'))) ", "FENTRYID", scriptTableName));
                    strAppend.AppendLine(string.Format("     Alter Table {0} add ", scriptTableName) + string.Format("   {0}     {1}     -- {2}", "FENTRYID", "INT             NOT NULL DEFAULT 0 ", "行号"));
                    break;
                case "4":
                    strAppend.AppendLine(string.Format("if(not exists(select name from SysColumns where name ='{0}' and id= OBJECT_ID('{1}'))) ", "FDETAILID", scriptTableName));
                    strAppend.AppendLine(string.Format("     Alter Table {0} add ", scriptTableName) + string.Format("   {0}     {1}     -- {2}", "FDETAILID", "VARCHAR(50) NOT NULL DEFAULT '' ", "表体内码"));
                    strAppend.AppendLine(string.Format("if(not exists(select name from SysColumns where name ='{0}' and id= OBJECT_ID('{1}'))) ", "FENTRYID", scriptTableName));
                    strAppend.AppendLine(string.Format("     Alter Table {0} add ", scriptTableName) + string.Format("   {0}     {1}     -- {2}", "FENTRYID", "INT             NOT NULL DEFAULT 0 ", "行号"));
                    strAppend.AppendLine(string.Format("if(not exists(select name from SysColumns where name ='{0}' and id= OBJECT_ID('{1}'))) ", "FBODYID", scriptTableName));
                    strAppend.AppendLine(string.Format("     Alter Table {0} add ", scriptTableName) + string.Format("   {0}     {1}     -- {2}", "FBODYID", "VARCHAR(50) NOT NULL DEFAULT '' ", "父阶表体内码"));
                    break;
                case "5":
                    strAppend.AppendLine(string.Format("if(not exists(select name from SysColumns where name ='{0}' and id= OBJECT_ID('{1}'))) ", "FGROUPID", scriptTableName));
                    strAppend.AppendLine(string.Format("     Alter Table {0} add ", scriptTableName) + string.Format("   {0}     {1}     -- {2}", "FGROUPID", "VARCHAR(50) NOT NULL DEFAULT '' ", "分组内码"));
                    break;
            }

            // The collected ALTER statements fill the ELSE block. END and GO then close the whole
            // IF/ELSE batch, which GenerateMssqlTable relies on before it writes the index
            // statements.
            strSql.AppendLine(strAppend.ToString());
            strSql.AppendLine(string.Format("END"));
            strSql.AppendLine(string.Format("GO"));

            return strSql.ToString();
        }

        /// <summary>
        /// 生成Index
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="indexRows"></param>
        /// <returns></returns>
        private string GenerateMssqlIndex(string tableName, DataRow[] indexRows)
        {
            // For each index row, any index with the same name on this table is first dropped,
            // using sysindexes to find it, so a rerun replaces a changed definition. Each drop and
            // each create runs as its own batch. FType 1 gives a unique clustered index, 2 a
            // unique index, 4 a clustered index, and anything else a plain index.
            StringBuilder strSql = new StringBuilder();
            foreach (DataRow BIRow in indexRows)
            {
                // FName is written as a -- comment above the index so the script shows what each
                // index is for.
                strSql.AppendLine(string.Format("-- {0}", TypeExtend.ToStringEx(BIRow["FName"])));
                strSql.AppendLine(string.Format("IF EXISTS (SELECT * FROM sysindexes WHERE id = OBJECT_ID(N'{0}') AND name = N'{1}' ) ", tableName, TypeExtend.ToStringEx(BIRow["FNumber"])));
                // SQL Server's legacy DROP INDEX syntax names the index as table.index, which is
                // why the table name is placed in front.
                strSql.AppendLine(string.Format("   Drop Index {0}.{1}", tableName, TypeExtend.ToStringEx(BIRow["FNumber"])));
                strSql.AppendLine(string.Format("GO"));

                string strIndex = "Create ";
                switch (TypeExtend.ToStringEx(BIRow["FType"]))
                {
                    case "1":
                        strIndex += " unique Clustered index ";
                        break;
                    case "2":
                        strIndex += " unique index ";
                        break;
                    case "4":
                        strIndex += " Clustered index ";
                        break;
                    default:
                        strIndex += " index ";
                        break;
                }

                // FFieldInfo is placed between the parentheses unchanged, so it must be a column
                // list that SQL Server accepts for this table. For example, FNumber IX_A, FType 2
                // and FFieldInfo FINTERID,FENTRYID on table T give: Create unique index IX_A on
                // T(FINTERID,FENTRYID).
                strIndex += string.Format("{0} on {1}({2})", TypeExtend.ToStringEx(BIRow["FNumber"]), tableName, TypeExtend.ToStringEx(BIRow["FFieldInfo"]));
                strSql.AppendLine(strIndex);
                strSql.AppendLine("GO");
            }
            return strSql.ToString();
        }

        /// <summary>
        /// 生成初始数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private string GenerateMssqlInitData(string tableName)
        {
            // Returns seed statements for a fixed set of system tables, matched by trimmed,
            // upper-cased name, and an empty string for any other table. The SQL Server inserts
            // supply UID explicitly because the UID column created above has no default value.
            StringBuilder strSql = new StringBuilder();
            switch (tableName.Trim().ToUpper())
            {
                // SYS_BASEFUNCTION, SYS_TRANTYPE and SYS_STATUS are reset: all rows are deleted
                // and the fixed list is inserted again, so edits to these tables are lost on every
                // rerun. The leading GO starts a fresh batch after the last index statement.
                case "SYS_BASEFUNCTION":
                    strSql.AppendLine(string.Format("GO"));
                    strSql.AppendLine(string.Format("DELETE FROM SYS_BASEFUNCTION "));
                    // Each row fixes PB_FUNC, a display name, PB_SEQ, PB_BITMAP and a two-digit
                    // UID. The MySQL and Oracle seeds carry the same functions with the same
                    // PB_SEQ and PB_BITMAP values, so any change must be made in all three lists.
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('HeadAdd','新增','001',1,'01');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('HeadUpdate','修改','002',2,'02');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('HeadDelete','删除','003',3,'03');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('BodyAdd','行新增','004',4,'04');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('BodyUpdate','行修改','005',5,'05');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('BodyDelete','行删除','006',6,'06');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Close','关闭','007',12,'07');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('ReClose','反关闭','008',13,'08');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Final','结案','009',14,'09');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('ReFinal','反结案','010',15,'10');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Submit','提交','011',36,'11');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('ReSubmit','反提交','012',37,'12');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Sure','确认','011',16,'13');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('ReSure','反确认','012',17,'14');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Verify','审核','013',18,'15');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('ReVerify','反审核','014',19,'16');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Failed','作废','015',20,'17');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('ReFailed','反作废','016',21,'18');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Review','复核','017',34,'19');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('ReReview','反复核','018',35,'20');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Disable','禁用','019',25,'21');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('ReDisable','反禁用','020',26,'22');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Enabled','启用','021',27,'23');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('ReEnabled','反启用','022',28,'24');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Query','查询','023',8,'25');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Filter','过滤','024',9,'26');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('CopyData','复制','025',10,'27');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Paste','粘贴','026',11,'28');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Print','打印','027',22,'29');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Save','保存','028',23,'30');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Cancel','取消','029',24,'31');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Export','导出','030',29,'32');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Import','导入','031',30,'33');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('CopyBody','行复制','032',31,'34');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('BodyInsert','行插入','033',32,'35');"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP,UID) values('Return','返回','034',33,'36');"));
                    break;
                // SYS_LOGINUSER, SYS_ROLETYPE, SYS_USERROLE and SYS_USERROLERELATION are only
                // topped up. Each row is inserted when a lookup on its key finds nothing, so
                // existing users, roles and links survive a rerun. The embedded \r\n only moves
                // each INSERT onto its own line under its IF.
                case "SYS_LOGINUSER":
                    strSql.AppendLine(string.Format("GO"));
                    // The Admin row has ISDEFAULT 1 and the TEST row 0. Both are checked by
                    // USER_ID only, so an existing Admin with other attributes is left as it is.
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_LOGINUSER where USER_ID='Admin')) \r\n   insert into SYS_LOGINUSER(USER_ID,USER_NAME,ISDEFAULT,UID) values('Admin','系统管理员',1,'01') "));
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_LOGINUSER where USER_ID='TEST')) \r\n   insert into SYS_LOGINUSER(USER_ID,USER_NAME,ISDEFAULT,UID) values('TEST','测试用户',0,'02') "));
                    strSql.AppendLine(string.Format("GO"));
                    break;
                // Transaction types carry fixed FINTERID values, numeric FNUMBER codes and an
                // FIOTYPE of 1, -1 or 0. The same values appear in the MySQL and Oracle seeds, so
                // they must be kept identical across the three methods.
                case "SYS_TRANTYPE":
                    strSql.AppendLine(string.Format("GO"));
                    // The DELETE empties the table before the fixed rows are inserted, so the UID
                    // values 01 to 30 never collide with earlier rows on a rerun.
                    strSql.AppendLine(string.Format("delete from  SYS_TRANTYPE "));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('631A7155-5A76-4105-8EBD-482C04CEBABD','0','无源单','1','01')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('EBF05ACA-5739-40B1-B7F5-5043F1F2A181','1','外购入库','1','02')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('CA8F1008-C11C-47C6-AABA-A8BA8FA181C3','2','生产入库','1','03')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('EDE1DB3A-2FD5-4099-A3D7-4A8A1783A0AD','5','委外入库','1','04')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('72EC709F-A390-4C19-B699-27A90E975247','10','其他入库','1','05')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('6C491CF7-85BC-49FC-8434-FEBDD273C526','12','销售退货','1','06')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('F5627C26-13A7-4D72-8560-8CAADCBC16BA','21','销售出库','-1','07')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('1983BC2A-53A3-4893-874E-DBA2167B23E5','24','生产领料','-1','08')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('44404A5C-BA81-46E1-9CEF-7964CE527244','28','委外领料','-1','09')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('F86CCC8B-B65B-47DD-90BA-704AC9347565','29','其他出库','-1','10')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('05F5AFD4-F472-48D1-A3D7-785C4E6C10E0','40','盘盈','1','11')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('59426095-1A8D-4E1B-AA4D-F23E266C40F6','41','调拨','0','12')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('2F6F72D0-3490-41DE-8FBB-399D33B5FF11','43','盘亏','-1','13')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('7A605E1B-F0DA-4E4A-B80D-6B22304517CC','44','生产退库','-1','14')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('B042A948-BDCC-48A0-9AE6-5E5F4592F054','45','外购退料','-1','15')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('2FFEA753-1915-469A-9BE9-0886118C2BB3','46','委外退货','-1','16')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('B49FE410-BC24-4409-AEE3-2F8D25B30187','47','委外退料','1','17')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('8D361FCB-395D-4779-975C-5C1475DE99B7','48','生产退料','1','18')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('FB6E7262-960A-4BD6-90E1-1A5A07121E32','71','采购订单','1','19')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('243CE4BE-B78D-4C6F-A0F0-6FD0822B9A7B','72','收料通知请检单','1','20')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('73A9411B-9DC5-4CB2-A054-3084F0DD6373','73','退料通知单','1','21')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('15798A03-290D-4E69-A4C3-B0A17B391065','81','销售订单','1','22')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('FD36F12E-FED0-4015-91AF-247BB3242D6C','82','退货通知(销售)','1','23')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('E43E1F6E-9C1B-4E11-A3D6-461F246D4A51','83','发货通知(销售)','1','24')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('F0945E46-6A16-44AD-9213-0F4358AD84F3','85','生产任务单','1','25')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('282026F9-83BC-4F5F-B680-CF9DE10B4EFD','88','生产投料单','-1','26')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('DF348A28-591A-4561-9247-3F4AA1DB188A','551','任务单汇报/请检单','1','27')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('3A72C41C-8611-4D0A-BF5F-EFCC7B8FB19D','704','退货检验申请单','1','28')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('18177F6B-350D-4CB2-B116-AFA7EF158EB5','705','发货检验申请单','1','29')"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE,UID) values('E7447285-6966-4664-B655-6D510ECA9D33','1007105','委外订单','1','30')"));
                    break;
                // SYS_STATUS keeps FINTERID (text) and FITEMID (number) equal, in steps of ten
                // from 10 to 80, and every row has ISDEFAULT 1.
                case "SYS_STATUS":
                    strSql.AppendLine(string.Format("GO"));
                    strSql.AppendLine(string.Format("delete from  SYS_STATUS "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT,UID) values('10',10,'暂存',1,'01') "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT,UID) values('20',20,'提交',1,'02') "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT,UID) values('30',30,'确认',1,'03') "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT,UID) values('40',40,'审核',1,'04') "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT,UID) values('50',50,'复核',1,'05') "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT,UID) values('60',60,'结案',1,'06') "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT,UID) values('70',70,'关闭',1,'07') "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT,UID) values('80',80,'作废',1,'08') "));
                    break;
                // Role types 0, 1 and 2 are each checked by FROLETYPE before insert.
                case "SYS_ROLETYPE":
                    strSql.AppendLine(string.Format("GO"));
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_ROLETYPE where FROLETYPE=0)) \r\n   insert into SYS_ROLETYPE(FROLETYPE,FROLENAME,UID) values(0,'系统管理员','01')"));
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_ROLETYPE where FROLETYPE=1)) \r\n   insert into SYS_ROLETYPE(FROLETYPE,FROLENAME,UID) values(1,'普通角色','02')"));
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_ROLETYPE where FROLETYPE=2)) \r\n   insert into SYS_ROLETYPE(FROLETYPE,FROLENAME,UID) values(2,'开发角色','03')"));
                    break;
                // The two default roles, SYS001 and SYS002, use role types 0 and 1 from
                // SYS_ROLETYPE. SYS_USERROLERELATION below links them to the Admin and TEST users
                // seeded into SYS_LOGINUSER, so these seeds belong together.
                case "SYS_USERROLE":
                    strSql.AppendLine(string.Format("GO"));
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_USERROLE where FROLENUMBER='SYS001')) \r\n   insert into SYS_USERROLE(FINTERID,FROLENUMBER,FROLENAME,FROLETYPE,ISDEFAULT,UID) values('1','SYS001','Administrators',0,1,'01')"));
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_USERROLE where FROLENUMBER='SYS002')) \r\n   insert into SYS_USERROLE(FINTERID,FROLENUMBER,FROLENAME,FROLETYPE,ISDEFAULT,UID) values('2','SYS002','普通角色',1,1,'02')"));
                    break;
                case "SYS_USERROLERELATION":
                    strSql.AppendLine(string.Format("GO"));
                    // A relation is inserted only when no row links that exact role and user pair,
                    // so other relations added later are never affected.
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_USERROLERELATION where FROLEID='SYS001' and USER_ID ='Admin'))\r\n   insert into SYS_USERROLERELATION(FROLEID,USER_ID,UID) values('SYS001','Admin','01')"));
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_USERROLERELATION where FROLEID='SYS002' and USER_ID='TEST')) \r\n   insert into SYS_USERROLERELATION(FROLEID,USER_ID,UID) values('SYS002','TEST','02')"));
                    break;
            }
            return strSql.ToString();
        }


        /// <summary>
        /// 生成Mysql的Script
        /// </summary>
        /// <returns></returns>
        private string GenerateMysqlScript(Boolean isRunImmediately)
        {
            // maxLength replaces FLENGTH -1 for varchar, nvarchar and binary columns, because
            // MySQL has no max length keyword.
            string maxLength = "255";
            StringBuilder strSql = new StringBuilder();
            // All MySQL statements are placed in a stored procedure because IF ... THEN blocks can
            // run only inside stored programs. The procedure is dropped if present, recreated with
            // the whole body, and called once at the end.
            strSql.AppendLine("DROP PROCEDURE IF EXISTS SP_RUN_WEV70_SQLSCRIPT;");
            // DELIMITER is a command of the mysql client, not the server. It is written only for
            // script output, so the semicolons inside the body do not end CREATE PROCEDURE early.
            // With isRunImmediately true the text is sent as one batch and the delimiter lines are
            // left out.
            if (!isRunImmediately)
            {
                strSql.AppendLine("DELIMITER //");
            }
            strSql.AppendLine("CREATE PROCEDURE SP_RUN_WEV70_SQLSCRIPT() BEGIN ");
            // CurrentDatabase holds DATABASE(), so every information_schema check below looks only
            // at the schema the procedure runs in, even if tables with the same name exist in
            // other schemas.
            strSql.AppendLine("DECLARE  CurrentDatabase VARCHAR(100); ");
            strSql.AppendLine("SELECT DATABASE() INTO CurrentDatabase; ");

            // Unlike the SQL Server path, every table goes into one procedure body. For each head
            // row, the header comments, the guarded CREATE, the index statements and the seed data
            // are appended in that order.
            foreach (DataRow HeadRow in this.HeadTable.Rows)
            {
                string tableName = TypeExtend.ToStringEx(HeadRow["FNUMBER"]).Trim();

                strSql.AppendLine(string.Format("/* 脚本导出时间:{0} */ ", TypeExtend.ToStringEx(DateTime.Now, "YMD HMS")));
                strSql.AppendLine(string.Format("/* 脚本导出人员:{0} */ ", TORBELORContext.UserName));
                // The same header comments as in the SQL Server script are written, but here they
                // sit inside the procedure body and are stored with its definition.
                strSql.AppendLine(string.Format("/* 脚本    说明:{0} {1}*/ ", TypeExtend.ToStringEx(HeadRow["FNUMBER"]).Trim(), TypeExtend.ToStringEx(HeadRow["FNAME"])));
                strSql.AppendLine(string.Format(" -- DROP TABLE {0}", tableName));

                // Opens the IF whose THEN branch holds CREATE TABLE. GenerateMysqlField writes the
                // closing );, then ELSE, the ALTER fallbacks and END IF, so the two methods must
                // stay in step.
                strSql.AppendLine(string.Format("IF NOT EXISTS (SELECT 1 FROM information_schema.TABLES WHERE table_schema=CurrentDatabase AND table_name = '{0}' ) THEN ", tableName));
                strSql.AppendLine(string.Format("CREATE TABLE {0}(", tableName));

                // Column rows for this table, filtered by FINTERID and sorted by FENTRYID, so
                // columns are created in FENTRYID order.
                DataRow[] fieldRows = this.BodyTable.Select("FINTERID='" + TypeExtend.ToStringEx(HeadRow["FINTERID"]) + "'", "FENTRYID");
                strSql.AppendLine(this.GenerateMysqlField(tableName, TypeExtend.ToStringEx(HeadRow["FTTYPE"]), maxLength, fieldRows));

                DataRow[] indexRows = this.IndexTable.Select("FINTERID='" + TypeExtend.ToStringEx(HeadRow["FINTERID"]) + "'", "FENTRYID");
                // Index statements follow the table's END IF, so they apply to new and existing
                // tables alike.
                strSql.AppendLine(this.GenerateMysqlIndex(tableName, indexRows));

                // Seed rows follow right after this table's indexes and before the next table is
                // created.
                strSql.AppendLine(this.GenerateMysqlInitData(tableName));
            }

            // The closing END must match the delimiter chosen above: END // followed by DELIMITER
            // ; for a client, or a plain END; when the text is sent directly.
            if (!isRunImmediately)
            {
                strSql.AppendLine(" END //");
                strSql.AppendLine("DELIMITER ;");
            }
            else
            {
                strSql.AppendLine(" END; ");
            }
            // The CALL runs the whole procedure once, so nothing in the database changes until
            // this statement executes. The procedure remains defined afterwards, and its first
            // line drops and recreates it on the next run.
            strSql.AppendLine("CALL SP_RUN_WEV70_SQLSCRIPT(); ");
            return strSql.ToString();
        }

        private string GenerateMysqlField(string tableName, string tableType, string maxLength, DataRow[] fieldRows)
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strAppend = new StringBuilder();

            foreach (DataRow fieldRow in fieldRows)
            {
                String MSFNUMBER = TypeExtend.ToStringEx(fieldRow["FNUMBER"]);
                String MSFFIELDTYPE = "";
                String defaultStr = TypeExtend.ToStringEx(fieldRow["FDEFAULTVALUE"]);

                switch (TypeExtend.ToStringEx(fieldRow["FFIELDTYPE"]))
                {
                    case "A":
                    default:
                        MSFFIELDTYPE = "varchar";
                        // For A, -1 becomes varchar with the passed maxLength, a positive length
                        // is used as is, and anything else becomes 50. For example, FLENGTH -1
                        // with maxLength 255 and no default gives varchar(255) NOT NULL DEFAULT
                        // ''.
                        if (TypeExtend.ToInt(fieldRow["FLENGTH"]) == -1)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + maxLength + ")";
                        }
                        else if (TypeExtend.ToInt(fieldRow["FLENGTH"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + TypeExtend.ToInt(fieldRow["FLENGTH"]).ToString() + ")";
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(50)";
                        }

                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "''";
                        }
                        MSFFIELDTYPE = MSFFIELDTYPE + " NOT NULL DEFAULT " + defaultStr;
                        break;
                    // B becomes nvarchar with the same length rule and a fallback of 255. The
                    // default rule is the same as for A.
                    case "B":
                        MSFFIELDTYPE = "nvarchar";
                        if (TypeExtend.ToInt(fieldRow["FLENGTH"]) == -1)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + maxLength + ")";
                        }
                        else if (TypeExtend.ToInt(fieldRow["FLENGTH"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + TypeExtend.ToInt(fieldRow["FLENGTH"]).ToString() + ")";
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(255)";
                        }

                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "''";
                        }
                        MSFFIELDTYPE = MSFFIELDTYPE + " NOT NULL DEFAULT " + defaultStr;

                        break;
                    // Precision and scale use the same fallbacks as in SQL Server, 24 and 6, so
                    // FLENGTH 0 with FSCALE 0 gives Decimal(24,6) NOT NULL DEFAULT 0.
                    case "C":
                    case "D":
                    case "E":
                        MSFFIELDTYPE = "Decimal";
                        if (TypeExtend.ToInt(fieldRow["FLENGTH"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + TypeExtend.ToInt(fieldRow["FLENGTH"]).ToString();
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(24";
                        }
                        if (TypeExtend.ToInt(fieldRow["FSCALE"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "," + TypeExtend.ToInt(fieldRow["FSCALE"]).ToString() + ")";
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + ",6)";
                        }

                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "0";
                        }
                        MSFFIELDTYPE = MSFFIELDTYPE + " NOT NULL DEFAULT " + defaultStr;
                        break;
                    // F, G and H become nullable DATE, DATETIME and TIME columns without a
                    // default, matching the SQL Server mapping.
                    case "F":
                        MSFFIELDTYPE = "DATE";
                        MSFFIELDTYPE += " NULL ";
                        break;
                    case "G":
                        MSFFIELDTYPE = "DATETIME";
                        MSFFIELDTYPE += " NULL ";

                        break;
                    case "H":
                        MSFFIELDTYPE = " TIME ";
                        MSFFIELDTYPE += " NULL ";

                        break;
                    case "I":
                        MSFFIELDTYPE = " TINYINT(1) ";
                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "0";
                        }
                        MSFFIELDTYPE = MSFFIELDTYPE + " NOT NULL DEFAULT  " + defaultStr;
                        break;
                    case "J":
                        MSFFIELDTYPE = "INT";
                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "0";
                        }
                        MSFFIELDTYPE = MSFFIELDTYPE + " NOT NULL DEFAULT " + defaultStr;
                        break;
                    // K is binary and falls back to binary(128) when FLENGTH is neither -1 nor
                    // positive, unlike the 255 used in the SQL Server and Oracle scripts.
                    case "K":
                        MSFFIELDTYPE = "binary";
                        if (TypeExtend.ToInt(fieldRow["FLENGTH"]) == -1)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + maxLength + ")";
                        }
                        else if (TypeExtend.ToInt(fieldRow["FLENGTH"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + TypeExtend.ToInt(fieldRow["FLENGTH"]).ToString() + ")";
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(128)";
                        }

                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = " 0 ";
                        }
                        MSFFIELDTYPE = MSFFIELDTYPE + " NOT NULL DEFAULT " + defaultStr;
                        break;
                    // L is a timestamp that MySQL sets on insert and refreshes on every update
                    // through CURRENT_TIMESTAMP. M, N and P become nullable LongBlob, Text and
                    // LongText columns without defaults.
                    case "L":
                        MSFFIELDTYPE = "timestamp";
                        MSFFIELDTYPE += " DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP ";
                        break;
                    case "M":
                        MSFFIELDTYPE = "LongBlob";
                        MSFFIELDTYPE += " NULL ";
                        break;
                    case "N":
                        MSFFIELDTYPE = "Text";
                        MSFFIELDTYPE += " NULL  ";
                        break;
                    case "P":
                        MSFFIELDTYPE = "LongText";
                        MSFFIELDTYPE += " NULL ";
                        break;
                }

                // MySQL stores FNAME as the column's COMMENT attribute. Single and double quotes
                // are removed from it so it cannot end the '...' literal early.
                strSql.AppendLine(string.Format("   {0}     {1} COMMENT '{2}', ", MSFNUMBER, MSFFIELDTYPE, TypeExtend.ToStringEx(fieldRow["FNAME"]).Replace("'", "").Replace("\"", "")));
                // The information_schema.COLUMNS lookup is limited to CurrentDatabase and this
                // table, so when the table exists only the missing columns are added.
                strAppend.AppendLine(string.Format("if( not exists( SELECT * FROM information_schema.COLUMNS WHERE table_schema=CurrentDatabase AND table_name = '{1}' AND column_name = '{0}' )) then  ", MSFNUMBER, tableName));
                strAppend.AppendLine(string.Format("     Alter Table {0} add ", tableName) + string.Format("   {0}     {1} COMMENT '{2}' ; ", MSFNUMBER, MSFFIELDTYPE, TypeExtend.ToStringEx(fieldRow["FNAME"]).Replace("'", "").Replace("\"", "")));
                strAppend.AppendLine(string.Format("  end if; "));
            }

            // The key columns per FTTYPE match the SQL Server script. Their descriptions are
            // written as -- comments after the comma instead of COMMENT attributes.
            switch (tableType)
            {
                case "1":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 表内码 ");
                    strSql.AppendLine("   FGROUPID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 分组内码 ");
                    break;
                case "2":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 表内码 ");
                    strSql.AppendLine("   FBILLNO\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 单据编号 ");
                    strSql.AppendLine("   FGROUPID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 分组内码 ");
                    break;
                case "3":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 表内码 ");
                    strSql.AppendLine("   FENTRYID\t\tINT             NOT NULL DEFAULT 0 ,\t-- 行号 ");
                    strSql.AppendLine("   FDETAILID     VARCHAR(50)     NOT NULL DEFAULT '' ,   -- 表体内码 ");
                    break;
                case "4":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 表内码 ");
                    strSql.AppendLine("   FENTRYID\t\tINT             NOT NULL DEFAULT 0 ,\t-- 行号 ");
                    strSql.AppendLine("   FBODYID       VARCHAR(50)     NOT NULL DEFAULT '' ,   -- 父阶表体内码 ");
                    strSql.AppendLine("   FDETAILID     VARCHAR(50)     NOT NULL DEFAULT '' ,   -- 表体内码 ");
                    break;
                case "5":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 表内码 ");
                    strSql.AppendLine("   FGROUPID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 分组内码 ");
                    break;
            }

            strSql.AppendLine("   FSTATUS\t\t    INT NOT NULL DEFAULT 0 ,\t -- 状态 ");
            strSql.AppendLine("   FDELETED BIT NOT NULL DEFAULT  0 ,    -- 禁用状态 0 = 正常 1 = 禁用 ");
            strSql.AppendLine("   FCOMPANYID\t    VARCHAR(50)\t\tNOT NULL DEFAULT '',\t-- 组织代码 ");
            strSql.AppendLine("   C_YMD\t\t\t\tDATETIME\t\tNULL COMMENT '资料创建日期' , ");
            strSql.AppendLine("   C_USER\t\t\tVARCHAR(20)\t\tNOT NULL DEFAULT '' COMMENT '资料创建帐号',\t");
            strSql.AppendLine("   M_YMD\t\t\t\tDATETIME\t\tNULL COMMENT '最后异动日期' ,");
            strSql.AppendLine("   M_USER\t\t\tVARCHAR(20)\t\tNOT NULL DEFAULT '' COMMENT '最后异动帐号' , ");
            // UID defaults to UUID(), which is why the MySQL seed inserts can leave UID out.
            strSql.AppendLine(string.Format("   UID VARCHAR(50) NOT NULL DEFAULT (UUID()) PRIMARY KEY "));
            // ); ends CREATE TABLE, and ELSE starts the branch that runs when information_schema
            // already lists the table.
            strSql.AppendLine(string.Format(" ); "));
            strSql.AppendLine(string.Format("ELSE"));
            // In the existing-table branch, only FCOMPANYID is checked in addition to the body
            // columns. Key columns and the other standard columns are not added to an existing
            // table here.
            strAppend.AppendLine(string.Format("if( not exists( SELECT * FROM information_schema.COLUMNS WHERE table_schema=CurrentDatabase AND table_name = '{1}' AND column_name = '{0}' )) then  ", "FCOMPANYID", tableName));
            // The description here is passed with a leading --, so it ends up inside the COMMENT
            // literal as written.
            strAppend.AppendLine(string.Format("     Alter Table {0} add ", tableName) + string.Format("   {0}     {1} COMMENT '{2}' ; ", "FCOMPANYID", "VARCHAR(50) NOT NULL DEFAULT '' ", "-- 组织代码"));
            strAppend.AppendLine(string.Format("  end if; "));
            // The collected ALTER blocks fill the ELSE branch, and END IF; closes the IF opened in
            // GenerateMysqlScript.
            strSql.AppendLine(strAppend.ToString());
            strSql.AppendLine(string.Format("END IF; "));

            return strSql.ToString();
        }

        /// <summary>
        /// Inside the procedure, each index is dropped if information_schema.STATISTICS lists it
        /// for this schema and table, then created again from FFieldInfo. FType 1 and 2 both give a
        /// unique index; 4 and any other value give a plain index. The clustered variants of the
        /// SQL Server script become ordinary indexes here.
        /// </summary>
        private string GenerateMysqlIndex(string tableName, DataRow[] indexRows)
        {
            StringBuilder strSql = new StringBuilder();

            foreach (DataRow BIRow in indexRows)
            {
                strSql.AppendLine(string.Format(" -- {0}", TypeExtend.ToStringEx(BIRow["FName"])));
                strSql.AppendLine(string.Format("IF EXISTS (SELECT * FROM information_schema.STATISTICS WHERE table_schema=CurrentDatabase AND table_name = '{0}' AND  index_name = '{1}' ) THEN ", tableName, TypeExtend.ToStringEx(BIRow["FNumber"])));
                // MySQL's DROP INDEX takes the form index ON table, with the table named after the
                // index, unlike the table.index form used for SQL Server.
                strSql.AppendLine(string.Format("   Drop Index {1} ON {0} ; ", tableName, TypeExtend.ToStringEx(BIRow["FNumber"])));
                strSql.AppendLine(string.Format("END IF;"));


                string strIndex = "Create ";
                switch (TypeExtend.ToStringEx(BIRow["FType"]))
                {
                    case "1":
                        strIndex += " unique index ";
                        break;
                    case "2":
                        strIndex += " unique index ";
                        break;
                    case "4":
                        strIndex += " index ";
                        break;
                    default:
                        strIndex += " index ";
                        break;
                }

                // For example, FNumber IX_A, FType 1 and FFieldInfo FINTERID on table T give:
                // Create unique index IX_A on T(FINTERID);
                strIndex += string.Format(" {0} on {1}({2});  ", TypeExtend.ToStringEx(BIRow["FNumber"]), tableName, TypeExtend.ToStringEx(BIRow["FFieldInfo"]));
                strSql.AppendLine(strIndex);
            }
            return strSql.ToString();
        }

        /// <summary>
        /// Holds the same seed data and the same split between reset and top-up tables as the SQL
        /// Server version. Here the statements end with semicolons and use IF ... THEN ... END IF,
        /// because they run inside the procedure. UID is left out because the column defaults to
        /// UUID(), and no GO or DELIMITER lines are written.
        /// </summary>
        private string GenerateMysqlInitData(string tableName)
        {
            StringBuilder strSql = new StringBuilder();
            // The name is compared in upper case, so an FNUMBER such as Sys_Status still gets seed
            // data.
            switch (tableName.Trim().ToUpper())
            {
                case "SYS_BASEFUNCTION":
                    // The reset tables are emptied with DELETE inside the procedure and filled
                    // again, so every CALL restores the fixed rows.
                    strSql.AppendLine("delete from SYS_BASEFUNCTION; ");
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('HeadAdd','新增','001',1);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('HeadUpdate','修改','002',2);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('HeadDelete','删除','003',3);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('BodyAdd','行新增','004',4);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('BodyUpdate','行修改','005',5);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('BodyDelete','行删除','006',6);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Close','关闭','007',12);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('ReClose','反关闭','008',13);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Final','结案','009',14);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('ReFinal','反结案','010',15);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Submit','提交','011',36);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('ReSubmit','反提交','012',37);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Sure','确认','011',16);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('ReSure','反确认','012',17);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Verify','审核','013',18);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('ReVerify','反审核','014',19);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Failed','作废','015',20);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('ReFailed','反作废','016',21);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Review','复核','017',34);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('ReReview','反复核','018',35);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Disable','禁用','019',25);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('ReDisable','反禁用','020',26);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Enabled','启用','021',27);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('ReEnabled','反启用','022',28);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Query','查询','023',8);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Filter','过滤','024',9);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('CopyData','复制','025',10);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Paste','粘贴','026',11);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Print','打印','027',22);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Save','保存','028',23);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Cancel','取消','029',24);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Export','导出','030',29);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Import','导入','031',30);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('CopyBody','行复制','032',31);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('BodyInsert','行插入','033',32);"));
                    strSql.AppendLine(string.Format("insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values('Return','返回','034',33);"));
                    break;
                case "SYS_LOGINUSER":
                    // The IF NOT EXISTS checks give these tables the same insert-only-when-missing
                    // behaviour as the SQL Server seeds.
                    strSql.AppendLine(string.Format("if ( not exists(select 1 from SYS_LOGINUSER where USER_ID='Admin')) then \r\n   insert into SYS_LOGINUSER(USER_ID,USER_NAME,ISDEFAULT) values('Admin','系统管理员',1); \r\n end if; "));
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_LOGINUSER where USER_ID='TEST')) then \r\n   insert into SYS_LOGINUSER(USER_ID,USER_NAME,ISDEFAULT) values('TEST','测试用户',0); \r\nend if; "));
                    break;
                case "SYS_TRANTYPE":
                    strSql.AppendLine(string.Format("delete from  SYS_TRANTYPE; "));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('631A7155-5A76-4105-8EBD-482C04CEBABD','0','无源单','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('EBF05ACA-5739-40B1-B7F5-5043F1F2A181','1','外购入库','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('CA8F1008-C11C-47C6-AABA-A8BA8FA181C3','2','生产入库','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('EDE1DB3A-2FD5-4099-A3D7-4A8A1783A0AD','5','委外入库','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('72EC709F-A390-4C19-B699-27A90E975247','10','其他入库','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('6C491CF7-85BC-49FC-8434-FEBDD273C526','12','销售退货','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('F5627C26-13A7-4D72-8560-8CAADCBC16BA','21','销售出库','-1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('1983BC2A-53A3-4893-874E-DBA2167B23E5','24','生产领料','-1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('44404A5C-BA81-46E1-9CEF-7964CE527244','28','委外领料','-1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('F86CCC8B-B65B-47DD-90BA-704AC9347565','29','其他出库','-1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('05F5AFD4-F472-48D1-A3D7-785C4E6C10E0','40','盘盈','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('59426095-1A8D-4E1B-AA4D-F23E266C40F6','41','调拨','0');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('2F6F72D0-3490-41DE-8FBB-399D33B5FF11','43','盘亏','-1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('7A605E1B-F0DA-4E4A-B80D-6B22304517CC','44','生产退库','-1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('B042A948-BDCC-48A0-9AE6-5E5F4592F054','45','外购退料','-1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('2FFEA753-1915-469A-9BE9-0886118C2BB3','46','委外退货','-1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('B49FE410-BC24-4409-AEE3-2F8D25B30187','47','委外退料','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('8D361FCB-395D-4779-975C-5C1475DE99B7','48','生产退料','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('FB6E7262-960A-4BD6-90E1-1A5A07121E32','71','采购订单','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('243CE4BE-B78D-4C6F-A0F0-6FD0822B9A7B','72','收料通知请检单','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('73A9411B-9DC5-4CB2-A054-3084F0DD6373','73','退料通知单','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('15798A03-290D-4E69-A4C3-B0A17B391065','81','销售订单','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('FD36F12E-FED0-4015-91AF-247BB3242D6C','82','退货通知(销售)','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('E43E1F6E-9C1B-4E11-A3D6-461F246D4A51','83','发货通知(销售)','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('F0945E46-6A16-44AD-9213-0F4358AD84F3','85','生产任务单','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('282026F9-83BC-4F5F-B680-CF9DE10B4EFD','88','生产投料单','-1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('DF348A28-591A-4561-9247-3F4AA1DB188A','551','任务单汇报/请检单','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('3A72C41C-8611-4D0A-BF5F-EFCC7B8FB19D','704','退货检验申请单','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('18177F6B-350D-4CB2-B116-AFA7EF158EB5','705','发货检验申请单','1');"));
                    strSql.AppendLine(string.Format("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('E7447285-6966-4664-B655-6D510ECA9D33','1007105','委外订单','1');"));
                    break;
                case "SYS_STATUS":
                    strSql.AppendLine(string.Format("delete from  SYS_STATUS; "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values('10',10,'暂存',1); "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values('20',20,'提交',1); "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values('30',30,'确认',1); "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values('40',40,'审核',1); "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values('50',50,'复核',1); "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values('60',60,'结案',1); "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values('70',70,'关闭',1); "));
                    strSql.AppendLine(string.Format("insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values('80',80,'作废',1); "));
                    break;
                case "SYS_ROLETYPE":
                    strSql.AppendLine(string.Format(" if (not exists(select 1 from SYS_ROLETYPE where FROLETYPE=0)) then \r\n   insert into SYS_ROLETYPE(FROLETYPE,FROLENAME) values(0,'系统管理员'); \r\nend if; "));
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_ROLETYPE where FROLETYPE=1)) then \r\n   insert into SYS_ROLETYPE(FROLETYPE,FROLENAME) values(1,'普通角色'); \r\nend if; "));
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_ROLETYPE where FROLETYPE=2)) then \r\n   insert into SYS_ROLETYPE(FROLETYPE,FROLENAME) values(2,'开发角色'); \r\nend if; "));
                    break;
                case "SYS_USERROLE":
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_USERROLE where FROLENUMBER='SYS001')) then \r\n   insert into SYS_USERROLE(FINTERID,FROLENUMBER,FROLENAME,FROLETYPE,ISDEFAULT) values('1','SYS001','Administrators',0,1);\r\n end if; "));
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_USERROLE where FROLENUMBER='SYS002')) then \r\n   insert into SYS_USERROLE(FINTERID,FROLENUMBER,FROLENAME,FROLETYPE,ISDEFAULT) values('2','SYS002','普通角色',1,1);\r\n end if; "));
                    break;
                case "SYS_USERROLERELATION":
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_USERROLERELATION where FROLEID='SYS001' and USER_ID ='Admin')) then \r\n   insert into SYS_USERROLERELATION(FROLEID,USER_ID) values('SYS001','Admin');\r\n end if; "));
                    strSql.AppendLine(string.Format("if (not exists(select 1 from SYS_USERROLERELATION where FROLEID='SYS002' and USER_ID='TEST')) then \r\n   insert into SYS_USERROLERELATION(FROLEID,USER_ID) values('SYS002','TEST');\r\n end if; "));
                    break;
            }
            // The seed text is written with upper-case table names. This Replace swaps each
            // occurrence for the trimmed name as written in FNUMBER, because MySQL table names can
            // be case-sensitive, depending on the server's file system settings. For example,
            // FNUMBER Sys_Status turns delete from  SYS_STATUS into delete from  Sys_Status.
            return strSql.ToString().Replace(tableName.Trim().ToUpper(), tableName.Trim());
        }
    

    /// <summary>
    /// 生成Oracle的Script
    /// </summary>
    /// <returns></returns>
    private string GenerateOracleScript(bool isViewList)
        {
            // For FLENGTH -1, varchar, nvarchar2 and RAW columns get a size of 2000 instead of an
            // unlimited one.
            string maxLength = "2000";
            // The whole Oracle script is one anonymous PL/SQL block that ends with END; and a /
            // line. DDL cannot appear directly in PL/SQL, so every CREATE, ALTER, DROP and COMMENT
            // goes through execute immediate, and the SQL text lives inside single-quoted strings
            // with inner quotes doubled.
            StringBuilder strSql = new StringBuilder();

            strSql.AppendLine("declare ");
            // num holds table-existence and tablespace counts, num_col holds column and seed-row
            // counts, and num_index holds index counts. Each generated check selects count(1) into
            // one of them and branches on whether it is 0.
            strSql.AppendLine("  num     number; ");
            strSql.AppendLine("  num_col number; ");
            strSql.AppendLine("  num_index number; ");


            // The isViewList variables exist only for the tablespace prologue. They hold the
            // default tablespace name, the directory of its first data file, a data file name
            // being built, the index tablespace name, and the start year and prefix that combine
            // into yearly tablespace names.
            if (isViewList)
            {
                strSql.AppendLine("sDEFAULT_TABLESPACE varchar2(500);  --当前用户默认表空间");
                strSql.AppendLine("sTempFILE_NAME varchar2(500); --默认表空间对应数据文件路径");
                strSql.AppendLine("sFILE_NAME varchar2(500); --变量 表空间数据文件");
                strSql.AppendLine("sUSERSINDEX varchar2(20) := 'USERSINDEX'; --用户索引表空间");

                strSql.AppendLine("sYear int := 2023; --表空间创建起始年份 共创建13年");
                strSql.AppendLine("sUSER Varchar2(20) := 'USERS'; --表空间前缀，与年份合成表空间");
                strSql.AppendLine("sTABLESPACENAME varchar2(30); --变量 表空间名称");
            }

            strSql.AppendLine("BEGIN");

            if (isViewList)
            {
                strSql.AppendLine(@"    -- 初始化当前用户表空间及数据文件，供后续表分区存储数据
                SELECT DEFAULT_TABLESPACE INTO SDEFAULT_TABLESPACE FROM USER_USERS; 
                SELECT SUBSTR(FILE_NAME, 1, INSTR(FILE_NAME, '\', -1))
                INTO STEMPFILE_NAME
                FROM DBA_DATA_FILES
                WHERE TABLESPACE_NAME = SDEFAULT_TABLESPACE
                    AND ROWNUM = 1;  
                SELECT COUNT(1)
                INTO NUM
                FROM DBA_TABLESPACES
                WHERE TABLESPACE_NAME = SUSERSINDEX;
                IF NUM = 0 THEN 
                SFILE_NAME := STEMPFILE_NAME || SUSERSINDEX || '.DBF';
                EXECUTE IMMEDIATE 'create tablespace ' || SUSERSINDEX || '
                                        logging
                                        datafile ''' || SFILE_NAME || '''
                                        size 10m
                                        autoextend on';
                END IF; 
                FOR I IN 1 .. 11 LOOP
                SFILE_NAME := STEMPFILE_NAME || SUSERSINDEX || '_' || I || '.DBF';
                SELECT COUNT(1)
                    INTO NUM
                    FROM DBA_DATA_FILES
                    WHERE TABLESPACE_NAME = SUSERSINDEX
                    AND UPPER(FILE_NAME) = SFILE_NAME;
                IF NUM = 0 THEN
                    EXECUTE IMMEDIATE 'alter tablespace ' || SUSERSINDEX || '
                                        add datafile ''' ||
                                    SFILE_NAME || '''
                                        size 10m autoextend on';
                END IF;
                END LOOP; 
                FOR I IN 0 .. 12 LOOP
                STABLESPACENAME := SUSER || (SYEAR + I); --USERS2023 
                SELECT COUNT(1)
                    INTO NUM
                    FROM DBA_TABLESPACES
                    WHERE TABLESPACE_NAME = STABLESPACENAME;
                IF NUM = 0 THEN
                    SFILE_NAME := STEMPFILE_NAME || STABLESPACENAME || '.DBF';
                    EXECUTE IMMEDIATE 'create tablespace ' || STABLESPACENAME || '
                                        logging
                                        datafile ''' || SFILE_NAME || '''
                                        size 10m
                                        autoextend on';
                END IF; 
                FOR J IN 1 .. 5 LOOP
                    SFILE_NAME := STEMPFILE_NAME || STABLESPACENAME || '_' || J || '.DBF';
                    SELECT COUNT(1)
                    INTO NUM
                    FROM DBA_DATA_FILES
                    WHERE TABLESPACE_NAME = STABLESPACENAME
                        AND UPPER(FILE_NAME) = SFILE_NAME;
                    IF NUM = 0 THEN
                    EXECUTE IMMEDIATE 'alter tablespace ' || STABLESPACENAME || '
                                            add datafile ''' ||
                                        SFILE_NAME || '''
                                            size 10m autoextend on';
                    END IF;
                END LOOP;
                END LOOP;
             ");
            }

            // First loop: table names are upper-cased because Oracle stores unquoted identifiers
            // in upper case, so the user_tables, cols and user_indexes lookups match only
            // upper-case names.
            foreach (DataRow HeadRow in this.HeadTable.Rows)
            {
                string tableName = TypeExtend.ToUpperEx(TypeExtend.ToStringEx(HeadRow["FNUMBER"]).Trim());

                strSql.AppendLine(string.Format("/* 脚本导出时间:{0} */ ", TypeExtend.ToStringEx(DateTime.Now, "YMD HMS")));
                strSql.AppendLine(string.Format("/* 脚本导出人员:{0} */ ", TORBELORContext.UserName));
                // The header comments use the trimmed, original-case FNUMBER together with FNAME.
                // They are PL/SQL comments and do nothing when the block runs.
                strSql.AppendLine(string.Format("/* 脚本    说明:{0} */ ", TypeExtend.ToStringEx(HeadRow["FNUMBER"]).Trim() + " " + TypeExtend.ToStringEx(HeadRow["FNAME"])));
                strSql.AppendLine(string.Format(" -- DROP TABLE {0}", tableName));
                // CREATE TABLE runs only when user_tables has no row for this name. The IF opened
                // here is closed by GenerateOracleField after its ELSE branch.
                strSql.AppendLine(string.Format("select count(1) into num from user_tables where table_name = '{0}' ;", tableName));
                strSql.AppendLine(" if num = 0 then ");
                // This opens the execute immediate string literal that GenerateOracleField closes
                // with )';. Everything written between the two is part of one Oracle string and
                // must use doubled single quotes.
                strSql.AppendLine(string.Format(" execute immediate ' CREATE TABLE {0}(", tableName));

                DataRow[] fieldRows = this.BodyTable.Select("FINTERID='" + TypeExtend.ToStringEx(HeadRow["FINTERID"]) + "'", "FENTRYID");
                // The whole head row is passed because GenerateOracleField reads both FTTYPE and
                // FNEEDTBSP from it.
                strSql.AppendLine(this.GenerateOracleField(tableName, HeadRow, maxLength, fieldRows));
                // Comments are written after the table's END IF, so they run whether the table was
                // created or already existed, and they replace the table and column descriptions
                // on every run. The name passed is trimmed but not upper-cased, which Oracle
                // resolves to the same unquoted identifier.
                strSql.AppendLine(this.GenerateOracleFieldComment(TypeExtend.ToStringEx(HeadRow["FNUMBER"]).Trim(), TypeExtend.ToStringEx(HeadRow["FNAME"]).Trim(), fieldRows));
                
                DataRow[] indexRows = this.IndexTable.Select("FINTERID='" + TypeExtend.ToStringEx(HeadRow["FINTERID"]) + "'", "FENTRYID");
                // Index statements follow the comments and also run for both new and existing
                // tables.
                strSql.AppendLine(this.GenerateOracleIndex(tableName, indexRows));
            }
            // Seed data comes in a second loop, after every table and index has been scripted, so
            // no seed statement precedes the creation of a table later in HeadTable. Tables
            // without seed data return an empty string and add nothing.
            foreach (DataRow headRow in this.HeadTable.Rows)
            {
                string tableName = TypeExtend.ToUpperEx(TypeExtend.ToStringEx(headRow["FNUMBER"]).Trim());
                string OracleInitData = this.GenerateOracleInitData(tableName);
                if (!TypeExtend.IsNullOrEmpty(OracleInitData))
                {
                    // With isViewList, a banner of comment lines is written before each seed
                    // section. The seeds include static SELECT ... INTO statements, which PL/SQL
                    // resolves when the whole block is compiled, so their tables must already
                    // exist. The banner marks the part to run separately on a first install.
                    if (isViewList)
                    {
                        strSql.AppendLine("-----------------------------------------------------------------------------------");
                        strSql.AppendLine("------------第一次初始化数据库创建表报错时这一段需要单独剪切出来执行---------------");
                        strSql.AppendLine("-----------------------------------------------------------------------------------");
                    }
                    strSql.AppendLine(OracleInitData);
                }
            }
            // END; closes the block opened by declare and BEGIN, and the lone / line tells
            // SQL*Plus-style clients to execute it.
            strSql.AppendLine(string.Format("END;"));
            strSql.AppendLine(string.Format("/"));
            return strSql.ToString();
        }

        /// <summary>
        /// Emits COMMENT ON TABLE and COMMENT ON COLUMN statements through execute immediate. Each
        /// description sits between doubled quotes, so it becomes a normal quoted literal in the
        /// executed statement. For example, table T with description X gives comment on table T is
        /// 'X'. Column names and descriptions are passed through ToUpperEx first.
        /// </summary>
        private string GenerateOracleFieldComment(string tableName, string tableDesc, DataRow[] fieldRows)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("-- add comments to the table");
            strSql.AppendLine(string.Format("execute immediate ' comment on table {0} is ''{1}'' ';", tableName, tableDesc));
            strSql.AppendLine("-- add comments to the columns");
            foreach (DataRow fieldRow in fieldRows)
            {
                // string.Format with a single argument returns its input unchanged here, so
                // MSFNUMBER is just the upper-cased FNUMBER.
                string MSFNUMBER = string.Format(TypeExtend.ToUpperEx(TypeExtend.ToStringEx(fieldRow["FNUMBER"])));
                string MSFNAME = string.Format(TypeExtend.ToUpperEx(TypeExtend.ToStringEx(fieldRow["FNAME"])));

                strSql.AppendLine(string.Format("execute immediate 'comment on column {0}.{1} is ''{2}'' ';", tableName, MSFNUMBER, MSFNAME));
            }
            return strSql.ToString();
        }

        /// <summary>
        /// Oracle表字段内容
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="headRow"></param>
        /// <param name="maxLength"></param>
        /// <param name="fieldRows"></param>
        /// <returns></returns>
        private string GenerateOracleField(string tableName, DataRow headRow, string maxLength, DataRow[] fieldRows)
        {
            // Writes the column list inside the open CREATE TABLE literal, closes it, then writes
            // ELSE with per-column ALTER fallbacks and ends with END IF. FTTYPE picks key columns
            // as in the other dialects, and FNEEDTBSP decides whether the table is
            // range-partitioned by C_YMD. Oracle columns are created without NOT NULL; only
            // defaults are set.
            string tableType = TypeExtend.ToStringEx(headRow["FTTYPE"]);
            bool needPartion = TypeExtend.ToBoolean(headRow["FNEEDTBSP"]);
            StringBuilder strSql = new StringBuilder();
            StringBuilder strAppend = new StringBuilder();
            foreach (DataRow fieldRow in fieldRows)
            {
                // Column names are upper-cased so the cols lookup in the ALTER fallback compares
                // against the upper-case names in the dictionary.
                String MSFNUMBER = string.Format(TypeExtend.ToUpperEx(TypeExtend.ToStringEx(fieldRow["FNUMBER"])));
                String MSFFIELDTYPE = "";
                String defaultStr = TypeExtend.ToStringEx(fieldRow["FDEFAULTVALUE"]);

                switch (TypeExtend.ToStringEx(fieldRow["FFIELDTYPE"]))
                {
                    case "A":
                    default:
                        MSFFIELDTYPE = "varchar";
                        if (TypeExtend.ToInt(fieldRow["FLENGTH"]) == -1)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + maxLength + ")";
                        }
                        else if (TypeExtend.ToInt(fieldRow["FLENGTH"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + TypeExtend.ToInt(fieldRow["FLENGTH"]).ToString() + ")";
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(50)";
                        }

                        // The definition lives inside the execute immediate literal, so an empty
                        // default is written as four quotes, which the PL/SQL string turns into
                        // the two-quote empty literal in the executed DDL. A given default has
                        // each quote doubled for the same reason. For example, a default 'N' is
                        // written ''N'' and runs as DEFAULT 'N'.
                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "''''";
                        }
                        else
                        {
                            defaultStr = defaultStr.Replace("'", "''");
                        }
                        MSFFIELDTYPE += string.Format(" DEFAULT {0} ", defaultStr);
                        break;
                    case "B":
                        // B maps to nvarchar2: -1 uses maxLength (2000), a positive length is used
                        // as is, and anything else becomes 255. Defaults are quoted the same way
                        // as for A.
                        MSFFIELDTYPE = "nvarchar2";
                        if (TypeExtend.ToInt(fieldRow["FLENGTH"]) == -1)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + maxLength + ")";
                        }
                        else if (TypeExtend.ToInt(fieldRow["FLENGTH"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + TypeExtend.ToInt(fieldRow["FLENGTH"]).ToString() + ")";
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(255)";
                        }

                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "''''";
                        }
                        else
                        {
                            defaultStr = defaultStr.Replace("'", "''");
                        }
                        MSFFIELDTYPE += string.Format(" DEFAULT {0} ", defaultStr);

                        break;
                    case "C":
                    case "D":
                    case "E":
                        // C, D and E use the same precision and scale fallbacks, 24 and 6, as the
                        // other dialects. The default is written unquoted, so FDEFAULTVALUE must
                        // be a numeric literal.
                        MSFFIELDTYPE = "Decimal";
                        if (TypeExtend.ToInt(fieldRow["FLENGTH"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + TypeExtend.ToInt(fieldRow["FLENGTH"]).ToString();
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(24";
                        }
                        if (TypeExtend.ToInt(fieldRow["FSCALE"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "," + TypeExtend.ToInt(fieldRow["FSCALE"]).ToString() + ")";
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + ",6)";
                        }

                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "0";
                        }
                        MSFFIELDTYPE += string.Format(" DEFAULT {0} ", defaultStr);
                        break;
                    // F, G and H all become nullable DATE columns, because Oracle's DATE holds
                    // both the date and the time of day.
                    case "F":
                        MSFFIELDTYPE = "DATE";
                        MSFFIELDTYPE += " NULL ";
                        break;
                    case "G":
                        MSFFIELDTYPE = "DATE";
                        MSFFIELDTYPE += " NULL ";

                        break;
                    case "H":
                        MSFFIELDTYPE = " DATE ";
                        MSFFIELDTYPE += " NULL ";
                        break;
                    case "I":
                        MSFFIELDTYPE = "number(1)";
                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "0";
                        }
                        MSFFIELDTYPE += string.Format(" DEFAULT {0} ", defaultStr);
                        break;
                    case "J":
                        MSFFIELDTYPE = "NUMBER(8)";
                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = "0";
                        }
                        MSFFIELDTYPE += string.Format(" DEFAULT {0} ", defaultStr);
                        break;
                    case "K":
                        // K becomes RAW, using maxLength for -1, the given length if positive, and
                        // 255 otherwise.
                        MSFFIELDTYPE = "RAW";
                        if (TypeExtend.ToInt(fieldRow["FLENGTH"]) == -1)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + maxLength + ")";    
                        }   
                        else if (TypeExtend.ToInt(fieldRow["FLENGTH"]) > 0)
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(" + TypeExtend.ToInt(fieldRow["FLENGTH"]).ToString() + ")";
                        }
                        else
                        {
                            MSFFIELDTYPE = MSFFIELDTYPE + "(255)";
                        }

                        if (string.IsNullOrEmpty(defaultStr))
                        {
                            defaultStr = " 0 ";
                        }
                        break;
                    // L becomes a nullable timestamp, M a blob, N a clob with an empty-string
                    // default written in the doubled-quote form, and P sys.xmltype.
                    case "L":
                        MSFFIELDTYPE = "timestamp";
                        MSFFIELDTYPE += " NULL ";
                        break;
                    case "M":
                        MSFFIELDTYPE = "blob";
                        MSFFIELDTYPE += " NULL ";
                        break;
                    case "N":
                        MSFFIELDTYPE = "clob";
                        MSFFIELDTYPE += string.Format(" DEFAULT {0} ", "''''");
                        break;
                    case "P":
                        MSFFIELDTYPE = "sys.xmltype";
                        MSFFIELDTYPE += " NULL ";
                        break;
                }

                // FNAME is written as a -- comment inside the DDL literal, so any single quote in
                // it is doubled to keep the string from ending early.
                strSql.AppendLine(string.Format("   {0}     {1} ,    -- {2}", MSFNUMBER, MSFFIELDTYPE, TypeExtend.ToStringEx(fieldRow["FNAME"]).Replace("'", "''")));
                // The fallback counts the column in cols for this table and adds it through
                // execute immediate only when the count is 0. The ALTER reuses the same type text,
                // so it carries the same doubled-quote defaults.
                strAppend.AppendLine(string.Format(" select count(1) into num_col from cols where table_name ='{0}' and column_name ='{1}' ;  ", tableName, MSFNUMBER));
                strAppend.AppendLine(string.Format("if num_col =0 then ", MSFNUMBER, tableName));
                strAppend.AppendLine(string.Format(" execute immediate '   Alter Table {0} add ", tableName) + string.Format("   {0}     {1} ' ;   -- {2} ", MSFNUMBER, MSFFIELDTYPE, TypeExtend.ToStringEx(fieldRow["FNAME"]).Replace("'", "''")));
                strAppend.AppendLine(string.Format("end if;  "));
            }

            // The key columns per FTTYPE match the other dialects. FENTRYID is NUMBER(8) for type
            // 3 and INT for type 4, and text key columns default to an empty string written as
            // four quotes.
            switch (tableType)
            {
                case "1":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tDEFAULT '''',\t-- 表内码 ");
                    strSql.AppendLine("   FGROUPID\t    VARCHAR(50)\t\tDEFAULT '''',\t-- 分组内码 ");
                    break;
                case "2":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tDEFAULT '''',\t-- 表内码 ");
                    strSql.AppendLine("   FBILLNO\t    VARCHAR(50)\t\tDEFAULT '''',\t-- 单据编号 ");
                    strSql.AppendLine("   FGROUPID\t    VARCHAR(50)\t\tDEFAULT '''',\t-- 分组内码 ");
                    break;
                case "3":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tDEFAULT '''',\t-- 表内码 ");
                    strSql.AppendLine("   FENTRYID\t\tNUMBER(8)       DEFAULT 0 ,\t-- 行号 ");
                    strSql.AppendLine("   FDETAILID     VARCHAR(50)     DEFAULT '''' ,   --表体内码 ");
                    break;
                case "4":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tDEFAULT '''',\t-- 表内码 ");
                    strSql.AppendLine("   FENTRYID\t\tINT             DEFAULT 0 ,\t-- 行号 ");
                    strSql.AppendLine("   FBODYID       VARCHAR(50)     DEFAULT '''' ,   --父阶表体内码 ");
                    strSql.AppendLine("   FDETAILID     VARCHAR(50)     DEFAULT '''' ,   --表体内码 ");
                    break;
                case "5":
                    strSql.AppendLine("   FINTERID\t    VARCHAR(50)\t\tDEFAULT '''',\t-- 表内码 ");
                    strSql.AppendLine("   FGROUPID\t    VARCHAR(50)\t\tDEFAULT '''',\t-- 分组内码 ");
                    break;
            }

            // The standard columns are written for every table. FDELETED uses NUMBER(1) and the
            // stamp columns use DATE, with no NOT NULL constraints.
            strSql.AppendLine("   FSTATUS\t\t    INT DEFAULT 0 ,\t -- 状态 ");
            strSql.AppendLine("   FDELETED NUMBER(1) DEFAULT  0 ,    --禁用状态 0 = 正常 1 = 禁用 ");
            strSql.AppendLine("   FCOMPANYID\t    VARCHAR(50)\tDEFAULT '''',\t-- 组织代码 ");
            strSql.AppendLine("   C_YMD\t\t\t\tDATE\t\tNULL,\t\t            -- 资料创建日期");
            strSql.AppendLine("   C_USER\t\t    VARCHAR(20) DEFAULT ''''\t,\t    -- 资料创建帐号");
            strSql.AppendLine("   M_YMD\t\t\t\tDATE\t\tNULL,\t\t            -- 最后异动日期");
            strSql.AppendLine("   M_USER\t\t\t\tVARCHAR(20) DEFAULT ''''\t,\t-- 最后异动帐号");
            // UID is quoted because UID is a reserved word in Oracle. It defaults to SYS_GUID(),
            // which is why the Oracle seed inserts leave it out. Any double quotes are stripped
            // from the table name when building the PK_ constraint name.
            strSql.AppendLine(string.Format("   \"UID\"  VARCHAR(50) DEFAULT SYS_GUID() CONSTRAINT PK_{0} PRIMARY KEY ", tableName.Replace("\"", "")));
            
            // When FNEEDTBSP is true, the table is range-partitioned on C_YMD: one partition per
            // year for twelve years, each in its yearly tablespace, plus PMAX for later rows in
            // the thirteenth tablespace. These are the 13 tablespaces the isViewList prologue
            // creates, so they must already exist. Rows with a null C_YMD fall into PMAX. The date
            // literals use doubled quotes because they sit inside the DDL string.
            if (needPartion)
            {
                strSql.AppendLine(string.Format(" ) "));
                strSql.AppendLine(string.Format(@"  partition by range(C_YMD)
                                                ( partition P2023 values less than(TO_DATE(''2024-01-01 00:00:00'', ''SYYYY-MM-DD HH24:MI:SS'', ''NLS_CALENDAR=GREGORIAN''))
                                                    tablespace USERS2023
                                                    pctfree 10
                                                    initrans 1
                                                    maxtrans 255,
                                                  partition P2024 values less than(TO_DATE(''2025-01-01 00:00:00'', ''SYYYY-MM-DD HH24:MI:SS'', ''NLS_CALENDAR=GREGORIAN''))
                                                    tablespace USERS2024
                                                    pctfree 10
                                                    initrans 1
                                                    maxtrans 255,
                                                  partition P2025 values less than(TO_DATE(''2026-01-01 00:00:00'', ''SYYYY-MM-DD HH24:MI:SS'', ''NLS_CALENDAR=GREGORIAN''))
                                                    tablespace USERS2025
                                                    pctfree 10
                                                    initrans 1
                                                    maxtrans 255,
                                                  partition P2026 values less than(TO_DATE(''2027-01-01 00:00:00'', ''SYYYY-MM-DD HH24:MI:SS'', ''NLS_CALENDAR=GREGORIAN''))
                                                    tablespace USERS2026
                                                    pctfree 10
                                                    initrans 1
                                                    maxtrans 255,
                                                  partition P2027 values less than(TO_DATE(''2028-01-01 00:00:00'', ''SYYYY-MM-DD HH24:MI:SS'', ''NLS_CALENDAR=GREGORIAN''))
                                                    tablespace USERS2027
                                                    pctfree 10
                                                    initrans 1
                                                    maxtrans 255,
                                                  partition P2028 values less than(TO_DATE(''2029-01-01 00:00:00'', ''SYYYY-MM-DD HH24:MI:SS'', ''NLS_CALENDAR=GREGORIAN''))
                                                    tablespace USERS2028
                                                    pctfree 10
                                                    initrans 1
                                                    maxtrans 255,
                                                  partition P2029 values less than(TO_DATE(''2030-01-01 00:00:00'', ''SYYYY-MM-DD HH24:MI:SS'', ''NLS_CALENDAR=GREGORIAN''))
                                                    tablespace USERS2029
                                                    pctfree 10
                                                    initrans 1
                                                    maxtrans 255,
                                                  partition P2030 values less than(TO_DATE(''2031-01-01 00:00:00'', ''SYYYY-MM-DD HH24:MI:SS'', ''NLS_CALENDAR=GREGORIAN''))
                                                    tablespace USERS2030
                                                    pctfree 10
                                                    initrans 1
                                                    maxtrans 255,
                                                  partition P2031 values less than(TO_DATE(''2032-01-01 00:00:00'', ''SYYYY-MM-DD HH24:MI:SS'', ''NLS_CALENDAR=GREGORIAN''))
                                                    tablespace USERS2031
                                                    pctfree 10
                                                    initrans 1
                                                    maxtrans 255,
                                                  partition P2032 values less than(TO_DATE(''2033-01-01 00:00:00'', ''SYYYY-MM-DD HH24:MI:SS'', ''NLS_CALENDAR=GREGORIAN''))
                                                    tablespace USERS2032
                                                    pctfree 10
                                                    initrans 1
                                                    maxtrans 255,
                                                  partition P2033 values less than(TO_DATE(''2034-01-01 00:00:00'', ''SYYYY-MM-DD HH24:MI:SS'', ''NLS_CALENDAR=GREGORIAN''))
                                                    tablespace USERS2033
                                                    pctfree 10
                                                    initrans 1
                                                    maxtrans 255,
                                                  partition P2034 values less than(TO_DATE(''2035-01-01 00:00:00'', ''SYYYY-MM-DD HH24:MI:SS'', ''NLS_CALENDAR=GREGORIAN''))
                                                    tablespace USERS2034
                                                    pctfree 10
                                                    initrans 1
                                                    maxtrans 255,
                                                  partition PMAX values less than(MAXVALUE)
                                                    tablespace USERS2035
                                                    pctfree 10
                                                    initrans 1
                                                    maxtrans 255 "));
            }

            // Closes the column list, or the partition clause, together with the execute immediate
            // literal opened in GenerateOracleScript. ELSE then starts the existing-table branch
            // of the user_tables check.
            strSql.AppendLine(string.Format(" )'; "));
            strSql.AppendLine(string.Format("ELSE"));

            // For an existing table, only the body columns and FCOMPANYID are checked. The
            // collected ALTERs fill the ELSE branch, and END IF closes the table check.
            strAppend.AppendLine(string.Format(" select count(1) into num_col from cols where table_name ='{0}' and column_name ='{1}' ;  ", tableName, "FCOMPANYID"));
            strAppend.AppendLine(string.Format("if num_col =0 then ", "FCOMPANYID", tableName));
            strAppend.AppendLine(string.Format(" execute immediate '   Alter Table {0} add ", tableName) + string.Format("   {0}     {1} ' ;   -- {2} ", "FCOMPANYID", "VARCHAR(50) DEFAULT '''' ", "组织代码"));
            strAppend.AppendLine(string.Format("end if; "));
            strSql.AppendLine(strAppend.ToString());
            strSql.AppendLine(string.Format("END IF;"));

            return strSql.ToString();
        }

        /// <summary>
        /// Oracle 生成表索引
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="indexRows"></param>
        /// <returns></returns>
        private string GenerateOracleIndex(string tableName, DataRow[] indexRows)
        {
            // Index names are upper-cased to match user_indexes. An existing index of that name on
            // this table is dropped and then created again through execute immediate. FType 1 and
            // 2 give unique indexes; everything else gives a plain index. The CREATE sits inside a
            // string literal, so any single quote in FFieldInfo would need to be doubled.
            StringBuilder strSql = new StringBuilder();

            foreach (DataRow BIRow in indexRows)
            {
                string indexName = TypeExtend.ToStringEx(BIRow["FNumber"]).ToUpper();
                strSql.AppendLine(string.Format("-- {0}", TypeExtend.ToStringEx(BIRow["FName"])));

                strSql.AppendLine(string.Format(" select count(1) into num_index from user_indexes where table_name ='{0}' and index_name ='{1}'; ", tableName, indexName));
                strSql.AppendLine(string.Format("IF num_index >0 then ", indexName, tableName));
                // DROP INDEX in Oracle takes only the index name, because index names are unique
                // within the schema, not per table.
                strSql.AppendLine(string.Format("  execute immediate ' Drop Index {0} '; ", indexName));
                strSql.AppendLine(string.Format("END IF; "));

                string strIndex = " execute immediate ' Create ";
                switch (TypeExtend.ToStringEx(BIRow["FType"]))
                {
                    case "1":
                        strIndex += " unique index ";
                        break;
                    case "2":
                        strIndex += " unique index ";
                        break;
                    case "4":
                        strIndex += " index ";
                        break;
                    default:
                        strIndex += " index ";
                        break;
                }

                // For example, FNumber ix_a, FType 2 and FFieldInfo FINTERID on table T give:
                // execute immediate ' Create  unique index  IX_A on T(FINTERID) ' ;
                strIndex += string.Format(" {0} on {1}({2}) ' ; ", indexName, tableName, TypeExtend.ToStringEx(BIRow["FFieldInfo"]));
                strSql.AppendLine(strIndex);
            }
            return strSql.ToString();
        }

        /// <summary>
        /// Oracle数据库初始化数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private string GenerateOracleInitData(string tableName)
        {
            // The caller passes the already upper-cased name, so this switch matches exact
            // upper-case names. Every insert runs through execute immediate with doubled quotes.
            // Reset tables delete and re-insert; top-up tables first count the key into num_col
            // and insert only when it is 0. T_BD_RULE_FIELD is seeded only in the Oracle script.
            StringBuilder strSql = new StringBuilder();
            switch (tableName)
            {
                case "SYS_BASEFUNCTION":
                    // As in the other dialects, SYS_BASEFUNCTION is emptied and refilled on every
                    // run.
                    strSql.AppendLine("execute immediate ' delete from SYS_BASEFUNCTION'; ");

                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''HeadAdd'',''新增'',''001'',1)'; "));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''HeadUpdate'',''修改'',''002'',2)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''HeadDelete'',''删除'',''003'',3)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''BodyAdd'',''行新增'',''004'',4)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''BodyUpdate'',''行修改'',''005'',5)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''BodyDelete'',''行删除'',''006'',6)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Close'',''关闭'',''007'',12)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''ReClose'',''反关闭'',''008'',13)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Final'',''结案'',''009'',14)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''ReFinal'',''反结案'',''010'',15)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Submit'',''提交'',''011'',36)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''ReSubmit'',''反提交'',''012'',37)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Sure'',''确认'',''011'',16)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''ReSure'',''反确认'',''012'',17)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Verify'',''审核'',''013'',18)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''ReVerify'',''反审核'',''014'',19)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Failed'',''作废'',''015'',20)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''ReFailed'',''反作废'',''016'',21)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Review'',''复核'',''017'',34)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''ReReview'',''反复核'',''018'',35)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Disable'',''禁用'',''019'',25)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''ReDisable'',''反禁用'',''020'',26)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Enabled'',''启用'',''021'',27)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''ReEnabled'',''反启用'',''022'',28)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Query'',''查询'',''023'',8)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Filter'',''过滤'',''024'',9)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''CopyData'',''复制'',''025'',10)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Paste'',''粘贴'',''026'',11)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Print'',''打印'',''027'',22)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Save'',''保存'',''028'',23)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Cancel'',''取消'',''029'',24)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Export'',''导出'',''030'',29)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Import'',''导入'',''031'',30)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''CopyBody'',''行复制'',''032'',31)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''BodyInsert'',''行插入'',''033'',32)';"));
                    strSql.AppendLine(string.Format("execute immediate ' insert into SYS_BASEFUNCTION(PB_FUNC,PB_FNAME,PB_SEQ,PB_BITMAP) values(''Return'',''返回'',''034'',33)';"));
                    break;
                case "SYS_LOGINUSER":
                    
                    // The count runs as static SQL against SYS_LOGINUSER, unlike the inserts, so
                    // the table name is resolved when the block is compiled.
                    strSql.AppendLine(string.Format(" select count(1) into num_col from SYS_LOGINUSER where USER_ID='Admin'; "));
                    strSql.AppendLine(string.Format("if num_col =0 then "));
                    strSql.AppendLine(string.Format(" execute immediate ' insert into SYS_LOGINUSER(USER_ID,USER_NAME,ISDEFAULT) values( ''Admin'',''系统管理员'',1) '; "));
                    strSql.AppendLine(string.Format("end if; "));

                    strSql.AppendLine(string.Format(" select count(1) into num_col from SYS_LOGINUSER where USER_ID='TEST'; "));
                    strSql.AppendLine(string.Format("if num_col =0 then "));
                    strSql.AppendLine(string.Format(" execute immediate ' insert into SYS_LOGINUSER(USER_ID,USER_NAME,ISDEFAULT) values( ''TEST'',''测试用户'',0) '; "));
                    strSql.AppendLine(string.Format("end if; "));

                    break;
                case "SYS_TRANTYPE":
                    strSql.AppendLine("execute immediate 'delete from  SYS_TRANTYPE'; ");
                    // Here the insert text is written with normal quotes, and Replace doubles
                    // every quote before the text is embedded in the literal. For example,
                    // values('...','0',...) becomes values(''...'',''0'',...) inside execute
                    // immediate' ... '.
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('631A7155-5A76-4105-8EBD-482C04CEBABD','0','无源单','1')").Replace("'", "''") + " ';");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('EBF05ACA-5739-40B1-B7F5-5043F1F2A181','1','外购入库','1')").Replace("'", "''") + " ';");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('CA8F1008-C11C-47C6-AABA-A8BA8FA181C3','2','生产入库','1')").Replace("'", "''") + " ';");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('EDE1DB3A-2FD5-4099-A3D7-4A8A1783A0AD','5','委外入库','1')").Replace("'", "''") + " ';");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('72EC709F-A390-4C19-B699-27A90E975247','10','其他入库','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('6C491CF7-85BC-49FC-8434-FEBDD273C526','12','销售退货','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('F5627C26-13A7-4D72-8560-8CAADCBC16BA','21','销售出库','-1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('1983BC2A-53A3-4893-874E-DBA2167B23E5','24','生产领料','-1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('44404A5C-BA81-46E1-9CEF-7964CE527244','28','委外领料','-1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('F86CCC8B-B65B-47DD-90BA-704AC9347565','29','其他出库','-1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('05F5AFD4-F472-48D1-A3D7-785C4E6C10E0','40','盘盈','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('59426095-1A8D-4E1B-AA4D-F23E266C40F6','41','调拨','0')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('2F6F72D0-3490-41DE-8FBB-399D33B5FF11','43','盘亏','-1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('7A605E1B-F0DA-4E4A-B80D-6B22304517CC','44','生产退库','-1')").Replace("'", "''") + " ';");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('B042A948-BDCC-48A0-9AE6-5E5F4592F054','45','外购退料','-1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('2FFEA753-1915-469A-9BE9-0886118C2BB3','46','委外退货','-1')").Replace("'", "''") + " ';");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('B49FE410-BC24-4409-AEE3-2F8D25B30187','47','委外退料','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('8D361FCB-395D-4779-975C-5C1475DE99B7','48','生产退料','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('FB6E7262-960A-4BD6-90E1-1A5A07121E32','71','采购订单','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('243CE4BE-B78D-4C6F-A0F0-6FD0822B9A7B','72','收料通知请检单','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('73A9411B-9DC5-4CB2-A054-3084F0DD6373','73','退料通知单','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('15798A03-290D-4E69-A4C3-B0A17B391065','81','销售订单','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('FD36F12E-FED0-4015-91AF-247BB3242D6C','82','退货通知(销售)','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('E43E1F6E-9C1B-4E11-A3D6-461F246D4A51','83','发货通知(销售)','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('F0945E46-6A16-44AD-9213-0F4358AD84F3','85','生产任务单','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('282026F9-83BC-4F5F-B680-CF9DE10B4EFD','88','生产投料单','-1')").Replace("'", "''") + " ';");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('DF348A28-591A-4561-9247-3F4AA1DB188A','551','任务单汇报/请检单','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('3A72C41C-8611-4D0A-BF5F-EFCC7B8FB19D','704','退货检验申请单','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('18177F6B-350D-4CB2-B116-AFA7EF158EB5','705','发货检验申请单','1')").Replace("'", "''") + "' ;");
                    strSql.AppendLine("execute immediate' " + ("insert into  SYS_TRANTYPE(FINTERID,FNUMBER,FNAME,FIOTYPE) values('E7447285-6966-4664-B655-6D510ECA9D33','1007105','委外订单','1')").Replace("'", "''") + "' ;");
                    break;
                case "SYS_STATUS":
                    // SYS_STATUS is emptied and refilled with the same eight rows as in the other
                    // dialects, with quotes written already doubled.
                    strSql.AppendLine("execute immediate ' delete from  SYS_STATUS '; ");
                    strSql.AppendLine("execute immediate ' insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values(''10'',10,''暂存'',1) '; ");
                    strSql.AppendLine("execute immediate ' insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values(''20'',20,''提交'',1) '; ");
                    strSql.AppendLine("execute immediate ' insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values(''30'',30,''确认'',1) '; ");
                    strSql.AppendLine("execute immediate ' insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values(''40'',40,''审核'',1) '; ");
                    strSql.AppendLine("execute immediate ' insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values(''50'',50,''复核'',1) '; ");
                    strSql.AppendLine("execute immediate ' insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values(''60'',60,''结案'',1) '; ");
                    strSql.AppendLine("execute immediate ' insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values(''70'',70,''关闭'',1) '; ");
                    strSql.AppendLine("execute immediate ' insert into  SYS_STATUS(FINTERID,FITEMID,FNAME,ISDEFAULT) values(''80'',80,''作废'',1) '; ");
                    break;
                case "SYS_ROLETYPE":

                    // Each role type is checked by FROLETYPE into num_col and inserted only when
                    // the count is 0.
                    strSql.AppendLine(string.Format(" select count(1) into num_col from SYS_ROLETYPE where FROLETYPE=0; "));
                    strSql.AppendLine(string.Format("if num_col =0 then "));
                    strSql.AppendLine(string.Format(" execute immediate ' insert into SYS_ROLETYPE(FROLETYPE,FROLENAME) values(0,''系统管理员'') '; "));
                    strSql.AppendLine(string.Format("end if; "));

                    strSql.AppendLine(string.Format(" select count(1) into num_col from SYS_ROLETYPE where FROLETYPE=1; "));
                    strSql.AppendLine(string.Format("if num_col =0 then "));
                    strSql.AppendLine(string.Format(" execute immediate ' insert into SYS_ROLETYPE(FROLETYPE,FROLENAME) values(1,''普通角色'') '; "));
                    strSql.AppendLine(string.Format("end if; "));

                    strSql.AppendLine(string.Format(" select count(1) into num_col from SYS_ROLETYPE where FROLETYPE=2; "));
                    strSql.AppendLine(string.Format("if num_col =0 then "));
                    strSql.AppendLine(string.Format(" execute immediate ' insert into SYS_ROLETYPE(FROLETYPE,FROLENAME) values(2,''开发角色'') '; "));
                    strSql.AppendLine(string.Format("end if; "));

                    break;

                case "SYS_USERROLE":

                    // The default roles SYS001 and SYS002 are inserted only when their FROLENUMBER
                    // is missing, and SYS_USERROLERELATION links them to Admin and TEST.
                    strSql.AppendLine(string.Format(" select count(1) into num_col from SYS_USERROLE where FROLENUMBER='SYS001'; "));
                    strSql.AppendLine(string.Format("if num_col =0 then "));
                    strSql.AppendLine(string.Format(" execute immediate ' insert into SYS_USERROLE(FINTERID,FROLENUMBER,FROLENAME,FROLETYPE,ISDEFAULT) values( ''1'',''SYS001'',''Administrators'',0,1 ) '; "));
                    strSql.AppendLine(string.Format("end if; "));

                    strSql.AppendLine(string.Format(" select count(1) into num_col from SYS_USERROLE where FROLENUMBER='SYS002'; "));
                    strSql.AppendLine(string.Format("if num_col =0 then "));
                    strSql.AppendLine(string.Format(" execute immediate ' insert into SYS_USERROLE(FINTERID,FROLENUMBER,FROLENAME,FROLETYPE,ISDEFAULT) values( ''2'',''SYS002'',''普通角色'',1,1 ) '; "));
                    strSql.AppendLine(string.Format("end if; "));

                    break;
                case "SYS_USERROLERELATION":
                    
                    strSql.AppendLine(string.Format(" select count(1) into num_col from SYS_USERROLERELATION where FROLEID='SYS001' and USER_ID ='Admin'; "));
                    strSql.AppendLine(string.Format("if num_col =0 then "));
                    strSql.AppendLine(string.Format(" execute immediate ' insert into SYS_USERROLERELATION(FROLEID,USER_ID) values( ''SYS001'',''Admin'' ) '; "));
                    strSql.AppendLine(string.Format("end if; "));

                    strSql.AppendLine(string.Format(" select count(1) into num_col from SYS_USERROLERELATION where FROLEID='SYS002' and USER_ID ='TEST'; "));
                    strSql.AppendLine(string.Format("if num_col =0 then "));
                    strSql.AppendLine(string.Format(" execute immediate ' insert into SYS_USERROLERELATION(FROLEID,USER_ID) values( ''SYS002'',''TEST'' ) '; "));
                    strSql.AppendLine(string.Format("end if; "));
                    break;

                // Inserts one rule-field row for SYSDATE when none exists, with FINTERID taken
                // from SYS_GUID(). The \r\n pieces only split the statement text across lines.
                case "T_BD_RULE_FIELD":
                    strSql.AppendLine(string.Format(" select count(1) into num_col from T_BD_RULE_FIELD where FFIELDCODE = 'SYSDATE'; "));
                    strSql.AppendLine(string.Format("if num_col =0 then "));
                    strSql.AppendLine(string.Format(" execute immediate ' INSERT INTO T_BD_RULE_FIELD  \r\n                                     (FFIELDNAME,FFIELDCODE,FFIELDDESC,FFIELDTABLECODE,FFIELDTABLEDESC,FFIELDTYPE,FISINTERID,FINTERID) VALUES  \r\n                                     ( ''系统日期'',''SYSDATE'',''系统日期'',''DUAL'',''系统表'',3,0,SYS_GUID() ) '; "));
                    strSql.AppendLine(string.Format("end if; "));
                    break;
            }
            return strSql.ToString();
        }
    }
}
