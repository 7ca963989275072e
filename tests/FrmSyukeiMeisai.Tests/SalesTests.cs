/*
 * Checks the sales kinds that read URTZM and the held-goods kind that reads TORIOKI, using rows
 * built by Line and Insert so every line has one column layout. Each test seeds data, builds a
 * form through January or Dialog.Form, and adjusts filters and flags. It then calls Run and reads
 * per-store cells or sums a column of the returned DataTable. Quantities are powers of two, so a
 * total shows which lines counted; TANRI and TANAKAN drive the since-inventory and restriction
 * cases, and SNAME drives the time zones.
 */
using System.Data;
using Frm集計明細;
using Xunit;

namespace FrmSyukeiMeisai.Tests
{
    /// <summary>The sales jobs on URTZM (11, 12, 23-26, 39, 51, 52) and the held goods (55).</summary>
    public class SalesTests
    {
        private static readonly string[] Tables = { "URTZM", "TORIOKI", "KMF", "KIKAKUKMF", "SNAME", "TENPO", "TANRI", "TANAKAN" };

        /// <summary>A sale line of company 1 (customer null = none); the slip is store, date, REGNO 1, DENP.</summary>
        private static string Line(int tenpo, int date, int kubn, int kosu, long jan = 1001, int bumon = 10, int? kyaku = null, int time = 1000, int urkei = 0, int nebk = 0, int denp = 1)
        {
            // A missing customer becomes SQL NULL, and the same text fills both KYAKU and CCD.
            string customer = kyaku?.ToString() ?? "NULL";
            // Company 1, MKUBN 0, DELDATE 0 and REGNO 1 are fixed, so a line's slip is set by
            // store, date and denp alone.
            return $"(1, {tenpo}, {date}, {time}, {kubn}, 0, 0, {jan}, {bumon}, {customer}, {customer}, {kosu}, {urkei}, {nebk}, 1, {denp})";
        }

        private static string Insert(string table, params string[] lines)
        {
            // URTZM and TORIOKI both take these columns, so lines from Line serve either table.
            return "INSERT INTO " + table + " (KAISYA, TENPO, S_DATE, UTIME, KUBN, MKUBN, DELDATE, JAN, BUMON, KYAKU, CCD, KOSU, URKEI, NEBK, REGNO, DENP) VALUES " + string.Join(", ", lines);
        }

        private static void Seed(params string[] statements)
        {
            Dialog.Seed(Tables, statements);
        }

        /// <summary>A form for the kinds, grouped by store, over January 2026, with measure 1 (quantity).</summary>
        private static mFrm集計明細 January(params int[] kinds)
        {
            var form = Dialog.Form(kinds);
            form.Group(3);
            form.Where(1, 20260101, 20260131);
            form.Measures(1);
            return form;
        }

        /// <summary>
        /// MAIN 5 gives zone 1 the times 0 to 1159 and zone 2 the times 1200 to 2359; in the tests,
        /// 900, 1000 and 1130 fall in zone 1, and 1200 and 1500 fall in zone 2.
        /// </summary>
        private const string TimeZones = "INSERT INTO SNAME (KAISYA, MAIN, SUB, VALUE1, VALUE2) VALUES (1, 5, 1, 0, 1159), (1, 5, 2, 1200, 2359), (1, 4, 9, 0, 2359)";

        [Fact]
        public void Sales_ReturnsAndDiscounts_ByStore()
        {
            // Kind 23 takes kubn 1 and 11: 3 + 1 = 4, with URKEI 300 + 100 under measure 4. Kind
            // 24 takes the kubn 2 return of -1, and kind 25 under measure 4 reads NEBK, 20 and 50.
            // The February line of 7 never shows.
            Seed(Insert("URTZM",
                Line(1, 20260105, 1, 3, urkei: 300, nebk: 20), Line(1, 20260106, 11, 1, urkei: 100), Line(1, 20260107, 2, -1, urkei: -100),
                Line(2, 20260105, 1, 5, urkei: 500, nebk: 50), Line(1, 20260201, 1, 7, urkei: 700, nebk: 70)));
            var form = January(23, 24, 25);
            form.Measures(4);

            var table = form.Run();

            Assert.Equal(4m, table.Value("D23M01", "GTENPO", 1));
            Assert.Equal(400m, table.Value("D23M04", "GTENPO", 1));
            Assert.Equal(5m, table.Value("D23M01", "GTENPO", 2));
            Assert.Equal(-1m, table.Value("D24M01", "GTENPO", 1));
            Assert.Null(table.Value("D24M01", "GTENPO", 2));
            Assert.Equal(20m, table.Value("D25M04", "GTENPO", 1));
            Assert.Equal(50m, table.Value("D25M04", "GTENPO", 2));
        }

        [Fact]
        public void TimeZone_AllKindsByZone_WithoutTheEarlierKindsColumns()
        {
            // Zone 1 holds the sale of 2 at 1000 and the return of -1 at 1130, so kind 26 reads 1
            // there while kind 23 reads only the 2. Kind 26 has rows of its own, in which D23M01
            // stays null.
            Seed(TimeZones, Insert("URTZM",
                Line(1, 20260105, 1, 2, time: 1000), Line(1, 20260105, 2, -1, time: 1130), Line(2, 20260106, 1, 4, time: 1500), Line(1, 20260201, 1, 8, time: 1000)));
            var form = Dialog.Form(23, 26);
            form.Group(18);
            form.Where(1, 20260101, 20260131);
            form.Measures(1);

            var table = form.Run();

            Assert.Equal(1m, table.Value("D26M01", "GTIMEZONE", 1));
            Assert.Equal(4m, table.Value("D26M01", "GTIMEZONE", 2));
            Assert.Equal(2m, table.Value("D23M01", "GTIMEZONE", 1));
            Assert.All(table.Select("D26M01 IS NOT NULL"), row => Assert.True(row.IsNull("D23M01")));
        }

        [Fact]
        public void Customers_CountSlipsLessReturnSlips()
        {
            // Store 1 has three sale slips (0105 denp 1 with two lines, 0105 denp 2, 0106 denp 1),
            // less the return slip denp 4, so 3 - 1 = 2. Store 2's February slip falls outside the
            // period.
            Seed(Insert("URTZM",
                Line(1, 20260105, 1, 1, denp: 1), Line(1, 20260105, 1, 1, denp: 1), Line(1, 20260105, 1, 1, denp: 2), Line(1, 20260106, 1, 1, denp: 1),
                Line(1, 20260106, 2, -1, denp: 4), Line(2, 20260105, 1, 1, denp: 1), Line(2, 20260201, 1, 1, denp: 9)));
            var form = January(39);
            form.Measures(6);

            var table = form.Run();

            Assert.Equal(2m, table.Value("D39M06", "GTENPO", 1));
            Assert.Equal(1m, table.Value("D39M06", "GTENPO", 2));
        }

        private static void SeedSinceInventory()
        {
            // Store 1 counted on 20260110 and 20260301 and store 2 never did; TANAKAN lists JAN
            // 1001 for store 1 only.
            Seed("INSERT INTO TENPO (KAISYA, CD) VALUES (1, 1), (1, 2)",
                "INSERT INTO TANRI (KAISYA, CD, TAN_DATE, DELDATE) VALUES (1, 1, 20260110, 0), (1, 1, 20260301, 0)",
                "INSERT INTO TANAKAN (KAISYA, TENPO, TNMTNO, TYOU, TTENPO, TJAN) VALUES (1, 1, 1, 1, 1, 1001)",
                Insert("URTZM", Line(1, 20260105, 1, 1), Line(1, 20260115, 1, 2), Line(1, 20260116, 2, -4), Line(1, 20260117, 1, 32, jan: 1002),
                    Line(1, 20260201, 1, 8), Line(2, 20260120, 11, 16)));
        }

        [Fact]
        public void SinceInventory_AfterTheLastCountBeforeThePeriod()
        {
            SeedSinceInventory();
            var form = January(11, 12);
            // With the period moved to February, store 1's range runs after 20260110 and before
            // 20260201. Kind 11 gets 2 + 32 = 34 and kind 12 the -4 return; the 20260301 count
            // lies past the start and the 20260201 line falls on it. Store 2 has no count and
            // keeps its kubn 11 line of 16.
            form.Where(1, 20260201, 20260228);

            var table = form.Run();

            Assert.Equal(34m, table.Value("D11M01", "GTENPO", 1));
            Assert.Equal(16m, table.Value("D11M01", "GTENPO", 2));
            Assert.Equal(-4m, table.Value("D12M01", "GTENPO", 1));
        }

        [Theory]
        [InlineData(false, null)]
        [InlineData(true, 16)]
        public void SinceInventory_OnlyTheCountedProducts(bool allTenpoOnly, int? store2)
        {
            SeedSinceInventory();
            var form = January(11, 12);
            form.Where(1, 20260201, 20260228);
            // The JAN list removes the JAN 1002 line of 32, leaving 2 at store 1. Store 2 keeps
            // its 16 only when gblnAllTenpoOnly applies store 1's list to every store.
            form.gblnTanaJanFlag = true;
            form.gblnAllTenpoOnly = allTenpoOnly;

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(2m, table.Value("D11M01", "GTENPO", 1));
            Assert.Equal(store2, (int?)table.Value("D11M01", "GTENPO", 2));
            Assert.Equal(-4m, table.Value("D12M01", "GTENPO", 1));
        }

        [Fact]
        public void AllSales_AndKind52_EverySalesKindOverThePeriod()
        {
            // Kinds 51 and 52 both take kubn 1, 12 and 11: store 1 gives 2 - 1 = 1 and store 2
            // gives 4. Kubn 93 (8) and the February line are left out.
            Seed(Insert("URTZM",
                Line(1, 20260105, 1, 2), Line(1, 20260106, 12, -1), Line(2, 20260105, 11, 4), Line(2, 20260105, 93, 8), Line(2, 20260201, 1, 16)));
            var form = January(51, 52);

            var table = form.Run();

            Assert.Equal(1m, table.Value("D51M01", "GTENPO", 1));
            Assert.Equal(4m, table.Value("D51M01", "GTENPO", 2));
            Assert.Equal(1m, table.Value("D52M01", "GTENPO", 1));
            Assert.Equal(4m, table.Value("D52M01", "GTENPO", 2));
        }

        [Fact]
        public void HeldGoods_FromTheHeldLines()
        {
            // Kind 55 sums only the TORIOKI lines: 2 + 3 at store 1 and 4 at store 2. The URTZM
            // line of 16 and the February line are not counted.
            Seed(Insert("TORIOKI", Line(1, 20260105, 1, 2), Line(1, 20260106, 1, 3), Line(2, 20260105, 1, 4), Line(2, 20260201, 1, 8)),
                Insert("URTZM", Line(1, 20260105, 1, 16)));
            var form = January(55);

            var table = form.Run();

            Assert.Equal(5m, table.Value("D55M01", "GTENPO", 1));
            Assert.Equal(4m, table.Value("D55M01", "GTENPO", 2));
        }

        [Theory]
        [InlineData(1, 20260106, 20260106, 2, null)]        // equal bounds
        [InlineData(12, 6, 7, 6, null)]                     // a range
        [InlineData(12, 0, 9999999999999, 15, null)]        // the whole range: no condition, the line with no customer stays
        [InlineData(22, 100, 100, 5, null)]                 // customer master joined
        [InlineData(18, 1, 1, 9, null)]                     // time zone joined, the time within it
        [InlineData(2, 1200, 1500, 6, null)]                // time
        [InlineData(6, 0, 9999, 13, "IN (10, 30)")]         // free list
        public void SalesWhere_OneConditionPerKey(int key, long from, long to, decimal total, string freeBumon)
        {
            // The lines carry 1, 2, 4 and 8, customers 5, 6, 7 and none, and KMF puts customers 5
            // and 7 in CHIKU 100. Key 22 keeps 1 + 4 = 5, key 18 zone 1 keeps the 1000 and 900
            // lines (1 + 8 = 9), and the free list keeps departments 10 and 30 (1 + 4 + 8 = 13).
            Seed(TimeZones, "INSERT INTO KMF (KAISYA, CCD, CHIKU) VALUES (1, 5, 100), (1, 6, 200), (1, 7, 100)", Insert("URTZM",
                Line(1, 20260105, 1, 1, bumon: 10, kyaku: 5, time: 1000), Line(1, 20260106, 1, 2, bumon: 20, kyaku: 6, time: 1500),
                Line(2, 20260107, 1, 4, bumon: 30, kyaku: 7, time: 1200), Line(2, 20260108, 1, 8, bumon: 10, time: 900)));
            var form = January(23);
            form.Where(key, from, to);
            form.mblnBumonFree = freeBumon != null;
            form.mstrWhereInBumon = freeBumon;

            var table = form.Run();

            // Compute sums D23M01 over every row, so the total does not depend on how many stores
            // remain after the filter.
            Assert.Equal(total, (decimal)table.Compute("SUM(D23M01)", ""));
        }

        // Key 19 filters the line's own ITAK (JAN 1001 ITAK 1, JAN 1002 ITAK 2), as its grouping does; no product master rows.
        [Fact]
        public void SalesWhere_ItakOnTheSaleLine()
        {
            // Line writes no ITAK, so the UPDATE sets it from JAN after the insert: 1001 gives 1
            // and 1002 gives 2. Store 3 keeps 1 + 2 = 3 and store 4 keeps 8 + 32 = 40, kubn 11
            // included.
            Dialog.Seed(new[] { "URTZM", "SYOHN" }, Insert("URTZM",
                Line(3, 20270105, 1, 1), Line(3, 20270106, 1, 2), Line(3, 20270107, 1, 4, jan: 1002),
                Line(4, 20270105, 1, 8), Line(4, 20270106, 11, 32), Line(4, 20270107, 1, 16, jan: 1002)), "UPDATE URTZM SET ITAK = JAN - 1000");
            var form = Dialog.Form(23);
            form.Group(3);
            form.Where(1, 20270101, 20270131);
            form.Where(19, 1, 1);
            form.Measures(1);

            var table = form.Run();

            Assert.Equal(3m, table.Value("D23M01", "GTENPO", 3));
            Assert.Equal(40m, table.Value("D23M01", "GTENPO", 4));
        }

        [Fact]
        public void Campaign_OnlyItsCustomers_WithTheDepartmentRestriction()
        {
            // Campaign 7 of store 1 holds customers 5 and 7, and the department list allows 10 and
            // 20 at store 1 and 10 at store 2. Store 1 keeps the customer 5 line (1) and loses
            // customer 6's line. Store 2 keeps the customer 5 line of 16, while department 30 and
            // the no-customer line drop.
            Seed("INSERT INTO KIKAKUKMF (KAISYA, TENPO, CD, CCD) VALUES (1, 1, 7, 5), (1, 1, 7, 7), (1, 1, 8, 6), (1, 2, 7, 6)",
                "INSERT INTO TANAKAN (KAISYA, TENPO, TNMTNO, TYOU, TTENPO, TBUMON) VALUES (1, 1, 1, 2, 1, 10), (1, 1, 1, 2, 1, 20), (1, 1, 1, 2, 2, 10)",
                Insert("URTZM", Line(1, 20260105, 1, 1, bumon: 10, kyaku: 5), Line(1, 20260105, 1, 2, bumon: 20, kyaku: 6),
                    Line(2, 20260105, 1, 4, bumon: 30, kyaku: 7), Line(2, 20260105, 1, 8, bumon: 10), Line(2, 20260105, 1, 16, bumon: 10, kyaku: 5)));
            var form = January(23);
            form.gblnKIKAKU_KMF = true;
            form.gintKIKAKU_TENPO = 1;
            form.gintKIKAKU_CD = 7;
            form.gblnTanaFlag = true;

            var table = form.Run();

            Assert.Equal(1m, table.Value("D23M01", "GTENPO", 1));
            Assert.Equal(16m, table.Value("D23M01", "GTENPO", 2));
        }

        // The terminal (17) first: it has no GROUP BY column in sales.
        [Fact]
        public void Sales_FirstKeyWithoutAColumn()
        {
            // Each store's lines fall under GTANMATU 0, so store 1 reads 3 + 1 = 4 and store 2
            // reads 5.
            Seed(Insert("URTZM", Line(1, 20260105, 1, 3), Line(1, 20260106, 1, 1), Line(2, 20260105, 1, 5)));
            var form = Dialog.Form(23);
            form.Group(17, 3);
            form.Measures(1);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(4m, table.Value("D23M01", "GTENPO", 1, "GTANMATU", 0));
            Assert.Equal(5m, table.Value("D23M01", "GTENPO", 2));
        }
    }
}
