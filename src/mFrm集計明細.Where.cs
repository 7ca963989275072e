/*
 * Turns the from/to values chosen for each basic item into WHERE text. fncWhere_Range and
 * fncWhere_RangeStr each return one AND clause or an empty string. fncWhere_Join and
 * fncWhere_Syohn wrap the numeric form and add the needed master join only when a clause results,
 * so an open range never widens the FROM list. subWhere_共通 picks the column and upper bound for
 * one item number and appends the result to mstrSQL_Where. subWhere_部門区分 adds the
 * department-master flag conditions.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Frm集計明細
{
    public partial class mFrm集計明細 : Form
    {
        /// <summary>範囲条件: From = To は「=」、全範囲(0～lngMax)は条件なし、他は BETWEEN</summary>
        private string fncWhere_Range(string strColumn, int intNo, long lngMax)
        {
            long lngFrom = gPara基本[intNo].lngFrom;
            long lngTo = gPara基本[intNo].lngTo;
            // Equality is tested first, so From = To = 0 yields = 0 rather than no condition.
            // Example with lngMax 99999: 5..5 gives A.TENPO = 5, 0..99999 gives nothing, and
            // 10..20 gives BETWEEN 10 AND 20. The bounds are not reordered, so From above To gives
            // a BETWEEN that matches no rows.
            if (lngFrom == lngTo)
            {
                return "  AND  " + strColumn + " = " + Conversions.ToString(lngFrom);
            }
            // Any lngTo at or above lngMax counts as open-ended when From is 0, so the condition
            // is dropped.
            if (lngFrom == 0L && lngTo >= lngMax)
            {
                return "";
            }
            return "  AND  " + strColumn + " BETWEEN " + Conversions.ToString(lngFrom) + " AND " + Conversions.ToString(lngTo);
        }

        /// <summary>文字の範囲条件 (品番、カラー名称、サイズ名称)</summary>
        private string fncWhere_RangeStr(string strColumn, string strFrom, string strTo)
        {
            // TextCompare false makes this an ordinal, case-sensitive comparison.
            if (Operators.CompareString(strFrom, strTo, TextCompare: false) == 0)
            {
                return "  AND  " + strColumn + " = '" + EscapeSqlLiteral(strFrom) + "'";
            }
            // Only the exact pair of one space and fifteen z characters counts as the full range.
            // Any other pair still produces a BETWEEN on Oracle's string ordering.
            if (Operators.CompareString(strFrom, " ", TextCompare: false) == 0 && Operators.CompareString(strTo, "zzzzzzzzzzzzzzz", TextCompare: false) == 0)
            {
                return "";
            }
            return "  AND  " + strColumn + " BETWEEN '" + EscapeSqlLiteral(strFrom) + "' AND '" + EscapeSqlLiteral(strTo) + "'";
        }

        /// <summary>
        /// 明細テーブル(A)に共通のキーの条件: 店舗・部門・仕入先・メーカー・JAN・担当者・品番・カラー・サイズ・季節、
        /// 商品マスター(D)・部門(B)・分類(C)・店舗(I)を結合するキー。日付など各テーブル固有のキーは呼出元で作る。
        /// </summary>
        private void subWhere_共通(int intNo)
        {
            string strWhere = "";
            // Only the listed item numbers produce text. Any other intNo, including 1, leaves
            // strWhere empty and appends nothing.
            switch (intNo)
            {
                case 3:
                    // When the free-selection flag is set, the prebuilt mstrWhereInTenpo text
                    // follows the column and the from/to range is ignored. Items 6, 7, 8, 11, 26
                    // and 29 use the same pattern.
                    strWhere = mblnTenpoFree ? "  AND  A.TENPO " + mstrWhereInTenpo : fncWhere_Range("A.TENPO", intNo, 99999L);
                    break;
                case 4:
                    // C.GRUP needs both the department and the classification joins. They are
                    // added only when a condition was produced, department first.
                    strWhere = fncWhere_Range("NVL(C.GRUP, 0 )", intNo, 9999L);
                    if (strWhere != "" && !blnTable[1])
                    {
                        subBUMON_Add();
                    }
                    if (strWhere != "" && !blnTable[2])
                    {
                        subBUNRI_Add();
                    }
                    break;
                case 5:
                    // Item 5 filters on B.GRUP and joins through subBUMON_Add under flag 1.
                    strWhere = fncWhere_Join("NVL(B.GRUP , 0 )", intNo, 9999L, 1, subBUMON_Add);
                    break;
                case 6:
                    strWhere = mblnBumonFree ? "  AND  A.BUMON " + mstrWhereInBumon : fncWhere_Range("A.BUMON", intNo, 9999L);
                    break;
                case 7:
                    strWhere = mblnSiireFree ? "  AND  A.SIIRE " + mstrWhereInSiire : fncWhere_Range("A.SIIRE", intNo, 999999999L);
                    break;
                case 8:
                    strWhere = mblnMakerFree ? "  AND  A.MAKER " + mstrWhereInMaker : fncWhere_Range("A.MAKER", intNo, 999999999L);
                    break;
                case 9:
                    // Items 9, 14, 15, 16, 19 and 35, and item 34 when gintBuyer_Bukacd is 0,
                    // filter on product-master columns and add the D join through fncWhere_Syohn.
                    strWhere = fncWhere_Syohn("NVL(D.CLASS , 0 )", intNo, 99999999L);
                    break;
                case 10:
                    strWhere = fncWhere_Range("A.JAN", intNo, 9999999999999L);
                    break;
                case 11:
                    strWhere = mblnTantoFree ? "  AND  A.TANTO " + mstrWhereInTanto : fncWhere_Range("A.TANTO", intNo, 9999999999999L);
                    break;
                case 14:
                    strWhere = fncWhere_Syohn("NVL(D.SYUKYU , 0 )", intNo, 99L);
                    break;
                case 15:
                    strWhere = fncWhere_Syohn("NVL(D.REPOT , 0 )", intNo, 9999L);
                    break;
                case 16:
                    strWhere = fncWhere_Syohn("NVL(D.TANABAN , 0 )", intNo, 99999999L);
                    break;
                case 19:
                    strWhere = fncWhere_Syohn("NVL(D.ITAK , 0 )", intNo, 9L);
                    break;
                case 26:
                    // The string items 26, 32 and 33 take their bounds from the gstr fields, not
                    // from gPara基本.
                    strWhere = mblnHINBANFree ? "  AND  A.HINBAN  " + mstrWhereInHINBAN : fncWhere_RangeStr("A.HINBAN", gstrHINBANFrom, gstrHINBANTo);
                    break;
                case 27:
                    strWhere = fncWhere_Range("A.COLONO", intNo, 9999L);
                    break;
                case 28:
                    strWhere = fncWhere_Range("A.SIZENO", intNo, 9999L);
                    break;
                case 29:
                    strWhere = mblnKisetuFree ? "  AND  A.KISETU " + mstrWhereInKisetu : fncWhere_Range("A.KISETU", intNo, 9999L);
                    break;
                case 32:
                    strWhere = fncWhere_RangeStr("A.COLOR", gstrCOLORNMFrom, gstrCOLORNMTo);
                    break;
                case 33:
                    strWhere = fncWhere_RangeStr("A.SSIZE", gstrSIZENMFrom, gstrSIZENMTo);
                    break;
                case 34:
                    if (gintBuyer_Bukacd == 0)
                    {
                        strWhere = fncWhere_Syohn("NVL(D.TANTO , 0 )", intNo, 9999999999999L);
                    }
                    else
                    {
                        // With a nonzero gintBuyer_Bukacd, the buyer join (flag 9) supplies TANTO,
                        // matching the column chosen by the head builders.
                        strWhere = fncWhere_Join("NVL(K.TANTO , 0 )", intNo, 9999999999999L, 9, subSYOHN_Add_Buyer);
                    }
                    break;
                case 35:
                    strWhere = fncWhere_Syohn("NVL(D.SSDATE , 0 )", intNo, 99999999L);
                    break;
                case 36:
                    strWhere = fncWhere_Join("NVL(I.GRUP, 0 )", intNo, 999L, 7, subTENPO_ADD);
                    break;
                case 37:
                    strWhere = fncWhere_Join("NVL(I.GYOUTAICD, 0 )", intNo, 999L, 7, subTENPO_ADD);
                    break;
            }
            // Appends directly to mstrSQL_Where, so the caller must already have started it with a
            // WHERE clause.
            mstrSQL_Where += strWhere;
        }

        /// <summary>商品マスター(D)の列の範囲条件。条件があれば D を結合する</summary>
        private string fncWhere_Syohn(string strColumn, int intNo, long lngMax)
        {
            return fncWhere_Join(strColumn, intNo, lngMax, 3, subSYOHN_Add);
        }

        /// <summary>範囲条件。条件があれば blnTable[intTable] の表を subAdd で結合する</summary>
        private string fncWhere_Join(string strColumn, int intNo, long lngMax, int intTable, Action subAdd)
        {
            string strWhere = fncWhere_Range(strColumn, intNo, lngMax);
            // The join is added only when a clause was produced and the table's flag in blnTable
            // is clear, so a full range leaves the FROM list unchanged.
            if (strWhere != "" && !blnTable[intTable])
            {
                subAdd();
            }
            return strWhere;
        }

        /// <summary>部門マスターの在庫区分・部門区分による条件 (subSYOHN_Where の最後と同じ)</summary>
        private void subWhere_部門区分()
        {
            // Both conditions read B, so each first ensures the department join. They are
            // independent, and both may apply.
            if (gblnBumonZkubnNot2)
            {
                if (!blnTable[1])
                {
                    subBUMON_Add();
                }
                mstrSQL_Where += "  AND  NVL(B.ZKUBN , 0 ) !=  2 ";
            }
            if (gintBumonBkubn1 == 1)
            {
                if (!blnTable[1])
                {
                    subBUMON_Add();
                }
                mstrSQL_Where += "  AND  NVL(B.BKUBN1 , 0 ) =  0 ";
            }
        }
    }
}
