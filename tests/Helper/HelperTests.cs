/*
 * The helpers under test build SQL paging text for several backends and write amounts in Chinese
 * currency capitals. Others compute week bounds, copy properties, build enum binding sources,
 * compare rows, round-trip a DataSet through JSON, parse parameter specs and edit permission
 * bitmaps. Each test calls a helper directly and checks exact output. The mail test runs a minimal
 * SMTP server on a loopback port in a background task and asserts on the transcript it records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using TORBELOR.WPF.Helper;
using Xunit;

namespace TORBELOR.Tests.Helper
{
    public class HelperTests
    {
        /// <summary>
        /// Description gives the display name (Opened shows as Open), and Browsable(false) keeps
        /// Hidden out of the enum data source.
        /// </summary>
        private enum State
        {
            [Description("Open")] Opened,
            [Browsable(false)] Hidden,
            Closed
        }

        [Fact]
        public void GetLastSqlLimitsAfterSortingOnEachBackend()
        {
            const string sql = "SELECT * FROM T";
            // Arguments are backend, inner query, row limit, filter and sort column; the query is
            // wrapped as subquery a so the filter and ordering apply to its result.
            string ms = PublicFunction.GetLastSQL(Backend.MsSql, sql, 10, "X=1", "ID");
            Assert.Equal(" select top 10 * from \r\n (SELECT * FROM T) as a  where X=1 order by  ID", ms);

            string my = PublicFunction.GetLastSQL(Backend.MySql, sql, 10, "X=1", "ID");
            Assert.EndsWith("where X=1 order by  ID  limit 0, 10 ", my);

            // ROWNUM is assigned before ORDER BY at the same query level, so sorting happens
            // inside and the limit outside; this keeps the first ten of the sorted rows.
            string ora = PublicFunction.GetLastSQL(Backend.Oracle, sql, 10, "X=1", "ID");
            Assert.Equal(" select * from ( select * from \r\n (SELECT * FROM T) a  where ( X=1 ) order by  ID) b where ROWNUM<=10 ", ora);
            Assert.Equal(" select * from ( select * from \r\n (SELECT * FROM T) a ) b where ROWNUM<=5 ",
                PublicFunction.GetLastSQL(Backend.Oracle, sql, 5));

            // No row limit: neither TOP, LIMIT nor ROWNUM.
            Assert.Equal(" select * from \r\n (SELECT * FROM T) a  order by ID", PublicFunction.GetLastSQL(Backend.Oracle, sql, 0, "", "ID"));
        }

        [Fact]
        public void NumTransWritesRmbCapitals()
        {
            // In these cases, 1005.3 writes a single zero character for the skipped hundreds and
            // tens, and 100010000 writes one zero between its two groups. Whole amounts end with
            // the whole marker, which is left off when jiao or fen follow. 0.56 drops the yuan
            // part, but 0 still writes zero yuan.
            Assert.Equal("壹佰元整", PublicFunction.NumTrans(100m));
            Assert.Equal("壹拾万元整", PublicFunction.NumTrans(100000m));
            Assert.Equal("壹仟零伍元叁角", PublicFunction.NumTrans(1005.3m));
            Assert.Equal("壹亿零壹万元整", PublicFunction.NumTrans(100010000m));
            Assert.Equal("壹拾元伍角", PublicFunction.NumTrans(10.5m));
            Assert.Equal("伍角陆分", PublicFunction.NumTrans(0.56m));
            Assert.Equal("零元整", PublicFunction.NumTrans(0m));
            Assert.Equal("壹仟零伍元零柒分", PublicFunction.NumTrans(1005.07m));
            Assert.Equal("柒分", PublicFunction.NumTrans(0.07m));
            // More than two decimals are rounded to the fen.
            Assert.Equal("壹拾贰元叁角伍分", PublicFunction.NumTrans(12.345m));
        }

        [Fact]
        public void WeekBoundsAreDatesOfTheSameWeek()
        {
            // The bounds are expected at midnight, so the time of day is dropped; Monday starts
            // the week and either Saturday or Sunday ends it.
            var wednesday = new DateTime(2024, 5, 15, 14, 30, 0);
            Assert.Equal(new DateTime(2024, 5, 13), PublicFunction.GetWeekFirstDayMon(wednesday));
            Assert.Equal(new DateTime(2024, 5, 18), PublicFunction.GetWeekLastDaySat(wednesday));
            Assert.Equal(new DateTime(2024, 5, 19), PublicFunction.GetWeekLastDaySun(wednesday));
        }

        private class Source
        {
            public string Name { get; set; }
            public int Total => 5;
            public string Code { get; set; }
        }

        private class Target
        {
            public string Name { get; set; }
            public int Total { get; set; }
            public string Code => "fixed";
        }

        [Fact]
        public void CopyToExCopiesReadablePropertiesIntoWritableOnes()
        {
            var target = new Target();
            // Total is read-only on Source but writable on Target, so it is copied; Code is
            // read-only on Target, which keeps its fixed value.
            new Source { Name = "Bolt", Code = "B1" }.CopyToEx(target);
            Assert.Equal("Bolt", target.Name);
            Assert.Equal(5, target.Total);
            Assert.Equal("fixed", target.Code);
        }

        [Fact]
        public void EnumDataSourceListsBrowsableMembersAndNullEntry()
        {
            var source = new EnumDataSource { EnumType = typeof(State) };
            var items = source.Cast<EnumMemberViewModel>().ToList();
            Assert.Equal(new[] { "Open", "Closed" }, items.Select(i => i.DisplayName));
            Assert.Equal(State.Opened, items[0].Value);

            // For a nullable enum, an entry named "null" with a null value follows the two
            // browsable members, making three.
            var nullable = EnumDataSource.FromType(typeof(State?)).ToList();
            Assert.Equal(3, nullable.Count);
            Assert.Null(nullable[2].Value);
            Assert.Equal("null", nullable[2].Name);

            Assert.Throws<ArgumentException>(() => source.EnumType = typeof(int));
        }

        [Fact]
        public void CompareRowReportsChangedColumns()
        {
            DataTable a = Table(typeof(decimal));
            DataTable b = Table(typeof(decimal));
            a.Rows.Add(1, "Bolt", 5m, DBNull.Value);
            b.Rows.Add(1, "Nut", 7m, DBNull.Value);

            // CompareRow returns true when any listed column differs. It fills diffs with the old
            // and new text of each changed column in list order, and ID and NOTE (both DBNull)
            // stay out because they are equal.
            bool different = DataRowMethod.CompareRow(a.Rows[0], b.Rows[0], new List<string> { "QTY", "NAME", "ID", "NOTE" }, out var diffs);
            Assert.True(different);
            Assert.Equal(new[] { "QTY", "NAME" }, diffs.Keys);
            Assert.Equal(new[] { "5", "7" }, diffs["QTY"]);
            Assert.Equal(new[] { "Bolt", "Nut" }, diffs["NAME"]);

            // Same text but another column type counts as a change; unlisted columns are not compared.
            DataTable c = Table(typeof(string));
            c.Rows.Add(1, "Nut", "5", "x");
            Assert.True(DataRowMethod.CompareRow(a.Rows[0], c.Rows[0], new List<string> { "QTY", "ID" }, out diffs));
            Assert.Equal(new[] { "QTY" }, diffs.Keys);
            Assert.False(DataRowMethod.CompareRow(a.Rows[0], c.Rows[0], new List<string> { "ID" }, out diffs));
        }

        private static DataTable Table(Type qtyType)
        {
            var t = new DataTable("T");
            t.Columns.Add("ID", typeof(int));
            t.Columns.Add("NAME", typeof(string));
            t.Columns.Add("QTY", qtyType);
            t.Columns.Add("NOTE", typeof(string));
            return t;
        }

        [Fact]
        public void DataSetSurvivesJsonRoundTrip()
        {
            var ds = new DataSet();
            DataTable t = ds.Tables.Add("Orders");
            t.Columns.Add("ID", typeof(int));
            t.Columns.Add("NAME", typeof(string));
            t.Rows.Add(1, "工单 A");
            t.Rows.Add(2, null);

            // ID is read through Convert.ToInt64 so the test doesn't rely on the column type
            // surviving the round trip, only the value; a null name must come back as DBNull.
            DataSet back = ds.ToJson().ToDataSet();
            DataTable r = back.Tables["Orders"];
            Assert.Equal(2, r.Rows.Count);
            Assert.Equal(1L, Convert.ToInt64(r.Rows[0]["ID"]));
            Assert.Equal("工单 A", r.Rows[0]["NAME"]);
            Assert.Equal(DBNull.Value, r.Rows[1]["NAME"]);
        }

        [Fact]
        public void TagParasParsesNameTypeAndDefault()
        {
            // The spec is name, type letter and default, split by commas; N gives a decimal
            // default that ParValue starts from as well.
            var qty = new tagParas("Qty,N,5");
            Assert.Equal("Qty", qty.Name);
            Assert.Equal(tagParType.Number, qty.pType);
            Assert.Equal(5m, qty.DefaultValue);
            Assert.Equal(5m, qty.ParValue);

            // The type letter is matched without regard to case. For Logic, y reads as true and 1
            // as false, and an unparsable number default becomes 0.
            var flag = new tagParas("Flag,l,y");
            Assert.Equal(tagParType.Logic, flag.pType);
            Assert.Equal(true, flag.DefaultValue);
            Assert.Equal(false, new tagParas("Flag,L,1").DefaultValue);
            Assert.Equal(0m, new tagParas("Qty,N,abc").DefaultValue);
            Assert.Equal("", new tagParas("Name,C").DefaultValue);

            // An empty spec gives String type with a null default, whereas "Name,C" with no
            // default gives an empty string.
            var empty = new tagParas("");
            Assert.Equal("", empty.Name);
            Assert.Equal(tagParType.String, empty.pType);
            Assert.Null(empty.DefaultValue);
        }

        [Fact]
        public void PermissionBitmapsSetClearAndCheck()
        {
            // Setting bits 3 and 10 on an empty array yields a 128-byte map; each call returns the
            // map, so the result is reassigned.
            byte[] map = PublicFunction.StdLongSet(new byte[0], 3);
            map = PublicFunction.StdLongSet(map, 10);
            Assert.Equal(128, map.Length);
            Assert.True(PublicFunction.StdLongCheck(map, 3));
            Assert.True(PublicFunction.StdLongCheck(map, 10));
            Assert.False(PublicFunction.StdLongCheck(map, 11));

            map = PublicFunction.StdLongClear(map, 10);
            Assert.False(PublicFunction.StdLongCheck(map, 10));
            Assert.True(PublicFunction.StdLongCheck(map, 3));

            byte[] both = PublicFunction.AddLong(map, PublicFunction.StdLongSet(new byte[0], 20));
            Assert.True(PublicFunction.StdLongCheck(both, 3) && PublicFunction.StdLongCheck(both, 20));

            // A negative bit is neither set nor found.
            Assert.Equal(map, PublicFunction.StdLongSet(map, -1));
            Assert.False(PublicFunction.StdLongCheck(map, -1));
        }

        [Fact]
        public async Task SendMailDeliversToSmtpServer()
        {
            // Port 0 lets the system pick a free port, read back from LocalEndpoint after Start.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task<string> server = Task.Run(() => ServeOneMail(listener));
            try
            {
                // Recipients are split on semicolons, with a trailing one allowed, and the
                // attachment path doesn't exist; the log must still hold the mail, without the
                // attachment.
                PublicFunction.SendMailByPlainFormat("a@example.com;b@example.com;", "Hello", "Report 7",
                    Path.Combine(Path.GetTempPath(), "no-such-attachment.txt"), "erp@example.com", "user", "pwd", "127.0.0.1", port);
                // The ten-second delay bounds the wait: if it wins, Assert.Same fails instead of
                // the test hanging.
                Assert.Same(server, await Task.WhenAny(server, Task.Delay(10000)));
            }
            finally
            {
                listener.Stop();
            }
            string log = await server;
            Assert.Contains("MAIL FROM:<erp@example.com>", log);
            Assert.Contains("RCPT TO:<a@example.com>", log);
            Assert.Contains("RCPT TO:<b@example.com>", log);
            Assert.Contains("Subject: Report 7", log);
            Assert.DoesNotContain("attachment", log);
        }

        // A minimal SMTP server: accepts every command and returns the whole conversation.
        private static string ServeOneMail(TcpListener listener)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                // The timeout keeps ReadLine from blocking for good if the client stops sending.
                client.ReceiveTimeout = 10000;
                NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                var log = new StringBuilder();
                // The 220 greeting goes first because an SMTP client waits for it before sending
                // EHLO.
                writer.WriteLine("220 localhost");
                bool inData = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    log.AppendLine(line);
                    if (inData)
                    {
                        // Inside DATA, lines are only logged until a lone dot, which ends the
                        // message and gets the 250 reply.
                        if (line == ".") { inData = false; writer.WriteLine("250 queued"); }
                        continue;
                    }
                    // Only the first word picks the reply; QUIT gets 221 and ends the loop, and
                    // any command other than EHLO, DATA or QUIT gets 250 OK.
                    string verb = line.Split(' ')[0].ToUpperInvariant();
                    if (verb == "EHLO") writer.WriteLine("250 localhost");
                    else if (verb == "DATA") { inData = true; writer.WriteLine("354 go on"); }
                    else if (verb == "QUIT") { writer.WriteLine("221 bye"); break; }
                    else writer.WriteLine("250 OK");
                }
                return log.ToString();
            }
        }
    }
}
