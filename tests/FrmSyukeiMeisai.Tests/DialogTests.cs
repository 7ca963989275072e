using System;
using System.IO;
using Xunit;

namespace FrmSyukeiMeisai.Tests
{
    public class DialogTests
    {
        private static void SeedEigyo()
        {
            Dialog.Seed(new[] { "EIGYO", "SYOHN" },
                "INSERT INTO EIGYO (KAISYA, YMD, TENPO, KYAKU1, KYAKU2) VALUES (1, 20260105, 1, 10, 1), (1, 20260106, 1, 20, 2), (1, 20260105, 2, 30, 3), (1, 20260210, 2, 99, 9), (2, 20260105, 1, 77, 7)",
                "INSERT INTO SYOHN (KAISYA, TENPO, CD, DELDATE, BUMON) VALUES (1, 1, 4900000000001, 0, 5)");
        }

        [Fact]
        public void BusinessDays_ByStoreAndDate_WithinThePeriod()
        {
            SeedEigyo();
            var form = Dialog.Form(56);
            form.Group(3, 1);
            form.Where(1, 20260101, 20260131);
            form.Measures(1, 2);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(3, form.gintRowCo);
            Assert.Equal(10m, table.Value("D56M01", "GTENPO", 1, "GDATE", 20260105));
            Assert.Equal(2m, table.Value("D56M02", "GTENPO", 1, "GDATE", 20260106));
            Assert.Equal(30m, table.Value("D56M01", "GTENPO", 2, "GDATE", 20260105));
            Assert.Null(table.Value("D56M01", "GTENPO", 2, "GDATE", 20260210));
        }

        [Fact]
        public void CancelButton_StopsAfterTheCurrentKind()
        {
            SeedEigyo();
            var form = Dialog.Form(56, 70);
            form.Group(3);
            form.Measures(1);
            var button = (System.Windows.Forms.Button)form.Controls["btnCancel"];
            button.TextChanged += (sender, e) =>
            {
                if (button.Text.EndsWith("(56)"))
                {
                    button.PerformClick();
                }
            };

            var table = form.Run();

            Assert.True(form.gblnCancel);
            Assert.True(table.Columns.Contains("D56M01"));
            Assert.False(table.Columns.Contains("D70M01"));
        }

        [Fact]
        public void FailingStatement_CancelsLogsAndLeavesNoRows()
        {
            SeedEigyo();
            File.Delete(clsCommDB.mclsCommDB.LogFile);
            var form = Dialog.Form(70);
            form.Measures(1);
            form.gParaヒント[0].strHinto = " NO_SUCH_COLUMN , ";

            var table = form.Run();

            Assert.True(form.gblnCancel);
            Assert.Equal(0, form.gintRowCo);
            Assert.Equal(0, table.Rows.Count);
            string log = File.ReadAllText(clsCommDB.mclsCommDB.LogFile);
            Assert.Contains(DateTime.Now.ToString("yyyy/MM/dd"), log);
            Assert.Contains("NO_SUCH_COLUMN , ", log);
        }

        // A time range beside the date range: business days have no time, and the date range still holds.
        [Fact]
        public void BusinessDays_DateRangeHolds_WithATimeRange()
        {
            SeedEigyo();
            var form = Dialog.Form(56);
            form.Group(3);
            form.Where(1, 20260101, 20260131);
            form.Where(2, 0, 120000);
            form.Measures(1);

            var table = form.Run();

            Assert.Equal(30m, table.Value("D56M01", "GTENPO", 1));
            Assert.Equal(30m, table.Value("D56M01", "GTENPO", 2));
        }

        // Department (6) first and the time zone (18) later: business days have neither, and neither breaks the statement.
        [Fact]
        public void BusinessDays_KeysWithoutAColumn_FirstAndLater()
        {
            SeedEigyo();
            var form = Dialog.Form(56);
            form.Group(6, 3, 18);
            form.Where(1, 20260101, 20260131);
            form.Measures(1);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(30m, table.Value("D56M01", "GTENPO", 1, "GBUMON", 0, "GTIMEZONE", 0));
            Assert.Equal(30m, table.Value("D56M01", "GTENPO", 2));
        }
    }
}
