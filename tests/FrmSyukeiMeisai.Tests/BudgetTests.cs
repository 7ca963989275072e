using Xunit;

namespace FrmSyukeiMeisai.Tests
{
    /// <summary>Budgets (kinds 27-30, 38) on YOSAN, whose KUBN tells the kinds apart.</summary>
    public class BudgetTests
    {
        private static readonly string[] Tables = { "YOSAN", "BUMON", "BUNRI", "SIIRE", "TENPO" };

        /// <summary>For every KUBN 1-5 the same rows (sales budget 1000 * KUBN + a bit per row, CD = KISETU), one in February, one of company 2.</summary>
        private static void SeedEveryKind()
        {
            var rows = new System.Text.StringBuilder();
            for (int kubn = 1; kubn <= 5; kubn++)
            {
                int k = kubn * 1000;
                rows.Append(rows.Length == 0 ? "" : ", ").Append(
                    $"(1, {kubn}, 20260105, 1, 10, 10, {k + 1}), (1, {kubn}, 20260120, 1, 10, 10, {k + 2}), " +
                    $"(1, {kubn}, 20260110, 2, 20, 20, {k + 4}), (1, {kubn}, 20260210, 1, 10, 10, {k + 8}), (2, {kubn}, 20260105, 1, 10, 10, {k + 16}), " +
                    $"(1, {kubn}, 20260112, 2, 30, 30, {k + 32})");
            }
            Dialog.Seed(Tables, "INSERT INTO YOSAN (KAISYA, KUBN, YMD, TENPO, CD, KISETU, URIAGE) VALUES " + rows);
        }

        [Theory]
        [InlineData(27, 1, 6, "GBUMON")]
        [InlineData(28, 2, 7, "GSIIRE")]
        [InlineData(29, 3, 11, "GTANTO")]
        [InlineData(30, 4, 29, "GKISETU")]
        [InlineData(38, 5, 34, "GBUYER")]
        public void Budget_ByStoreAndCode_OnlyItsKindWithinThePeriod(int kind, int kubn, int codeKey, string codeColumn)
        {
            SeedEveryKind();
            var form = Dialog.Form(kind);
            form.Group(3, codeKey);
            form.Where(1, 20260101, 20260131);
            form.Where(codeKey, 10, 20);
            form.Measures(4);

            var table = form.Run();

            string column = $"D{kind}M04";
            Assert.False(form.gblnCancel);
            Assert.Equal(2, form.gintRowCo);
            Assert.Equal(kubn * 2000 + 3m, table.Value(column, "GTENPO", 1, codeColumn, 10));
            Assert.Equal(kubn * 1000 + 4m, table.Value(column, "GTENPO", 2, codeColumn, 20));
        }

        [Fact]
        public void Having_DropsGroupsWhoseRequestedBudgetsAreAllZero()
        {
            Dialog.Seed(Tables,
                "INSERT INTO YOSAN (KAISYA, KUBN, YMD, TENPO, CD, SIIRE, URIAGE) VALUES " +
                "(1, 1, 20260105, 1, 10, 0, 500), (1, 1, 20260105, 1, 20, 300, 0), (1, 1, 20260105, 1, 30, 0, 0), (1, 1, 20260106, 1, 30, NULL, 0)");
            var form = Dialog.Form(27);
            form.Group(6);
            form.Measures(2, 4);

            var table = form.Run();

            Assert.Equal(2, form.gintRowCo);
            Assert.Equal(500m, table.Value("D27M04", "GBUMON", 10));
            Assert.Equal(300m, table.Value("D27M02", "GBUMON", 20));
            Assert.Null(table.Value("D27M02", "GBUMON", 30));
        }

        [Fact]
        public void SupplierBudget_GroupedByCyouai_ThroughTheSupplierMaster()
        {
            Dialog.Seed(Tables,
                "INSERT INTO SIIRE (KAISYA, CD, CYOUAI) VALUES (1, 10, 5), (1, 20, 5), (1, 30, 6), (2, 40, 6)",
                "INSERT INTO YOSAN (KAISYA, KUBN, YMD, TENPO, CD, URIAGE) VALUES " +
                "(1, 2, 20260105, 1, 10, 100), (1, 2, 20260105, 1, 20, 200), (1, 2, 20260105, 1, 30, 400), (1, 2, 20260105, 1, 40, 800), (1, 1, 20260105, 1, 10, 1600)");
            var form = Dialog.Form(28);
            form.Group(31);
            form.Measures(4);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(300m, table.Value("D28M04", "GCYOUAI", 5));
            Assert.Equal(400m, table.Value("D28M04", "GCYOUAI", 6));
            Assert.Equal(800m, table.Value("D28M04", "GCYOUAI", 0));
        }

        [Fact]
        public void SupplierBudget_CyouaiFilter_JoinsTheSupplierMasterItself()
        {
            Dialog.Seed(Tables,
                "INSERT INTO SIIRE (KAISYA, CD, CYOUAI) VALUES (1, 10, 5), (1, 20, 6), (1, 30, 6)",
                "INSERT INTO YOSAN (KAISYA, KUBN, YMD, TENPO, CD, URIAGE) VALUES (1, 2, 20260105, 1, 10, 100), (1, 2, 20260105, 1, 20, 200), (1, 2, 20260105, 2, 30, 400)");
            var form = Dialog.Form(28);
            form.Group(3);
            form.Where(31, 6, 6);
            form.Measures(4);

            var table = form.Run();

            Assert.Equal(200m, table.Value("D28M04", "GTENPO", 1));
            Assert.Equal(400m, table.Value("D28M04", "GTENPO", 2));
        }

        [Theory]
        [InlineData(4, 7, 7, 10, 20, 30)]
        [InlineData(5, 2, 3, 20, 30, 10)]
        public void DepartmentBudget_ClassFilters_JoinTheDepartmentOnCd(int key, int from, int to, int kept1, int kept2, int left)
        {
            Dialog.Seed(Tables,
                "INSERT INTO BUNRI (KAISYA, CD, GRUP) VALUES (1, 1, 7), (1, 2, 7), (1, 3, 8)",
                "INSERT INTO BUMON (KAISYA, CD, GRUP) VALUES (1, 10, 1), (1, 20, 2), (1, 30, 3)",
                "INSERT INTO YOSAN (KAISYA, KUBN, YMD, TENPO, CD, URIAGE) VALUES (1, 1, 20260105, 1, 10, 100), (1, 1, 20260105, 1, 20, 200), (1, 1, 20260105, 1, 30, 300)");
            var form = Dialog.Form(27);
            form.Group(6);
            form.Where(key, from, to);
            form.Measures(4);

            var table = form.Run();

            Assert.Equal(2, form.gintRowCo);
            Assert.Equal(kept1 * 10m, table.Value("D27M04", "GBUMON", kept1));
            Assert.Equal(kept2 * 10m, table.Value("D27M04", "GBUMON", kept2));
            Assert.Null(table.Value("D27M04", "GBUMON", left));
        }

        [Fact]
        public void StoreBudget_StoreGroupFilter_JoinsTheStoreMaster()
        {
            SeedEveryKind();
            Dialog.Seed(new[] { "TENPO" }, "INSERT INTO TENPO (KAISYA, CD, GRUP) VALUES (1, 1, 3), (1, 2, 4)");
            var form = Dialog.Form(30);
            form.Group(1);
            form.Where(36, 4, 4);
            form.Measures(4);

            var table = form.Run();

            Assert.Equal(2, form.gintRowCo);
            Assert.Equal(4004m, table.Value("D30M04", "GDATE", 20260110));
            Assert.Equal(4032m, table.Value("D30M04", "GDATE", 20260112));
        }

        [Fact]
        public void DepartmentBudget_FreeList_OnCd()
        {
            SeedEveryKind();
            var form = Dialog.Form(27);
            form.Group(6);
            form.Where(1, 20260101, 20260131);
            form.Where(6, 0, 9999);
            form.mblnBumonFree = true;
            form.mstrWhereInBumon = "IN (20, 30)";
            form.Measures(4);

            var table = form.Run();

            Assert.Equal(2, form.gintRowCo);
            Assert.Equal(1004m, table.Value("D27M04", "GBUMON", 20));
            Assert.Equal(1032m, table.Value("D27M04", "GBUMON", 30));
        }

        // No budget measure requested (quantity only) and a first key without a GROUP BY column: no empty HAVING, no bare comma.
        [Theory]
        [InlineData(27)]
        [InlineData(28)]
        [InlineData(29)]
        [InlineData(30)]
        [InlineData(38)]
        public void Budget_WithoutBudgetMeasures_FirstKeyWithoutAColumn(int kind)
        {
            SeedEveryKind();
            var form = Dialog.Form(kind);
            form.Group(2, 3);
            form.Where(1, 20260101, 20260131);
            form.Measures(1);

            var table = form.Run();

            Assert.False(form.gblnCancel);
            Assert.Equal(2, form.gintRowCo);
            Assert.Equal(0m, table.Value("GTIME", "GTENPO", 2));
        }
    }
}
