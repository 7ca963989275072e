using System;
using System.Data;
using System.Linq;
using Frm集計明細;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FrmSyukeiMeisai.Tests
{
    /// <summary>Runs the dialog as a report program does, against the stand-in database (MATE, or $MATE_DB).</summary>
    internal static class Dialog
    {
        private static readonly string Database = Environment.GetEnvironmentVariable("MATE_DB") ?? "MATE";

        /// <summary>Empties the tables, then runs the given statements.</summary>
        public static void Seed(string[] tables, params string[] statements)
        {
            using (var connection = new MySqlConnection("Server=localhost;Port=3306;User ID=mate;Password=mate;Database=" + Database))
            {
                connection.Open();
                foreach (string sql in tables.Select(t => "DELETE FROM " + t).Concat(statements))
                {
                    using (var command = new MySqlCommand(sql, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>A form for company 1, store 1, terminal 1, fetching the given kinds, no key grouped.</summary>
        public static mFrm集計明細 Form(params int[] kinds)
        {
            var form = new mFrm集計明細
            {
                gstrIniオラクル = "Data Source=localhost:3306/" + Database + ";User ID=mate;Password=mate",
                gintIni会社 = 1,
                gintIni店舗 = 1,
                gintIni端末 = 1,
                gintDataTableNo = 1,
            };
            for (int key = 1; key < form.gPara基本.Length; key++)
            {
                form.gPara基本[key].intGroup = 99;
            }
            foreach (int kind in kinds)
            {
                form.gPara取得[kind].blnGetFlag = true;
            }
            return form;
        }

        /// <summary>Groups by the keys, in this order.</summary>
        public static void Group(this mFrm集計明細 form, params int[] keys)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                form.gPara基本[keys[i]].intGroup = i;
            }
        }

        public static void Where(this mFrm集計明細 form, int key, long from, long to)
        {
            form.gPara基本[key].blnWhereFlag = true;
            form.gPara基本[key].lngFrom = from;
            form.gPara基本[key].lngTo = to;
        }

        public static void Measures(this mFrm集計明細 form, params int[] measures)
        {
            foreach (int measure in measures)
            {
                form.gPara明細[measure].blnGetFlag = true;
            }
        }

        /// <summary>Shows the dialog; it fetches, closes itself, and leaves its rows in gudtOutTable_1.</summary>
        public static DataTable Run(this mFrm集計明細 form)
        {
            form.ShowDialog();
            return form.gudtOutTable_1;
        }

        /// <summary>The value of column in the row whose key columns have the given values (null when there is no such row).</summary>
        public static decimal? Value(this DataTable table, string column, params object[] keyColumnsAndValues)
        {
            foreach (DataRow row in table.Rows)
            {
                bool match = true;
                for (int i = 0; i < keyColumnsAndValues.Length; i += 2)
                {
                    object cell = row[(string)keyColumnsAndValues[i]];
                    object wanted = keyColumnsAndValues[i + 1];
                    match &= wanted is string text ? Convert.ToString(cell).Trim() == text : Convert.ToDecimal(cell) == Convert.ToDecimal(wanted);
                }
                if (match && row[column] != DBNull.Value)
                {
                    return Convert.ToDecimal(row[column]);
                }
            }
            return null;
        }
    }
}
