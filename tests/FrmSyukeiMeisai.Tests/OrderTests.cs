using Xunit;

namespace FrmSyukeiMeisai.Tests
{
    /// <summary>Orders (65, 66 on HACYU) and the purchases, transfers and sales for ordering (33-37, 61, 62).</summary>
    public class OrderTests
    {
        private static void SeedOrders()
        {
            Dialog.Seed(new[] { "HACYU", "BUMON", "SYOHN" },
                "INSERT INTO HACYU (KAISYA, DELDATE, TENPO, JAN, BUMON, HINKUBN2, NDATE, NDATE1, SIENDDATE, KOSU, DKIN) VALUES " +
                "(1, 0, 1, 11, 5, 1, 20260105, 20260210, 0, 2, 100), (1, 0, 1, 12, 5, 1, 20260110, 20260112, 20260115, 3, 100), " +
                "(1, 0, 2, 13, 6, 2, 20260120, 20260125, 0, 5, 100), (1, 0, 2, 14, 7, 2, 20260203, 20260120, 0, 7, 100), " +
                "(1, 20260101, 1, 11, 5, 1, 20260105, 20260105, 0, 100, 100), (2, 0, 1, 11, 5, 1, 20260105, 20260105, 0, 1000, 100)");
        }

        [Theory]
        [InlineData(66, 0, false, 5, 5)]
        [InlineData(66, 1, false, 3, 12)]
        [InlineData(66, 0, true, 2, 5)]
        [InlineData(65, 0, false, 3, null)]
        [InlineData(65, 1, true, 3, null)]
        public void Orders_ByStore_OnTheDateHTypePicks_ReceivedOrNot(int kind, int hType, bool notReceivedOnly, int store1, int? store2)
        {
            SeedOrders();
            var form = Dialog.Form(kind);
            form.Group(3);
            form.Where(1, 20260101, 20260131);
            form.gintH_Type = hType;
            form.gblnSIEndDate = notReceivedOnly;
            form.Measures(1, 2);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal((decimal)store1, table.Value($"D{kind}M01", "GTENPO", 1));
            Assert.Equal(store1 * 100m, table.Value($"D{kind}M02", "GTENPO", 1));
            Assert.Equal((decimal?)store2, table.Value($"D{kind}M01", "GTENPO", 2));
        }

        // The TANAKAN restriction an earlier kind (23) made must not carry over to the orders.
        [Fact]
        public void Orders_AfterARestrictedKind_KeepTheirRows()
        {
            SeedOrders();
            Dialog.Seed(new[] { "URTZM", "TANAKAN" });
            var form = Dialog.Form(23, 66);
            form.gblnTanaFlag = true;
            form.Group(3);
            form.Where(1, 20260101, 20260131);
            form.Measures(1);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(5m, table.Value("D66M01", "GTENPO", 1));
        }

        [Fact]
        public void OrderWhere_OwnKeyCommonKeyAndDepartmentFlags()
        {
            SeedOrders();
            Dialog.Seed(new string[0], "INSERT INTO BUMON (KAISYA, CD, ZKUBN) VALUES (1, 5, 0), (1, 7, 2)",
                "INSERT INTO HACYU (KAISYA, TENPO, JAN, BUMON, HINKUBN2, NDATE, KOSU) VALUES (1, 2, 15, 6, 2, 20260120, 50)");
            var form = Dialog.Form(66);
            form.Group(6);
            form.Where(30, 2, 2);
            form.Where(10, 13, 14);
            form.gblnBumonZkubnNot2 = true;
            form.Measures(1);

            var table = form.Run();

            Assert.Equal(1, form.gintRowCo);
            Assert.Equal(5m, table.Value("D66M01", "GBUMON", 6));
        }

        /// <summary>Lines of every KUBN in the table: store 1 quantity 1, 2, 4, 8, 16, 32, 64 for KUBN 1, 2, 3, 4, 11, 12, 51 (and a February one); store 2 KUBN 1, 4, 12.</summary>
        private static void SeedLines(string table)
        {
            Dialog.Seed(new[] { table },
                $"INSERT INTO {table} (KAISYA, TENPO, JAN, S_DATE, KUBN, KOSU) VALUES " +
                "(1, 1, 11, 20260105, 1, 1), (1, 1, 11, 20260105, 2, 2), (1, 1, 11, 20260106, 3, 4), (1, 1, 11, 20260107, 4, 8), " +
                "(1, 1, 11, 20260108, 11, 16), (1, 1, 11, 20260109, 12, 32), (1, 1, 11, 20260110, 51, 64), (1, 1, 11, 20260205, 4, 128), " +
                "(1, 2, 11, 20260115, 1, 1000), (1, 2, 11, 20260116, 4, 8000), (1, 2, 11, 20260131, 12, 32000), (2, 1, 11, 20260105, 4, 256)");
        }

        private static void AssertByStore(string table, int kind, int store1, int store2)
        {
            SeedLines(table);
            var form = Dialog.Form(kind);
            form.Group(3);
            form.Where(1, 20260101, 20260131);
            form.Measures(1);

            var result = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(2, form.gintRowCo);
            Assert.Equal((decimal)store1, result.Value($"D{kind}M01", "GTENPO", 1));
            Assert.Equal((decimal)store2, result.Value($"D{kind}M01", "GTENPO", 2));
        }

        [Theory]
        [InlineData(33, 8, 8000)]
        [InlineData(34, 51, 33000)]
        public void PurchasesForOrdering_SplitAs7And8_OverThePeriod(int kind, int store1, int store2)
        {
            AssertByStore("SITZM", kind, store1, store2);
        }

        [Theory]
        [InlineData(35, 127, 41000)]
        [InlineData(61, 15, 9000)]
        [InlineData(62, 112, 32000)]
        public void TransfersForOrdering_SplitAs10And59And60_OverThePeriod(int kind, int store1, int store2)
        {
            AssertByStore("IDOTZ", kind, store1, store2);
        }

        [Theory]
        [InlineData(36, 17, 1000)]
        [InlineData(37, 34, 32000)]
        public void SalesForOrdering_SplitAs11And12_OverThePeriod(int kind, int store1, int store2)
        {
            AssertByStore("URTZM", kind, store1, store2);
        }

        // A key without a GROUP BY column first (17) and the time zone (18) later: neither leaves a bare comma.
        [Fact]
        public void Orders_KeysWithoutAColumn_FirstAndLater()
        {
            SeedOrders();
            var form = Dialog.Form(66);
            form.Group(17, 3, 18);
            form.Where(1, 20260101, 20260131);
            form.Measures(1);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(5m, table.Value("D66M01", "GTENPO", 1, "GTIMEZONE", 0));
            Assert.Equal(5m, table.Value("D66M01", "GTENPO", 2));
        }
    }
}
