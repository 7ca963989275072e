/*
 * Checks the purchase kinds that read SITZM and the transfer kinds that read IDOTZ. Each test
 * seeds these tables and the masters, picks kinds, grouping and filters, then reads per-store sums
 * from the table Run returns. Quantities are powers of two, so each expected total shows exactly
 * which lines were counted. Some kinds sum a fixed period; others run from the store's last live
 * TANRI count up to the period start. TANAKAN lists, master-key filters and keys without a GROUP
 * BY column are checked against both tables.
 */
using Xunit;

namespace FrmSyukeiMeisai.Tests
{
    /// <summary>Purchases (SITZM) and transfers (IDOTZ): kinds 7-10, 13-22, 53, 54, 59, 60.</summary>
    public class PurchaseTests
    {
        private static readonly string[] Tables = { "SITZM", "IDOTZ", "TENPO", "TANRI", "TANAKAN", "BUMON", "SYOHN" };
        /// <summary>
        /// In these tests the DKEIN value is what measure 9 sums for kind 53.
        /// </summary>
        private const string Siire = "INSERT INTO SITZM (KAISYA, DELDATE, TENPO, S_DATE, KUBN, MKUBN, JAN, BUMON, KOSU, DKEIN, DKEIS, UKEIS) VALUES ";
        /// <summary>
        /// ATEN is the counterpart store: GATEN groups by it and Where(41, ...) filters it.
        /// </summary>
        private const string Ido = "INSERT INTO IDOTZ (KAISYA, DELDATE, TENPO, S_DATE, KUBN, MKUBN, JAN, BUMON, KOSU, DKEIS, UKEIS, ATEN) VALUES ";
        /// <summary>
        /// Store 1 is in group 1, store 2 in group 3 and store 3 in group 7; no other counterpart
        /// store has a row.
        /// </summary>
        private const string Tenpo = "INSERT INTO TENPO (KAISYA, CD, GRUP) VALUES (1, 1, 1), (1, 2, 3), (1, 3, 7)";

        [Fact]
        public void Purchases13To16_OneKubnSplitEach_ByStore()
        {
            // For store 1 in January, kubn 4 gives 1 to kind 13, kubn 1 and 11 give 2 + 4 = 6 to
            // kind 14, and kubn 2 gives 8 to kind 15. Store 2's kubn 12 (16) goes to kind 15, its
            // kubn 3 (32) to kind 16, and its kubn 4 line of 64 on 20260131 shows that the last
            // day counts. The February, deleted and company 2 lines (128, 256, 512) never show.
            Dialog.Seed(Tables, Siire +
                "(1, 0, 1, 20260110, 4, 0, 1, 5, 1, 0, 0, 0), (1, 0, 1, 20260110, 1, 0, 1, 5, 2, 0, 0, 0), (1, 0, 1, 20260111, 11, 0, 1, 5, 4, 0, 0, 0)," +
                "(1, 0, 1, 20260110, 2, 0, 1, 5, 8, 0, 0, 0), (1, 0, 2, 20260110, 12, 0, 1, 5, 16, 0, 0, 0), (1, 0, 2, 20260110, 3, 0, 1, 5, 32, 0, 0, 0)," +
                "(1, 0, 2, 20260131, 4, 0, 1, 5, 64, 0, 0, 0), (1, 0, 1, 20260201, 4, 0, 1, 5, 128, 0, 0, 0), (1, 20260112, 1, 20260110, 4, 0, 1, 5, 256, 0, 0, 0)," +
                "(2, 0, 1, 20260110, 4, 0, 1, 5, 512, 0, 0, 0)");
            var form = Dialog.Form(13, 14, 15, 16);
            form.Group(3);
            form.Where(1, 20260101, 20260131);
            form.Measures(1);

            var table = form.Run();

            Assert.Equal(1m, table.Value("D13M01", "GTENPO", 1));
            Assert.Equal(64m, table.Value("D13M01", "GTENPO", 2));
            Assert.Equal(6m, table.Value("D14M01", "GTENPO", 1));
            Assert.Equal(8m, table.Value("D15M01", "GTENPO", 1));
            Assert.Equal(16m, table.Value("D15M01", "GTENPO", 2));
            Assert.Equal(32m, table.Value("D16M01", "GTENPO", 2));
            Assert.Null(table.Value("D16M01", "GTENPO", 1));
        }

        [Fact]
        public void Transfers17To22_OneKubnEach_ByCounterpartStore()
        {
            // Kinds 17 to 22 each take one kubn (1, 11, 2, 12, 3 and 4 in turn), so each gets one
            // power of two from counterpart 2. Kubn 51 (256) counts in none, and the counterpart 5
            // line (128) is cut by Where(41, 2, 3).
            Dialog.Seed(Tables, Ido +
                "(1, 0, 1, 20260110, 1, 0, 1, 5, 1, 0, 0, 2), (1, 0, 1, 20260110, 11, 0, 1, 5, 2, 0, 0, 2), (1, 0, 1, 20260110, 2, 0, 1, 5, 4, 0, 0, 2)," +
                "(1, 0, 1, 20260110, 12, 0, 1, 5, 8, 0, 0, 2), (1, 0, 1, 20260110, 3, 0, 1, 5, 16, 0, 0, 2), (1, 0, 1, 20260110, 4, 0, 1, 5, 32, 0, 0, 2)," +
                "(1, 0, 1, 20260110, 1, 0, 1, 5, 64, 0, 0, 3), (1, 0, 1, 20260110, 1, 0, 1, 5, 128, 0, 0, 5), (1, 0, 1, 20260110, 51, 0, 1, 5, 256, 0, 0, 2)");
            var form = Dialog.Form(17, 18, 19, 20, 21, 22);
            form.Group(3, 41, 37);
            form.Where(41, 2, 3);
            form.Measures(1);

            var table = form.Run();

            decimal?[] byKind = { 1m, 2m, 4m, 8m, 16m, 32m };
            for (int kind = 17; kind <= 22; kind++)
            {
                Assert.Equal(byKind[kind - 17], table.Value("D" + kind + "M01", "GTENPO", 1, "GATEN", 2));
            }
            // Counterpart 3 has only a kubn 1 line, so kind 17 reads 64 there and kind 18 reads
            // nothing.
            Assert.Equal(64m, table.Value("D17M01", "GTENPO", 1, "GATEN", 3));
            Assert.Null(table.Value("D18M01", "GTENPO", 1, "GATEN", 3));
            Assert.Null(table.Value("D17M01", "GTENPO", 1, "GATEN", 5));
        }

        [Fact]
        public void AllPurchases53_EveryPurchaseKubn_ByStore()
        {
            // Store 1's total is 1 + 2 + 4 + 8 + 16 = 31, with the MKUBN 1 line kept. Kubn 51
            // (64), the MKUBN 2 line (128) and the December line (256) are left out. Measure 9
            // sums DKEIN: 10 + 20 = 30 for store 1 and 40 for store 2.
            Dialog.Seed(Tables, Siire +
                "(1, 0, 1, 20260110, 1, 0, 1, 5, 1, 10, 0, 0), (1, 0, 1, 20260110, 11, 1, 1, 5, 2, 20, 0, 0), (1, 0, 1, 20260110, 2, 0, 1, 5, 4, 0, 0, 0)," +
                "(1, 0, 1, 20260110, 12, 0, 1, 5, 8, 0, 0, 0), (1, 0, 1, 20260110, 3, 0, 1, 5, 16, 0, 0, 0), (1, 0, 2, 20260110, 4, 0, 1, 5, 32, 40, 0, 0)," +
                "(1, 0, 1, 20260110, 51, 0, 1, 5, 64, 0, 0, 0), (1, 0, 1, 20260110, 4, 2, 1, 5, 128, 0, 0, 0), (1, 0, 1, 20251231, 4, 0, 1, 5, 256, 0, 0, 0)");
            var form = Dialog.Form(53);
            form.Group(3);
            form.Where(1, 20260101, 20260131);
            form.Measures(1, 9);

            var table = form.Run();

            Assert.Equal(31m, table.Value("D53M01", "GTENPO", 1));
            Assert.Equal(30m, table.Value("D53M09", "GTENPO", 1));
            Assert.Equal(32m, table.Value("D53M01", "GTENPO", 2));
            Assert.Equal(40m, table.Value("D53M09", "GTENPO", 2));
        }

        [Fact]
        public void AllTransfers54_CostRemainderIsDkeisAndPriceRemainderUkeis()
        {
            // Store 1's kubn 1 and 12 lines give 1 + 2 = 3, with DKEIS 300 under measure 14 and
            // UKEIS 3000 under measure 15. Kubn 51 and the February line drop out, and store 2's
            // kubn 4 line gives a DKEIS of 40.
            Dialog.Seed(Tables, Ido +
                "(1, 0, 1, 20260110, 1, 0, 1, 5, 1, 100, 1000, 2), (1, 0, 1, 20260110, 12, 0, 1, 5, 2, 200, 2000, 2), (1, 0, 2, 20260110, 4, 0, 1, 5, 4, 40, 400, 1)," +
                "(1, 0, 1, 20260110, 51, 0, 1, 5, 8, 400, 4000, 2), (1, 0, 1, 20260201, 1, 0, 1, 5, 16, 500, 5000, 2)");
            var form = Dialog.Form(54);
            form.Group(3);
            form.Where(1, 20260101, 20260131);
            form.Measures(1, 14, 15);

            var table = form.Run();

            Assert.Equal(3m, table.Value("D54M01", "GTENPO", 1));
            Assert.Equal(300m, table.Value("D54M14", "GTENPO", 1));
            Assert.Equal(3000m, table.Value("D54M15", "GTENPO", 1));
            Assert.Equal(40m, table.Value("D54M14", "GTENPO", 2));
        }

        [Fact]
        public void Purchases7To9_SinceEachStoresLastInventory()
        {
            // The period starts on 20260110. Store 1's last live count before it is 20260105,
            // because the 20260108 row is deleted and 20260115 comes after the start. Only lines
            // after 20260105 and before 20260110 count: kind 7 (kubn 4) is 2, not 1 or 32; kind 8
            // sums kubn 1 and 12 to 12; kind 9 takes kubn 3's 16. Store 2 has no count, so its
            // 20251115 line of 64 still counts and its kubn 11 line goes to kind 8.
            Dialog.Seed(Tables, Tenpo,
                "INSERT INTO TANRI (KAISYA, CD, TAN_DATE, DELDATE) VALUES (1, 1, 20251201, 0), (1, 1, 20260105, 0), (1, 1, 20260108, 20260109), (1, 1, 20260115, 0)",
                Siire +
                "(1, 0, 1, 20260105, 4, 0, 1, 5, 1, 0, 0, 0), (1, 0, 1, 20260106, 4, 0, 1, 5, 2, 0, 0, 0), (1, 0, 1, 20260109, 1, 0, 1, 5, 4, 0, 0, 0)," +
                "(1, 0, 1, 20260107, 12, 0, 1, 5, 8, 0, 0, 0), (1, 0, 1, 20260109, 3, 0, 1, 5, 16, 0, 0, 0), (1, 0, 1, 20260110, 4, 0, 1, 5, 32, 0, 0, 0)," +
                "(1, 0, 2, 20251115, 4, 0, 1, 5, 64, 0, 0, 0), (1, 0, 2, 20260109, 11, 0, 1, 5, 128, 0, 0, 0)");
            var form = Dialog.Form(7, 8, 9);
            form.Group(3);
            form.Where(1, 20260110, 20260131);
            form.Measures(1);

            var table = form.Run();

            Assert.Equal(2m, table.Value("D07M01", "GTENPO", 1));
            Assert.Equal(12m, table.Value("D08M01", "GTENPO", 1));
            Assert.Equal(16m, table.Value("D09M01", "GTENPO", 1));
            Assert.Equal(64m, table.Value("D07M01", "GTENPO", 2));
            Assert.Equal(128m, table.Value("D08M01", "GTENPO", 2));
        }

        [Fact]
        public void Transfers10_59_60_SinceTheLastInventory()
        {
            // After store 1's count on 20260105, kind 10 takes every kubn, 5 and 51 included: 1 +
            // 2 + 4 + 8 + 16 = 31, while the 20260104 line of 32 falls before the count. Kind 59
            // takes kubn 1 and 4 (3) and kind 60 takes kubn 11 and 51 (12). Store 2 has no count
            // and puts its kubn 12 line of 64 in kind 60.
            Dialog.Seed(Tables, Tenpo,
                "INSERT INTO TANRI (KAISYA, CD, TAN_DATE, DELDATE) VALUES (1, 1, 20260105, 0)",
                Ido +
                "(1, 0, 1, 20260106, 1, 0, 1, 5, 1, 0, 0, 2), (1, 0, 1, 20260106, 4, 0, 1, 5, 2, 0, 0, 2), (1, 0, 1, 20260106, 11, 0, 1, 5, 4, 0, 0, 2)," +
                "(1, 0, 1, 20260106, 51, 0, 1, 5, 8, 0, 0, 2), (1, 0, 1, 20260106, 5, 0, 1, 5, 16, 0, 0, 2), (1, 0, 1, 20260104, 1, 0, 1, 5, 32, 0, 0, 2)," +
                "(1, 0, 2, 20260101, 12, 0, 1, 5, 64, 0, 0, 1)");
            var form = Dialog.Form(10, 59, 60);
            form.Group(3);
            form.Where(1, 20260110, 20260131);
            form.Measures(1);

            var table = form.Run();

            Assert.Equal(31m, table.Value("D10M01", "GTENPO", 1));
            Assert.Equal(3m, table.Value("D59M01", "GTENPO", 1));
            Assert.Equal(12m, table.Value("D60M01", "GTENPO", 1));
            Assert.Equal(64m, table.Value("D60M01", "GTENPO", 2));
            Assert.Null(table.Value("D59M01", "GTENPO", 2));
        }

        [Theory]
        [InlineData(false, true, 1)]
        [InlineData(false, false, 3)]
        [InlineData(true, true, 1)]
        [InlineData(true, false, 3)]
        public void SinceTheLastInventory_EndsBeforeThePeriod_OrOnItsFirstDayWhenTheDateIsNoFilter(bool tanaJan, bool dateFlagged, int expected)
        {
            // With no TANRI row the range has no start, and the lines of 1, 2 and 4 fall on the
            // 9th, 10th and 11th. When the date key's blnWhereFlag is set, the range stops before
            // 20260110 and gives 1; when it is cleared, 20260110 is also taken and the result is 1
            // + 2 = 3. JAN 111 is listed, so gblnTanaJanFlag leaves the result unchanged.
            Dialog.Seed(Tables, Tenpo,
                "INSERT INTO TANAKAN (KAISYA, TENPO, TNMTNO, TYOU, TTENPO, TJAN) VALUES (1, 1, 1, 1, 1, 111)",
                Siire + "(1, 0, 1, 20260109, 4, 0, 111, 5, 1, 0, 0, 0), (1, 0, 1, 20260110, 4, 0, 111, 5, 2, 0, 0, 0), (1, 0, 1, 20260111, 4, 0, 111, 5, 4, 0, 0, 0)");
            var form = Dialog.Form(7);
            form.Group(3);
            form.Where(1, 20260110, 20260131);
            form.gPara基本[1].blnWhereFlag = dateFlagged;
            form.gblnTanaJanFlag = tanaJan;
            form.Measures(1);

            Assert.Equal<decimal?>(expected, form.Run().Value("D07M01", "GTENPO", 1));
        }

        [Theory]
        [InlineData(7, false)]
        [InlineData(7, true)]
        [InlineData(10, false)]
        [InlineData(10, true)]
        public void TanaJanForms_KeepListedJans_PerStoreUnlessAllStores(int kind, bool allTenpoOnly)
        {
            // These tuples fit both SITZM and IDOTZ, so one set of rows serves kinds 7 and 10.
            // With no TANRI row, every line before 20260110 counts.
            string rows = "(1, 0, 1, 20260105, 4, 0, 111, 5, 1, 0, 0, 0), (1, 0, 2, 20260105, 4, 0, 111, 5, 2, 0, 0, 0)," +
                          "(1, 0, 1, 20260105, 4, 0, 222, 5, 4, 0, 0, 0), (1, 0, 1, 20260105, 4, 0, 111, 9, 8, 0, 0, 0)";
            // The list holds 111 for store 1 and 222 for store 2, and BUMON 9 is in group 2, so
            // Where(5, 1, 1) drops the line of 8. Per store, store 1 keeps only its 111 line (1)
            // and store 2's 111 line matches nothing. With gblnAllTenpoOnly both JANs apply to
            // every store, which gives 1 + 4 = 5 and 2.
            Dialog.Seed(Tables, Tenpo,
                "INSERT INTO TANAKAN (KAISYA, TENPO, TNMTNO, TYOU, TTENPO, TJAN) VALUES (1, 1, 1, 1, 1, 111), (1, 1, 1, 1, 2, 222)",
                "INSERT INTO BUMON (KAISYA, CD, GRUP) VALUES (1, 5, 1), (1, 9, 2)",
                Siire + rows, Ido + rows);
            var form = Dialog.Form(kind);
            form.Group(3);
            form.Where(1, 20260110, 20260131);
            form.Where(5, 1, 1);
            form.gblnTanaJanFlag = true;
            form.gblnAllTenpoOnly = allTenpoOnly;
            form.Measures(1);

            var table = form.Run();

            string column = "D" + kind.ToString("00") + "M01";
            Assert.Equal(allTenpoOnly ? 5m : 1m, table.Value(column, "GTENPO", 1));
            Assert.Equal(allTenpoOnly ? 2m : (decimal?)null, table.Value(column, "GTENPO", 2));
        }

        [Theory]
        [InlineData(17, 42, "GATENGRP", true)]
        [InlineData(17, 42, "GATENGRP", false)]
        [InlineData(13, 30, "GHINKUBN", true)]
        [InlineData(13, 30, "GHINKUBN", false)]
        public void MasterKeyFilter_KeepsLinesWithoutMasterRow(int kind, int key, string keyColumn, bool grouped)
        {
            // SYOHN gives JAN 2 a HINKUBN2 of 3 and JAN 3 a HINKUBN2 of 7, and JAN 9 has no row.
            // TENPO puts counterpart 2 in group 3 and counterpart 3 in group 7, and counterpart 9
            // has no row. Where(key, 0, 5) keeps 3 and 0, so lines without a master row stay under
            // 0 (2) and the value 7 line drops. Store 1's total is 1 + 2 = 3.
            Dialog.Seed(Tables, Tenpo, "INSERT INTO SYOHN (KAISYA, TENPO, CD, HINKUBN2) VALUES (1, 1, 2, 3), (1, 1, 3, 7)",
                Siire + "(1, 0, 1, 20260110, 4, 0, 2, 5, 1, 0, 0, 0), (1, 0, 1, 20260110, 4, 0, 9, 5, 2, 0, 0, 0), (1, 0, 1, 20260110, 4, 0, 3, 5, 4, 0, 0, 0)",
                Ido + "(1, 0, 1, 20260110, 1, 0, 1, 5, 1, 0, 0, 2), (1, 0, 1, 20260110, 1, 0, 1, 5, 2, 0, 0, 9), (1, 0, 1, 20260110, 1, 0, 1, 5, 4, 0, 0, 3)");
            var form = Dialog.Form(kind);
            form.Group(grouped ? key : 3);
            form.Where(key, 0, 5);
            form.Measures(1);

            var table = form.Run();

            string column = "D" + kind + "M01";
            Assert.False(form.gblnCancel);
            if (grouped)
            {
                Assert.Equal(1m, table.Value(column, keyColumn, 3));
                Assert.Equal(2m, table.Value(column, keyColumn, 0));
                Assert.Null(table.Value(column, keyColumn, 7));
            }
            else
            {
                Assert.Equal(3m, table.Value(column, "GTENPO", 1));
            }
        }

        [Fact]
        public void CounterpartStoreFilter_LeavesPurchasesAlone()
        {
            // Where(41, 2, 2) touches only the transfers: purchase kind 13 keeps its 5, while kind
            // 17 drops the counterpart 3 line of 2.
            Dialog.Seed(Tables, Siire + "(1, 0, 1, 20260110, 4, 0, 1, 5, 5, 0, 0, 0)",
                Ido + "(1, 0, 1, 20260110, 1, 0, 1, 5, 1, 0, 0, 2), (1, 0, 1, 20260110, 1, 0, 1, 5, 2, 0, 0, 3)");
            var form = Dialog.Form(13, 17);
            form.Group(3);
            form.Where(41, 2, 2);
            form.Measures(1);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(5m, table.Value("D13M01", "GTENPO", 1));
            Assert.Equal(1m, table.Value("D17M01", "GTENPO", 1));
        }

        // Grouped first by the time (2), which has no GROUP BY column in purchases or transfers.
        [Fact]
        public void PurchasesAndTransfers_FirstKeyWithoutAColumn()
        {
            // Every line falls under GTIME 0, so store 2's purchase reads 6 there while the
            // transfers still split by store.
            Dialog.Seed(Tables, Siire + "(1, 0, 1, 20260110, 4, 0, 1, 5, 5, 0, 0, 0), (1, 0, 2, 20260110, 4, 0, 1, 5, 6, 0, 0, 0)",
                Ido + "(1, 0, 1, 20260110, 1, 0, 1, 5, 1, 0, 0, 2), (1, 0, 2, 20260110, 1, 0, 1, 5, 2, 0, 0, 3)");
            var form = Dialog.Form(13, 17);
            form.Group(2, 3);
            form.Measures(1);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(6m, table.Value("D13M01", "GTENPO", 2, "GTIME", 0));
            Assert.Equal(1m, table.Value("D17M01", "GTENPO", 1));
            Assert.Equal(2m, table.Value("D17M01", "GTENPO", 2));
        }

        // The TANAKAN-JAN form of 7: the time (2) first and the time zone (18) later, keys without a GROUP BY column.
        [Fact]
        public void PurchasesTanaJan_KeysWithoutAColumn_FirstAndLater()
        {
            // The two TANAKAN rows list 111 for stores 1 and 2, so the JAN 222 line of 4 drops.
            // With no TANRI row, the 20260105 lines count before the 20260110 start.
            Dialog.Seed(Tables, Tenpo,
                "INSERT INTO TANAKAN (KAISYA, TENPO, TNMTNO, TYOU, TTENPO, TJAN) VALUES (1, 1, 1, 1, 1, 111), (1, 1, 1, 1, 2, 111)",
                Siire + "(1, 0, 1, 20260105, 4, 0, 111, 5, 1, 0, 0, 0), (1, 0, 2, 20260105, 4, 0, 111, 5, 2, 0, 0, 0), (1, 0, 1, 20260105, 4, 0, 222, 5, 4, 0, 0, 0)");
            var form = Dialog.Form(7);
            form.gblnTanaJanFlag = true;
            form.Group(2, 3, 18);
            form.Where(1, 20260110, 20260131);
            form.Measures(1);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(1m, table.Value("D07M01", "GTENPO", 1, "GTIMEZONE", 0));
            Assert.Equal(2m, table.Value("D07M01", "GTENPO", 2));
        }
    }
}
