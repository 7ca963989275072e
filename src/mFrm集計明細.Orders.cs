/*
 * Builds the order-related statements by reusing the purchase, movement, sales and order builders,
 * then narrowing their result. Each wrapper lets the base builder assemble every fragment and
 * mstrSQL. It then appends its own KUBN condition, date condition or measures, and concatenates
 * mstrSQL again from the same fragments. The rebuild is needed because the string built by the
 * base call does not see later changes to the fragments.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Frm集計明細
{
    public partial class mFrm集計明細 : Form
    {
        /// <summary>発注(65): subMake_SQL_HACYU(66) と同じく HACYU から。入荷済みの発注(SIENDDATE > 0)</summary>
        private void subMake_SQL_HACYU_S(int int取得)
        {
            // The base builder sees gblnSIEndDate as false while it runs. The caller's value is
            // restored right after, so later statements in the loop still use the user's setting.
            bool blnSIEndDate = gblnSIEndDate;
            gblnSIEndDate = false;
            subMake_SQL_HACYU(int取得);
            gblnSIEndDate = blnSIEndDate;
            // Only orders with SIENDDATE set pass. The condition is placed after the base WHERE
            // and before Where5.
            mstrSQL_Where += "  AND  A.SIENDDATE > 0 ";
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>発注(HACYU)の WHERE: 年月日は gintH_Type で NDATE / NDATE1、品区分2 は A.HINKUBN2、他は明細テーブル共通</summary>
        private void subHACYU_Where()
        {
            // Columns whose WHERE flag is off add nothing. The date column uses A.NDATE when
            // gintH_Type is 0 and A.NDATE1 for any other value.
            for (int intNo = 1; intNo <= C_基本; intNo++)
            {
                if (!gPara基本[intNo].blnWhereFlag)
                {
                    continue;
                }
                switch (intNo)
                {
                    case 1:
                        mstrSQL_Where += fncWhere_Range(gintH_Type == 0 ? "A.NDATE" : "A.NDATE1", intNo, 99999999L);
                        break;
                    case 30:
                        mstrSQL_Where += fncWhere_Range("A.HINKUBN2", intNo, 9L);
                        break;
                    default:
                        subWhere_共通(intNo);
                        break;
                }
            }
            // The department-category condition is always added last, after every per-column
            // condition.
            subWhere_部門区分();
        }

        /// <summary>
        /// 発注仕入(33, 34): 仕入(13-16)と同じ SITZM・期間・キー・WHERE で、KUBN の分け方だけが直前入荷の 7, 8 と同じ。
        /// subSIIRE_Item は 33, 34 に何も付けないので、ここで区分と明細を足して組み直す
        /// </summary>
        private void subMake_SQL_HSIIRE(int int取得)
        {
            subMake_SQL_SIIRE(int取得);
            // Statement 33 keeps KUBN 4, and statement 34 keeps KUBN 1, 2, 11 and 12.
            mstrSQL_Where += int取得 == 33 ? "  AND A.KUBN  = 4 " : "  AND A.KUBN  IN ( 1 ,2, 11,12 ) ";
            subItemS_通常(int取得);
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>
        /// 発注移動(35, 61, 62): 移動(17-22)と同じ IDOTZ・期間・キー・明細・WHERE で、KUBN は直前移動の 10, 59, 60 と同じ。
        /// subMake_SQL_IDO は 17-22 にしか区分を付けないので、35 は全区分のまま、61, 62 はここで区分を足して組み直す
        /// </summary>
        private void subMake_SQL_HIDO(int int取得)
        {
            subMake_SQL_IDO(int取得);
            // Statement 35 adds no KUBN condition. Statements 61 and 62 get the same sets that 59
            // and 60 use.
            switch (int取得)
            {
                case 61:
                    mstrSQL_Where += " AND A.KUBN IN ( 1, 2, 3, 4 ) ";
                    break;
                case 62:
                    mstrSQL_Where += " AND A.KUBN IN ( 11, 12, 51 ) ";
                    break;
            }
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>
        /// 発注売上(36, 37): 売上(23-25)と同じ URTZM・期間・キー・WHERE で、KUBN は直前売上の 11, 12 と同じ。
        /// subURIAGE_Item は 36, 37 に何も付けないので、ここで区分と明細を足して組み直す
        /// </summary>
        private void subMake_SQL_HURIAGE(int int取得)
        {
            subMake_SQL_URIAGE(int取得);
            // This maps to the previous-sales codes: 36 − 25 = 11 and 37 − 25 = 12.
            mstrSQL_Where += fncSURIAGE_KUBN(int取得 - 25);
            subItemU_通常(int取得);
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }
    }
}
