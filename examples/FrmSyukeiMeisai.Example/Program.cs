// A report program's use of the dialog: sales (kind 23) by store and department for January 2026.
using System;
using System.Data;
using System.Data.OracleClient;
using Frm集計明細;

internal static class Program
{
    /// <summary>
    /// One connection string serves both the seeding below and the dialog, which receives it
    /// through gstrIniオラクル.
    /// </summary>
    private const string Oracle = "Data Source=localhost:3306/MATE;User ID=mate;Password=mate";

    [STAThread]
    private static void Main()
    {
        // Seeding runs before ShowDialog, so the rows are in the table before the form is shown.
        LoadSampleRows();

        // Company 1 matches the KAISYA value of every sample row.
        var form = new mFrm集計明細 { gstrIniオラクル = Oracle, gintIni会社 = 1, gintIni店舗 = 1, gintIni端末 = 1, gintDataTableNo = 1 };
        // Starts at 1 because the parameter arrays are used from index 1. Every key is first set
        // to 99, not grouped, so only the keys chosen below group the result.
        for (int key = 1; key < form.gPara基本.Length; key++)
        {
            form.gPara基本[key].intGroup = 99;
        }
        // Store is grouped first (0) and department second (1).
        form.gPara基本[3].intGroup = 0;                        // store
        form.gPara基本[6].intGroup = 1;                        // department
        form.gPara基本[1].blnWhereFlag = true;                 // date range
        form.gPara基本[1].lngFrom = 20260101;
        form.gPara基本[1].lngTo = 20260131;
        // The printed columns D23M01 and D23M03 pair kind 23 with measures 1 and 3.
        form.gPara取得[23].blnGetFlag = true;                  // sales
        form.gPara明細[1].blnGetFlag = true;                   // quantity
        form.gPara明細[3].blnGetFlag = true;                   // amount
        form.ShowDialog();

        Console.WriteLine("cancelled: " + form.gblnCancel + ", rows: " + form.gintRowCo);
        Console.WriteLine("GTENPO GBUMON  D23M01(qty)  D23M03(amount)");
        // An empty filter takes every row, and the second argument sorts them by store, then
        // department.
        foreach (DataRow row in form.gudtOutTable_1.Select("", "GTENPO, GBUMON"))
        {
            Console.WriteLine($"{row["GTENPO"],6} {row["GBUMON"],6} {row["D23M01"],12} {row["D23M03"],15}");
        }
    }

    /// <summary>Sample sales lines: two stores, two departments, one line outside January.</summary>
    private static void LoadSampleRows()
    {
        var connection = new OracleConnection { ConnectionString = Oracle };
        connection.Open();
        // One row a statement: Oracle takes no list of rows after VALUES.
        const string Insert = "INSERT INTO URTZM (KAISYA, DELDATE, TENPO, S_DATE, JAN, BUMON, KUBN, MKUBN, KOSU, UKEI) VALUES ";
        // The DELETE comes first so that running the program again does not add the same lines
        // twice.
        string[] statements =
        {
            "DELETE FROM URTZM",
            Insert + "(1, 0, 1, 20260105, 4900000000001, 10, 1, 0, 2, 600)",
            Insert + "(1, 0, 1, 20260106, 4900000000001, 10, 1, 0, 1, 300)",
            Insert + "(1, 0, 1, 20260107, 4900000000002, 20, 1, 0, 5, 1000)",
            Insert + "(1, 0, 2, 20260110, 4900000000001, 10, 1, 0, 3, 900)",
            Insert + "(1, 0, 2, 20260203, 4900000000001, 10, 1, 0, 9, 2700)",
        };
        foreach (string sql in statements)
        {
            var command = new OracleCommand { Connection = connection, CommandText = sql };
            command.ExecuteReader().Close();
        }
        connection.Close();
    }
}
