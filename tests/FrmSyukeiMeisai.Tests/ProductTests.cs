/*
 * Checks the product, store-product, style-number, expense and TANAKAN-restricted jobs from start
 * to finish. Each test seeds rows through Dialog.Seed, builds a form for one kind with
 * Dialog.Form, and sets grouping, filters and flags before calling Run. It then reads cells of the
 * returned table by measure column and key values, along with gblnCancel and gintRowCo on the
 * form. Rows for company 2, deleted rows and out-of-period rows are mixed into the seed, so each
 * expected number holds only if those rows are left out.
 */
using Xunit;

namespace FrmSyukeiMeisai.Tests
{
    /// <summary>Products (70), store products (68, 67), style numbers (69), expenses (57) and the TANAKAN restrictions.</summary>
    public class ProductTests
    {
        private const long JanA = 4900000000001, JanB = 4900000000002, JanC = 4900000000003;

        /// <summary>
        /// Each argument is one value tuple in the order KAISYA, TENPO, CD, DELDATE, SETDATE,
        /// HINBAN, UKIN; with no arguments the VALUES clause would be left empty.
        /// </summary>
        private static void SeedSyohn(params string[] rows)
        {
            Dialog.Seed(new[] { "SYOHN", "TANAKAN" },
                "INSERT INTO SYOHN (KAISYA, TENPO, CD, DELDATE, SETDATE, HINBAN, UKIN) VALUES " + string.Join(", ", rows));
        }

        [Fact]
        public void Products_HighestPriceOfEachJanOverTheStores()
        {
            // JanA is 100 at store 1 and 120 at store 2, so its highest price is 120. JanC carries
            // a DELDATE and the 999 row belongs to company 2, so only two rows remain.
            SeedSyohn($"(1, 1, {JanA}, 0, 0, 'H1', 100)", $"(1, 2, {JanA}, 0, 0, 'H1', 120)", $"(1, 1, {JanB}, 0, 0, 'H1', 50)",
                $"(1, 1, {JanC}, 20260101, 0, 'H2', 70)", $"(2, 1, {JanA}, 0, 0, 'H1', 999)");
            var form = Dialog.Form(70);
            form.Measures(2);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(2, form.gintRowCo);
            Assert.Equal(120m, table.Value("D70M02", "GSYOHN", JanA));
            Assert.Equal(50m, table.Value("D70M02", "GSYOHN", JanB));
            Assert.Null(table.Value("D70M02", "GSYOHN", JanC));
        }

        [Theory]
        [InlineData(false, 0, 100, 50, null)]
        [InlineData(true, 0, null, null, 70)]
        [InlineData(false, 20260110, 100, null, null)]
        public void StoreProducts_ByStoreAndJan_LiveOrDeletedAndSetBy(bool deleted, int setDate, int? a1, int? b1, int? c1)
        {
            // With the default flags, the live rows of store 1 give A 100 and B 50, and the
            // deleted C is absent. With gblnDelete_Get, only the deleted C 70 shows and store 2's
            // live A goes. With gintSetDate 20260110, the SETDATE 20260105 rows stay while B, set
            // on 20260120, drops.
            SeedSyohn($"(1, 1, {JanA}, 0, 20260105, 'H1', 100)", $"(1, 2, {JanA}, 0, 20260105, 'H1', 120)", $"(1, 1, {JanB}, 0, 20260120, 'H1', 50)",
                $"(1, 1, {JanC}, 20260101, 20260105, 'H2', 70)", $"(2, 1, {JanA}, 20260101, 0, 'H1', 999)");
            var form = Dialog.Form(68);
            form.gblnDelete_Get = deleted;
            form.gintSetDate = setDate;
            form.Measures(2);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal((decimal?)a1, table.Value("D68M02", "GTENPO", 1, "GSYOHN", JanA));
            Assert.Equal((decimal?)b1, table.Value("D68M02", "GTENPO", 1, "GSYOHN", JanB));
            Assert.Equal((decimal?)c1, table.Value("D68M02", "GTENPO", 1, "GSYOHN", JanC));
            Assert.Equal(deleted ? null : (decimal?)120, table.Value("D68M02", "GTENPO", 2, "GSYOHN", JanA));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MainStoreProducts_OnlyTheSharedRowsOfStore0_WithOrWithoutAStoreFilter(bool storeFilter)
        {
            // Only store 0 counts: A 100 and B 50 make two rows, and C is deleted. Store 1's A 120
            // never appears, even when Where(3, 1, 1) asks for store 1 alone.
            SeedSyohn($"(1, 0, {JanA}, 0, 0, 'H1', 100)", $"(1, 0, {JanB}, 0, 0, 'H1', 50)", $"(1, 1, {JanA}, 0, 0, 'H1', 120)",
                $"(1, 0, {JanC}, 20260101, 0, 'H2', 70)");
            var form = Dialog.Form(67);
            if (storeFilter)
            {
                form.Where(3, 1, 1);
            }
            form.Measures(2);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(2, form.gintRowCo);
            Assert.Equal(100m, table.Value("D67M02", "GTENPO", 0, "GSYOHN", JanA));
            Assert.Equal(50m, table.Value("D67M02", "GTENPO", 0, "GSYOHN", JanB));
            Assert.Null(table.Value("D67M02", "GTENPO", 1, "GSYOHN", JanA));
        }

        [Fact]
        public void StyleNumbers_HighestPriceOfEachHinban()
        {
            // H1 takes the larger of its JANs, 150 over 100. H3 is deleted and company 2's 999 is
            // left out, so two rows remain.
            SeedSyohn($"(1, 1, {JanA}, 0, 0, 'H1', 100)", $"(1, 1, {JanB}, 0, 0, 'H1', 150)", $"(1, 2, {JanC}, 0, 0, 'H2', 70)",
                $"(1, 1, 4900000000004, 20260101, 0, 'H3', 80)", $"(2, 1, {JanA}, 0, 0, 'H1', 999)");
            var form = Dialog.Form(69);
            form.Measures(2);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(2, form.gintRowCo);
            Assert.Equal(150m, table.Value("D69M02", "GHINBAN", "H1"));
            Assert.Equal(70m, table.Value("D69M02", "GHINBAN", "H2"));
            Assert.Null(table.Value("D69M02", "GHINBAN", "H3"));
        }

        [Fact]
        public void Expenses_ByStoreAndDate_SummedOverTheCodes_WithinThePeriod()
        {
            // Group(3, 1) keys the rows by store and date. Store 1 on 20260105 sums codes 1 and 2
            // into 1000 + 300 = 1300, while the February row and company 2's row fall outside,
            // which gives three rows.
            Dialog.Seed(new[] { "KEIHI" },
                "INSERT INTO KEIHI (KAISYA, YMD, TENPO, CD, KINGAKU) VALUES (1, 20260105, 1, 1, 1000), (1, 20260105, 1, 2, 300), (1, 20260106, 1, 1, 500), " +
                "(1, 20260105, 2, 1, 700), (1, 20260210, 2, 1, 9999), (2, 20260105, 1, 1, 8888)");
            var form = Dialog.Form(57);
            form.Group(3, 1);
            form.Where(1, 20260101, 20260131);
            form.Measures(1);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(3, form.gintRowCo);
            Assert.Equal(1300m, table.Value("D57M01", "GTENPO", 1, "GDATE", 20260105));
            Assert.Equal(500m, table.Value("D57M01", "GTENPO", 1, "GDATE", 20260106));
            Assert.Equal(700m, table.Value("D57M01", "GTENPO", 2, "GDATE", 20260105));
            Assert.Null(table.Value("D57M01", "GTENPO", 2, "GDATE", 20260210));
        }

        /// <summary>TANAKAN of company 1, store 1, terminal 1 lists JAN A (TYOU 1) and department 10 (TYOU 2) for store 1;
        /// terminal 2's list (JAN B, department 20) must not count. Sales: JAN A is department 10, JAN B department 20.</summary>
        private static void SeedTanakan()
        {
            Dialog.Seed(new[] { "TANAKAN" },
                "INSERT INTO TANAKAN (KAISYA, TENPO, TNMTNO, TYOU, TTENPO, TJAN, TBUMON) VALUES " +
                $"(1, 1, 1, 1, 1, {JanA}, 0), (1, 1, 1, 2, 1, 0, 10), (1, 1, 2, 1, 1, {JanB}, 0), (1, 1, 2, 2, 1, 0, 20)");
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(false, true)]
        [InlineData(true, false)]
        [InlineData(true, true)]
        public void TanakanRestrictions_OnSales_ListedJansOrDepartments_OfTheStoreUnlessAllStoresOnly(bool departments, bool allTenpoOnly)
        {
            SeedTanakan();
            // Store 1 sells JAN A in department 10 (1) and JAN B in department 20 (2); store 2
            // sells the same at 4 and 8. Either list keeps only the store 1 line worth 1; if
            // terminal 2's list counted, store 1 would read 3.
            Dialog.Seed(new[] { "URTZM" },
                "INSERT INTO URTZM (KAISYA, DELDATE, KUBN, MKUBN, S_DATE, TENPO, BUMON, JAN, KOSU) VALUES " +
                $"(1, 0, 1, 0, 20260105, 1, 10, {JanA}, 1), (1, 0, 1, 0, 20260105, 1, 20, {JanB}, 2), " +
                $"(1, 0, 1, 0, 20260105, 2, 10, {JanA}, 4), (1, 0, 1, 0, 20260105, 2, 20, {JanB}, 8)");
            var form = Dialog.Form(23);
            form.gblnTanaFlag = departments;
            form.gblnTanaJanFlag = !departments;
            // With gblnAllTenpoOnly, the store 1 list also filters store 2, so its line of 4
            // stays; without it, store 2 matches no list entry and has no row.
            form.gblnAllTenpoOnly = allTenpoOnly;
            form.Group(3);
            form.Measures(1);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(1m, table.Value("D23M01", "GTENPO", 1));
            Assert.Equal(allTenpoOnly ? 4m : (decimal?)null, table.Value("D23M01", "GTENPO", 2));
        }

        [Fact]
        public void TanakanJanRestriction_OnProducts_MatchesTheJanInCd()
        {
            // Listed for store 1 only, JanA keeps its store 1 price of 100 and not store 2's 120.
            // The unlisted JanB drops out, leaving one row.
            SeedSyohn($"(1, 1, {JanA}, 0, 0, 'H1', 100)", $"(1, 2, {JanA}, 0, 0, 'H1', 120)", $"(1, 1, {JanB}, 0, 0, 'H1', 50)");
            SeedTanakan();
            var form = Dialog.Form(70);
            form.gblnTanaJanFlag = true;
            form.Measures(2);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(1, form.gintRowCo);
            Assert.Equal(100m, table.Value("D70M02", "GSYOHN", JanA));
            Assert.Null(table.Value("D70M02", "GSYOHN", JanB));
        }
    }
}
