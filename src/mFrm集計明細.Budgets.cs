/*
 * Adds the WHERE conditions for budget queries. Each kind's method passes its KUBN number to one
 * shared routine, which limits rows to that budget kind. For every key the caller asked to filter,
 * the routine then appends a condition only if that kind's rows carry the key. Range conditions
 * come from fncWhere_Range, store and group keys go through subWhere_共通, and free selections use
 * the prebuilt mstrWhereIn* text.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Frm集計明細
{
    public partial class mFrm集計明細 : Form
    {
        /// <summary>部門予算 (YOSAN.KUBN = 1, A.CD = 部門)</summary>
        private void subYOSAN_Where_27()
        {
            subYOSAN_Where_種類(1);
        }

        /// <summary>仕入先予算 (KUBN = 2, A.CD = 仕入先)</summary>
        private void subYOSAN_Where_28()
        {
            subYOSAN_Where_種類(2);
        }

        /// <summary>担当者予算 (KUBN = 3, A.CD = 担当者)</summary>
        private void subYOSAN_Where_29()
        {
            subYOSAN_Where_種類(3);
        }

        /// <summary>店舗予算 (KUBN = 4)</summary>
        private void subYOSAN_Where_30()
        {
            subYOSAN_Where_種類(4);
        }

        /// <summary>入荷担当者予算 (KUBN = 5, A.CD = 入荷担当者)</summary>
        private void subYOSAN_Where_38()
        {
            subYOSAN_Where_種類(5);
        }

        /// <summary>予算の種類(KUBN 1-5)ごとに subYOSAN_基本_NN が列を与えるキー (A.CD は 1: 6 部門, 2: 7 仕入先, 3: 11 担当者, 5: 34 入荷担当者)</summary>
        private static readonly int[][] mintYOSAN_Key =
        {
            null,
            new[] { 1, 3, 4, 5, 6, 29 },
            new[] { 1, 3, 7, 29, 31 },
            new[] { 1, 3, 11, 29 },
            new[] { 1, 3, 29, 36, 37 },
            new[] { 1, 3, 29, 34 },
        };

        /// <summary>予算の種類 intKUBN の行に限り、その種類のキーの条件を付ける</summary>
        private void subYOSAN_Where_種類(int intKUBN)
        {
            string strWhere;
            mstrSQL_Where += "  AND  A.KUBN = " + Conversions.ToString(intKUBN);
            for (int intNo = 1; intNo <= C_基本; intNo++)
            {
                // A filter on a key this budget kind does not carry is skipped without notice. For
                // example, a range on key 11 has no effect on a KUBN 1 budget.
                if (!gPara基本[intNo].blnWhereFlag || System.Array.IndexOf(mintYOSAN_Key[intKUBN], intNo) < 0)
                {
                    continue;
                }
                strWhere = "";
                switch (intNo)
                {
                    case 1:
                        strWhere = fncWhere_Range("A.YMD", intNo, 99999999L);
                        break;
                    case 3:
                    case 29:
                    case 36:
                    case 37:
                        // strWhere stays empty for these keys, so any condition for them comes
                        // from subWhere_共通 alone.
                        subWhere_共通(intNo);
                        break;
                    case 4:
                    case 5:
                        // 部門(B)は A.CD で先に結合しておく。subWhere_共通 は結合済みの B を使う
                        if (fncWhere_Range("B.GRUP", intNo, 9999L) != "" && !blnTable[1])
                        {
                            subBUMON_Add_Yosan();
                        }
                        subWhere_共通(intNo);
                        break;
                    case 6:
                        // With a free selection, the prebuilt mstrWhereInBumon text follows A.CD
                        // directly, so it must carry its own operator. Without one, the key's
                        // range bounds the code.
                        strWhere = mblnBumonFree ? "  AND  A.CD " + mstrWhereInBumon : fncWhere_Range("A.CD", intNo, 9999L);
                        break;
                    case 7:
                        strWhere = mblnSiireFree ? "  AND  A.CD " + mstrWhereInSiire : fncWhere_Range("A.CD", intNo, 999999999L);
                        break;
                    case 11:
                        strWhere = mblnTantoFree ? "  AND  A.CD " + mstrWhereInTanto : fncWhere_Range("A.CD", intNo, 9999999999999L);
                        break;
                    case 31:
                        strWhere = fncWhere_Range("NVL(H.CYOUAI , 0 )", intNo, 9999L);
                        // Table H is requested only when a condition was actually produced and
                        // blnTable[6] is still false.
                        if (strWhere != "" && !blnTable[6])
                        {
                            subSIIRE_ADD_YOSAN();
                        }
                        break;
                    case 34:
                        strWhere = fncWhere_Range("A.CD", intNo, 9999999999999L);
                        break;
                }
                mstrSQL_Where += strWhere;
            }
        }
    }
}
