/*
 * Xunit tests seed the stock table ZAITZ and the count table TNATZ through Dialog.Seed, build a
 * form with Dialog.Form, set its grouping keys, filters and measures, run it and check the summed
 * cells of the returned table. Each test calls a seed method first and then calls Group, Where,
 * Measures and Run in that order. Every expected figure follows from the seeded rows: rows of
 * company 2 and rows with DELDATE 1 never reach an expected sum, and neither does the stock row
 * with MKUBN 2.
 */
using Xunit;

namespace FrmSyukeiMeisai.Tests
{
    public class StockTests
    {
        /// <summary>
        /// Stock row columns in order: company, store, date, JAN, department, MKUBN, DELDATE, then
        /// quantity KOSU and the amounts DKEI and UKEI, which measures 2 and 3 read.
        /// </summary>
        private const string Zaitz = "INSERT INTO ZAITZ (KAISYA, TENPO, S_DATE, JAN, BUMON, MKUBN, DELDATE, KOSU, DKEI, UKEI) VALUES ";

        // Stock rows of store 1 on six dates, of store 2 on three; store 3 has none. Inventories (TANRI) of store 1 on
        // 20251231 and 20260110 (20260131 deleted), of store 2 on 20260110 and on the period's first day 20260201.
        private static void SeedStock()
        {
            Dialog.Seed(new[] { "TENPO", "TANRI", "ZAITZ", "BUMON" },
                "INSERT INTO TENPO (KAISYA, CD) VALUES (1, 1), (1, 2), (1, 3)",
                "INSERT INTO TANRI (KAISYA, CD, TAN_DATE, DELDATE) VALUES (1, 1, 20251231, 0), (1, 1, 20260110, 0), (1, 1, 20260131, 1), (1, 2, 20260110, 0), (1, 2, 20260201, 0)",
                Zaitz + "(1, 1, 20251231, 11, 5, 0, 0, 1, 1, 1), (1, 1, 20260110, 11, 5, 0, 0, 10, 100, 150), (1, 1, 20260110, 12, 6, 0, 0, 20, 200, 250)," +
                " (1, 1, 20260110, 13, 7, 0, 0, 40, 400, 450), (1, 1, 20260131, 11, 5, 0, 0, 100, 0, 0), (1, 1, 20260210, 11, 5, 0, 0, 300, 0, 0)," +
                " (1, 1, 20260228, 11, 5, 0, 0, 1000, 0, 0), (1, 1, 20260305, 11, 5, 0, 1, 5000, 0, 0), (1, 1, 20260110, 11, 5, 2, 0, 7, 0, 0)," +
                " (1, 2, 20260110, 11, 5, 0, 0, 2, 20, 30), (1, 2, 20260201, 11, 5, 0, 0, 3, 0, 0), (1, 2, 20260215, 11, 5, 0, 0, 4, 0, 0), (2, 1, 20260301, 11, 5, 0, 0, 9, 0, 0)");
        }

        // 1: last inventory before the period's start; 3: latest stock date; 4: latest on or before the period's end; 5: latest before its start.
        [Theory]
        [InlineData(1, 70, 2)]
        [InlineData(3, 1000, 4)]
        [InlineData(4, 300, 4)]
        [InlineData(5, 100, 2)]
        public void StockFigure_TakesEachStoresDate(int kind, int store1, int store2)
        {
            SeedStock();
            var form = Dialog.Form(kind);
            form.Group(3);
            form.Where(1, 20260201, 20260215);
            form.Measures(1);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            // Store 3 has a TENPO row but no stock, so only stores 1 and 2 make rows.
            Assert.Equal(2, form.gintRowCo);
            // A figure's column is D, the two-digit kind, M and the measure number, so kind 3 with
            // measure 1 reads D03M01.
            string column = "D" + kind.ToString("00") + "M01";
            // Kind 1: store 1's inventory on 20260131 is deleted, so 20260110 is the last one
            // before 20260201, giving 10 + 20 + 40 = 70 without the MKUBN 2 row of 7. Kind 3: the
            // deleted 20260305 row is skipped, so 20260228 gives 1000. Kind 4 gives 300 from
            // 20260210, and kind 5 gives 100 from 20260131.
            Assert.Equal(store1, table.Value(column, "GTENPO", 1));
            Assert.Equal(store2, table.Value(column, "GTENPO", 2));
        }

        [Fact]
        public void StockAtTheLastInventory_ByStoreAndDepartment_FiltersTheStockRows()
        {
            SeedStock();
            // Departments 5 and 6 fall in group 50 and department 7 in group 70.
            Dialog.Seed(new string[0], "INSERT INTO BUMON (KAISYA, CD, GRUP) VALUES (1, 5, 50), (1, 6, 50), (1, 7, 70)");
            var form = Dialog.Form(1);
            form.Group(3, 5);
            form.Where(1, 20260201, 20260215);
            form.Where(6, 5, 6);
            // Measures 1, 2 and 3 fill columns M01, M02 and M03.
            form.Measures(1, 2, 3);

            var table = form.Run();

            Assert.Equal(2, form.gintRowCo);
            // The department filter 5 to 6 keeps JAN 11 and JAN 12 on 20260110 and drops JAN 13.
            // Quantity is 10 + 20 = 30, DKEI is 100 + 200 = 300 and UKEI is 150 + 250 = 400, all
            // under group 50.
            Assert.Equal(30m, table.Value("D01M01", "GTENPO", 1, "GBUNRI", 50));
            Assert.Equal(300m, table.Value("D01M02", "GTENPO", 1, "GBUNRI", 50));
            Assert.Equal(400m, table.Value("D01M03", "GTENPO", 1, "GBUNRI", 50));
            // Group 70 gets no cell because the filter removed its only row.
            Assert.Null(table.Value("D01M01", "GTENPO", 1, "GBUNRI", 70));
            // Store 2's single row on 20260110 carries UKEI 30.
            Assert.Equal(30m, table.Value("D01M03", "GTENPO", 2, "GBUNRI", 50));
        }

        // The stock rows' own keys: 30 on the product master (D.HINKUBN2 of JAN 11 in store 1), 31 on A.CYOUAI (JAN 12).
        [Theory]
        [InlineData(30, 3, 10)]
        [InlineData(31, 4, 20)]
        public void Stock_FiltersOnItsOwnKeys(int key, int value, int store1)
        {
            SeedStock();
            // Only store 1's JAN 11 has a product master row, so key 30 with value 3 keeps its 10.
            // The update gives only JAN 12 a CYOUAI of 4, so key 31 keeps 20.
            Dialog.Seed(new[] { "SYOHN" }, "INSERT INTO SYOHN (KAISYA, TENPO, CD, DELDATE, HINKUBN2) VALUES (1, 1, 11, 0, 3)", "UPDATE ZAITZ SET CYOUAI = 4 WHERE JAN = 12");
            var form = Dialog.Form(1);
            form.Group(3);
            form.Where(1, 20260201, 20260215);
            form.Where(key, value, value);
            form.Measures(1);

            var table = form.Run();

            // Store 2 has neither a product row nor a JAN 12 row, so either filter leaves only
            // store 1.
            Assert.Equal(1, form.gintRowCo);
            Assert.Equal(store1, table.Value("D01M01", "GTENPO", 1));
        }

        /// <summary>
        /// Count row columns in order: company, store, shelf TANA, JAN, department, date, time,
        /// KUBN, error flag TNAERR, MKUBN, DELDATE, quantity.
        /// </summary>
        private const string Tnatz = "INSERT INTO TNATZ (KAISYA, TENPO, TANA, JAN, BUMON, SDATE, STIME, KUBN, TNAERR, MKUBN, DELDATE, KOSU) VALUES ";

        // Shelf 1 of store 1 counted twice (5, then 7), shelf 2 once (3); a count in error; store 2 counted in and after the period, and a KUBN 2 row.
        private static void SeedCounts()
        {
            Dialog.Seed(new[] { "TNATZ" },
                Tnatz + "(1, 1, 1, 11, 5, 20260105, 100000, 1, 0, 0, 0, 5), (1, 1, 1, 11, 5, 20260106, 90000, 1, 0, 0, 0, 7), (1, 1, 2, 11, 5, 20260107, 90000, 1, 0, 0, 0, 3)," +
                " (1, 1, 1, 12, 5, 20260108, 90000, 1, 1, 0, 0, 99), (1, 2, 1, 11, 5, 20260105, 90000, 1, 0, 0, 0, 4), (1, 2, 1, 11, 5, 20260301, 90000, 1, 0, 0, 0, 50)," +
                " (1, 2, 1, 11, 5, 20260106, 90000, 2, 0, 0, 0, 8), (1, 1, 1, 11, 5, 20260107, 90000, 1, 0, 0, 1, 1000), (2, 1, 1, 11, 5, 20260107, 90000, 1, 0, 0, 0, 2000)");
        }

        [Fact]
        public void InventoryCounts_InThePeriod_SplitByStatus()
        {
            SeedCounts();
            var form = Dialog.Form(31, 63);
            form.Group(3);
            form.Where(1, 20260101, 20260131);
            // Key 16 is the shelf, shown as GTANA when grouped. The range 1 to 1 drops store 1's
            // shelf 2 count of 3.
            form.Where(16, 1, 1);
            form.Measures(1);

            var table = form.Run();

            Assert.Equal(4, form.gintRowCo);
            // Store 1 sums its valid shelf 1 counts, 5 + 7 = 12, without the deleted 1000 or the
            // TNAERR row. Store 2 gets 4, because its 50 is dated after 20260131 and its 8 has
            // KUBN 2.
            Assert.Equal(12m, table.Value("D31M01", "GTENPO", 1));
            Assert.Equal(4m, table.Value("D31M01", "GTENPO", 2));
            // Figure 63 picks up the rows left out of 31: store 1's TNAERR count of 99 and store
            // 2's KUBN 2 count of 8.
            Assert.Equal(99m, table.Value("D63M01", "GTENPO", 1));
            Assert.Equal(8m, table.Value("D63M01", "GTENPO", 2));
        }

        // The last valid count of each shelf and JAN within the period wins; store 2's count after the period does not hide the one in it.
        [Fact]
        // Grouped by store group (36) too, whose TENPO join must land in the outer query.
        public void LastInventoryCount_ByStoreAndShelf_TheLastCountWins()
        {
            SeedCounts();
            var form = Dialog.Form(32);
            form.Group(3, 16, 36);
            form.Where(1, 20260101, 20260131);
            form.Measures(1);

            var table = form.Run();

            Assert.Equal(3, form.gintRowCo);
            // Store 1 shelf 1 was counted on 20260105 and 20260106, so 7 wins even though the
            // earlier count has the later time, 100000. The deleted 1000 on 20260107 would
            // otherwise have won.
            Assert.Equal(7m, table.Value("D32M01", "GTENPO", 1, "GTANA", 1));
            Assert.Equal(3m, table.Value("D32M01", "GTENPO", 1, "GTANA", 2));
            // Store 2's 50 on 20260301 lies after the period, so its 4 on 20260105 stays the last
            // count.
            Assert.Equal(4m, table.Value("D32M01", "GTENPO", 2, "GTANA", 1));
        }

        // Key 2 filters A.STIME: store 1 shelf 1's count at 100000 and store 2 shelf 2's last count at 120000 are left out.
        [Fact]
        public void InventoryCounts_TimeFilter_OnTheCountsTime()
        {
            SeedCounts();
            // Adds store 2's only shelf 2 count, at time 120000.
            Dialog.Seed(new string[0], Tnatz + "(1, 2, 2, 11, 5, 20260110, 120000, 1, 0, 0, 0, 6)");
            var form = Dialog.Form(31, 32);
            form.Group(3, 16);
            form.Where(1, 20260101, 20260131);
            // Key 2 keeps times 0 to 99999, which drops both 100000 and 120000.
            form.Where(2, 0, 99999);
            form.Measures(1);

            var table = form.Run();

            // Store 1 shelf 1 keeps only its 90000 count of 7, so the sum and the last count
            // agree.
            Assert.Equal(7m, table.Value("D31M01", "GTENPO", 1, "GTANA", 1));
            // Store 2 shelf 2 loses its only count and gets no cell.
            Assert.Null(table.Value("D31M01", "GTENPO", 2, "GTANA", 2));
            Assert.Equal(7m, table.Value("D32M01", "GTENPO", 1, "GTANA", 1));
            Assert.Null(table.Value("D32M01", "GTENPO", 2, "GTANA", 2));
        }

        // Grouping by large class and class code joins B, C, D to the outer A, the class filter on B goes there too,
        // and the TANAKAN department (store 1, department 5) or JAN (store 1, JAN 12) restriction keeps only A's matching rows.
        [Theory]
        [InlineData(false, false, 5, 2)]
        [InlineData(true, false, 1, null)]
        [InlineData(false, true, null, 2)]
        public void LastInventoryCount_JoinsAndRestrictions_ApplyToTheOuterQuery(bool tanaFlag, bool janFlag, int? large500, int? large600)
        {
            // Counts: store 1 has JAN 11 in department 5 (1), JAN 12 in department 6 (2) and JAN
            // 13 in department 7 (8); store 2 has JAN 11 in department 5 (4). Departments map to
            // classes 50, 60 and 70, which map to large classes 500, 600 and 700. TANAKAN rows
            // with TYOU 2 name a store and a department; the TYOU 1 row names a store and a JAN.
            Dialog.Seed(new[] { "TNATZ", "BUMON", "BUNRI", "SYOHN", "TANAKAN" },
                Tnatz + "(1, 1, 1, 11, 5, 20260105, 90000, 1, 0, 0, 0, 1), (1, 1, 1, 12, 6, 20260105, 90000, 1, 0, 0, 0, 2), (1, 2, 1, 11, 5, 20260105, 90000, 1, 0, 0, 0, 4)," +
                " (1, 1, 1, 13, 7, 20260105, 90000, 1, 0, 0, 0, 8)",
                "INSERT INTO BUMON (KAISYA, CD, GRUP) VALUES (1, 5, 50), (1, 6, 60), (1, 7, 70)",
                "INSERT INTO BUNRI (KAISYA, CD, GRUP) VALUES (1, 50, 500), (1, 60, 600), (1, 70, 700)",
                "INSERT INTO SYOHN (KAISYA, TENPO, CD, DELDATE, CLASS) VALUES (1, 1, 11, 0, 9), (1, 1, 12, 0, 9), (1, 2, 11, 0, 9), (1, 1, 13, 0, 9)",
                "INSERT INTO TANAKAN (KAISYA, TENPO, TNMTNO, TYOU, TTENPO, TJAN, TBUMON) VALUES (1, 1, 1, 2, 1, 0, 5), (1, 1, 1, 2, 2, 0, 6), (1, 1, 1, 1, 1, 12, 0)");
            var form = Dialog.Form(32);
            form.gblnTanaFlag = tanaFlag;
            form.gblnTanaJanFlag = janFlag;
            form.Group(4, 9);
            form.Where(5, 50, 60);
            form.Measures(1);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            // Without flags, large class 500 sums 1 + 4 = 5. With the department flag only store 1
            // department 5 remains, giving 1, and the row for store 2 department 6 matches no
            // count. With the JAN flag only store 1 JAN 12 remains, giving 2.
            Assert.Equal((decimal?)large500, table.Value("D32M01", "GDBNRI", 500, "GCLASS", 9));
            Assert.Equal((decimal?)large600, table.Value("D32M01", "GDBNRI", 600, "GCLASS", 9));
            // The class filter 50 to 60 removes department 7's count of 8, so large class 700 has
            // no cell.
            Assert.Null(table.Value("D32M01", "GDBNRI", 700));
        }

        // Customer (12) first, customer layer (13) and time zone (18) later: no bare comma in either count's SELECT or GROUP BY.
        [Fact]
        public void InventoryCounts_KeysWithoutAColumn_FirstAndLater()
        {
            SeedCounts();
            var form = Dialog.Form(31, 32);
            form.Group(12, 3, 13, 18);
            form.Where(1, 20260101, 20260131);
            form.Measures(1);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            // Store 1's valid counts on both shelves sum to 5 + 7 + 3 = 15, and the customer layer
            // and time zone keys are expected as 0.
            Assert.Equal(15m, table.Value("D31M01", "GTENPO", 1, "GKYKSO", 0, "GTIMEZONE", 0));
            // The last counts per shelf, 7 on shelf 1 and 3 on shelf 2, make store 1's 10.
            Assert.Equal(10m, table.Value("D32M01", "GTENPO", 1));
            Assert.Equal(4m, table.Value("D32M01", "GTENPO", 2));
        }
    }
}
