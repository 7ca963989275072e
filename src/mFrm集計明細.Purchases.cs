/*
 * Builds the stock-movement query and the purchase filters shared by the other purchase queries.
 * subMake_SQL_IDO resets every SQL field and picks one movement kind. It then fills the columns,
 * detail sums and filters in that order and concatenates the pieces. subMake_SQL_AllSIIRE extends
 * the purchase query with all kinds and details and concatenates again. subSIIRE_Where turns each
 * key that has a condition into WHERE text, and subSSIIRE_Where reuses it for purchases since the
 * last inventory.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Frm集計明細
{
    public partial class mFrm集計明細 : Form
    {
        /// <summary>移動のSQL文作成 (17-22: 区分 1, 11, 2, 12, 3, 4 をひとつずつ)</summary>
        private void subMake_SQL_IDO(int int取得)
        {
            mstrSQL = "";
            mstrSQL_Head = " SELECT ";
            mstrSQL_Head += gParaヒント[8].strHinto;
            mstrSQL_Item = "";
            mstrSQL_From = " FROM  IDOTZ A ";
            mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(gintIni会社) + " AND A.DELDATE = 0 ";
            mstrSQL_Group = "";
            // Clears the join flags so the builders below request each join afresh for this query.
            subTable_Chk_Clear();
            switch (int取得)
            {
                case 17:
                    mstrSQL_Where += "  AND A.KUBN  = 1 ";
                    break;
                case 18:
                    mstrSQL_Where += "  AND A.KUBN  = 11 ";
                    break;
                case 19:
                    mstrSQL_Where += "  AND A.KUBN  = 2 ";
                    break;
                case 20:
                    mstrSQL_Where += "  AND A.KUBN  = 12 ";
                    break;
                case 21:
                    mstrSQL_Where += "  AND A.KUBN  = 3 ";
                    break;
                case 22:
                    mstrSQL_Where += "  AND A.KUBN  = 4 ";
                    break;
            }

            // Each of these builders appends to the shared fields, so mstrSQL is assembled only
            // after all four have run.
            subMKUBN_棚卸管理();
            subIDO_基本();
            subItemI_通常(int取得);
            subSIIRE_Where(blnIDO: true);
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>仕入(全体)のSQL文作成 (53)。subMake_SQL_SIIRE は 13-16 以外には区分も明細も付けないので、それに全区分と明細を足す</summary>
        private void subMake_SQL_AllSIIRE(int int取得)
        {
            subMake_SQL_SIIRE(int取得);
            mstrSQL_Where += "  AND A.KUBN  IN ( 1 , 11 , 2 , 12 , 3 , 4) ";
            subItemS_通常(int取得);
            // Rebuilt so that mstrSQL includes the kind filter and sum columns appended after
            // subMake_SQL_SIIRE returned.
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>
        /// 仕入・移動(SITZM, IDOTZ)のWHERE文を作成。blnPeriod = false のときは日付(1)を呼出元が付ける、
        /// blnIDO = true (subIDO_基本 で集計する移動) のときは移動区分・相手店舗(40-43)も絞る
        /// </summary>
        private void subSIIRE_Where(bool blnPeriod = true, bool blnIDO = false)
        {
            for (int intNo = 1; intNo <= C_基本; intNo++)
            {
                // Keys from 40 upward are applied only to the movement query; on purchase queries
                // they are skipped even when flagged.
                if (!gPara基本[intNo].blnWhereFlag || (intNo >= 40 && !blnIDO))
                {
                    continue;
                }
                // 結合を足す関数(fncWhere_Syohn など)は mstrSQL_Where に書くので、条件は受けてから足す
                string strWhere = "";
                switch (intNo)
                {
                    case 1:
                        strWhere = blnPeriod ? fncWhere_Range("A.S_DATE", intNo, 99999999L) : "";
                        break;
                    case 30:
                        strWhere = fncWhere_Syohn("NVL(D.HINKUBN2 , 0 )", intNo, 9L);
                        break;
                    case 31:
                        strWhere = fncWhere_Range("A.CYOUAI", intNo, 9999L);
                        break;
                    case 40:
                        strWhere = fncWhere_Range("A.FRKUBN", intNo, 99L);
                        break;
                    case 41:
                        strWhere = fncWhere_Range("A.ATEN", intNo, 99999L);
                        break;
                    case 42:
                        strWhere = fncWhere_Join("NVL(J.GRUP, 0 )", intNo, 999L, 8, subATEN_ADD);
                        break;
                    case 43:
                        strWhere = fncWhere_Join("NVL(J.GYOUTAICD, 0 )", intNo, 999L, 8, subATEN_ADD);
                        break;
                    default:
                        subWhere_共通(intNo);
                        break;
                }
                mstrSQL_Where += strWhere;
            }
            // Runs once after all keys, so the department-class condition always comes last in the
            // WHERE text.
            subWhere_部門区分();
        }

        /// <summary>
        /// 棚卸後の仕入・移動(7-9, 10, 59, 60)のWHERE文を作成: 期間の始めまで (Z.STDATE の後は FROM 側)。
        /// _TJ 形式(gblnTanaJanFlag)は内側の問合せで日付を自分で付ける
        /// </summary>
        private void subSSIIRE_Where()
        {
            // Snapshot of the FROM text, so that a join added by the key conditions can be
            // detected below.
            string strFrom = mstrSQL_From;
            if (!gblnTanaJanFlag)
            {
                subWhere_期間前();
            }
            subSIIRE_Where(blnPeriod: false);
            // The Replace needs the exact text ' A ' + old FROM + line break inside mstrSQL_Item;
            // if that text is absent, nothing changes.
            if (gblnTanaJanFlag && mstrSQL_From != strFrom)
            {
                // _TJ 形式は FROM を内側の問合せ (FROM SITZM/IDOTZ A の後) に写し済み: 条件で結合したマスターをそこへ足す
                mstrSQL_Item = mstrSQL_Item.Replace(" A " + strFrom + "\r\n", " A " + mstrSQL_From + "\r\n");
            }
        }
    }
}
