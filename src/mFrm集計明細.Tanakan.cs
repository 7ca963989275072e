/*
 * Restricts an aggregate query to the rows listed in TANAKAN for the company, store and terminal
 * held in gintIni会社, gintIni店舗 and gintIni端末. Sub商品条件追加 and Sub部門条件追加 append an inline view
 * aliased R to mstrSQL_From5 and its join condition to mstrSQL_Where5; fncTANAKAN_From builds the
 * view's FROM with TYOU 1 or 2. The wrappers only change which column of A is compared. Callers
 * clear both strings first and add only one of the two, since each reuses the alias R.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Frm集計明細
{
    public partial class mFrm集計明細 : Form
    {
        /// <summary>棚卸管理(TANAKAN)の商品(TYOU = 1)に限る</summary>
        private void Sub商品条件追加(string strJAN = "A.JAN")
        {
            mstrSQL_From5 += "  ,( SELECT NVL(S.TTENPO,0) AS TKTENPO , NVL(S.TJAN,0) AS TKJAN ";
            mstrSQL_From5 += fncTANAKAN_From(1) + " ) R ";
            // When gblnAllTenpoOnly is set, the store of A is not compared, so a key listed for
            // any store keeps the row. R is a comma join, so a key listed twice in R makes each
            // matching A row count twice in the sums.
            if (!gblnAllTenpoOnly)
            {
                mstrSQL_Where5 += "  AND  A.TENPO = R.TKTENPO AND " + strJAN + " = R.TKJAN ";
            }
            else
            {
                mstrSQL_Where5 += "  AND  " + strJAN + " = R.TKJAN ";
            }
        }

        /// <summary>棚卸管理(TANAKAN)の部門(TYOU = 2)に限る</summary>
        private void Sub部門条件追加(string strBUMON = "A.BUMON")
        {
            mstrSQL_From5 += "  ,( SELECT NVL(S.TTENPO,0) AS TKTENPO , NVL(S.TBUMON,0) AS TKBUMON ";
            mstrSQL_From5 += fncTANAKAN_From(2) + " ) R ";
            if (!gblnAllTenpoOnly)
            {
                mstrSQL_Where5 += "  AND  A.TENPO = R.TKTENPO AND " + strBUMON + " = R.TKBUMON ";
            }
            else
            {
                mstrSQL_Where5 += "  AND  " + strBUMON + " = R.TKBUMON ";
            }
        }

        private string fncTANAKAN_From(int intTYOU)
        {
            return "    FROM TANAKAN S WHERE S.KAISYA = " + Conversions.ToString(gintIni会社)
                + " AND S.TENPO = " + Conversions.ToString(gintIni店舗)
                + " AND S.TNMTNO = " + Conversions.ToString(gintIni端末)
                + " AND S.TYOU = " + Conversions.ToString(intTYOU);
        }

        /// <summary>商品マスター(SYOHN)の JAN は A.CD</summary>
        private void Sub商品条件追加_SYOHN()
        {
            Sub商品条件追加("A.CD");
        }

        /// <summary>予算(YOSAN 部門)の部門は A.CD</summary>
        private void Sub部門条件追加_予算()
        {
            Sub部門条件追加("A.CD");
        }

        private void Sub部門条件追加_棚卸()
        {
            Sub部門条件追加();
        }

        private void Sub商品条件追加_棚卸()
        {
            Sub商品条件追加();
        }
    }
}
