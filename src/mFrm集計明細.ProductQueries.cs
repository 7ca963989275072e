/*
 * Builds SQL SELECT text for product master rows and for opening stock rows, using string fragment
 * fields shared across the form. Each builder resets the head, item, from, where and group
 * fragments, clears the join flags, and lets helper methods append columns and conditions. It then
 * joins the fragments into mstrSQL in one fixed order. subSYOHN_Item turns flagged detail indexes
 * into MAX columns per product code, and subSYOHN_Where turns flagged basic-condition indexes into
 * AND clauses, calling join helpers first where needed. All of this state lives in form fields, so
 * one statement must be finished before another builder starts.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Windows.Forms;
using clsCommDB;

namespace Frm集計明細
{
    public partial class mFrm集計明細 : Form
    {
        /// <summary>
        /// Builds the product query grouped by A.CD. int取得 selects the prefix from mstr取得 that goes
        /// into every item alias. The head already holds the code column, which is why every item
        /// fragment added later starts with a comma.
        /// </summary>
        private void subMake_SQL_SYOHN(int int取得)
        {
            // Every fragment is cleared first because these fields are shared with the other
            // builders, and leftovers from an earlier statement would otherwise be joined into
            // this one.
            mstrSQL = "";
            mstrSQL_Head = " SELECT ";
            // The gParaヒント[0] text goes right after SELECT, before the first column.
            mstrSQL_Head += gParaヒント[0].strHinto;
            // The code column is aliased with mstr基本[10], the same index that subSYOHN_Where uses
            // for its A.CD condition.
            mstrSQL_Head = mstrSQL_Head + " NVL(A.CD,  0 ) AS  " + mstr基本[10];
            mstrSQL_Item = " ";
            // FROM holds only SYOHN A here. Any other alias used later in WHERE must be added to
            // mstrSQL_From by a join helper.
            mstrSQL_From = " FROM  SYOHN A ";
            mstrSQL_From5 = "";

            // 基本WHERE文
            mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(gintIni会社) + " AND A.DELDATE = 0 ";
            // From5 and Where5 are emptied before the optional product-condition helper runs, so
            // they hold only what that helper adds for this statement.
            mstrSQL_Where5 = "";

            if (gblnTanaJanFlag)
            {
                Sub商品条件追加_SYOHN();
            }

            // Every item column is wrapped in MAX, so grouping by A.CD alone returns one row per
            // product code.
            mstrSQL_Group = " GROUP BY A.CD ";
            // This runs before subSYOHN_Where, which skips a join helper when the matching
            // blnTable entry is already true.
            subTable_Chk_Clear();

            // 品番商品
            subSYOHN_Item(int取得);

            // Where文
            subSYOHN_Where();

            // すべてを合成する
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>
        /// Walks detail indexes 1 through C_明細 and appends one MAX(NVL(...)) column for each index
        /// whose blnGetFlag is set. The do-while runs the body for index 1 even if C_明細 is below 1.
        /// For example, with gPara明細[2] flagged and int取得 = 0, it appends ",MAX(NVL(A.UKIN,0)) AS "
        /// followed by mstr取得[0] + mstr明細[2].
        /// </summary>
        private void subSYOHN_Item(int int取得)
        {
            int intNo = 1;
            do
            {
                if (gPara明細[intNo].blnGetFlag)
                {
                    // The alias joins the fetch prefix and the detail name, so the same detail
                    // gets a different column name for each int取得.
                    string strName = mstr取得[int取得] + mstr明細[intNo];
                    switch (intNo)
                    {
                        case 1:
                            // Numeric columns default to 0 through NVL, so a null value never wins
                            // MAX over a real value of 0 or more.
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.BUMON  ,0 )) AS " + strName;
                            break;
                        case 2:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.UKIN   ,0 )) AS " + strName;
                            break;
                        case 3:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.UKINS  ,0 )) AS " + strName;
                            break;
                        case 4:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.DKIN   ,0 )) AS " + strName;
                            break;
                        case 5:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.DKINS  ,0 )) AS " + strName;
                            break;
                        case 6:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.TANABAN  ,0 )) AS " + strName;
                            break;
                        case 7:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.ITAK     ,0 )) AS " + strName;
                            break;
                        case 8:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.SIIRE     ,0 )) AS " + strName;
                            break;
                        case 9:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.TEIKA     ,0 )) AS " + strName;
                            break;
                        case 10:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.ZKOSU     ,0 )) AS " + strName;
                            break;
                        case 11:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.COLONO    ,0 )) AS " + strName;
                            break;
                        case 12:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.SIZENO    ,0 )) AS " + strName;
                            break;
                        case 13:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.TANTO   ,0 )) AS " + strName;
                            break;
                        case 14:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.UDATE   ,0 )) AS " + strName;
                            break;
                        case 15:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.SSDATE  ,0 )) AS " + strName;
                            break;
                        case 16:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.ESDATE  ,0 )) AS " + strName;
                            break;
                        // Index 17 adds no column even when flagged, and indexes above 20 fall to
                        // the default branch and add nothing.
                        case 17:
                            break;
                        case 18:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.MAKER   ,0 )) AS " + strName;
                            break;
                        case 19:
                            // The text columns HINBAN and NM default to a single space instead of
                            // 0.
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.HINBAN ,' ' )) AS " + strName;
                            break;
                        case 20:
                            mstrSQL_Item = mstrSQL_Item + " ,MAX(NVL(A.NM     ,' ' )) AS " + strName;
                            break;
                        default:
                            break;
                    }
                }
                intNo++;
            }
            while (intNo <= C_明細);
        }

        /// <summary>通常品のWHERE文を作成</summary>
        private void subSYOHN_Where()
        {
            // Walks basic indexes 1 through C_基本. For each flagged index, equal From and To give
            // "=", and otherwise BETWEEN is used unless the range covers that column's full
            // default span. Equality is tested first, so From 0 To 0 yields "= 0" and is not
            // skipped as a full range.
            int intNo = 1;
            do
            {
                if (gPara基本[intNo].blnWhereFlag)
                {
                    switch (intNo)
                    {
                        case 1:
                            break;

                        case 2:
                            break;

                        case 3:
                            // A nonzero gintSyohnTenpoLock replaces the store filter with TENPO =
                            // 0, whatever the From/To values or free list say.
                            if (gintSyohnTenpoLock == 0)
                            {
                                // mstrWhereInTenpo is appended right after the column name, so it
                                // must supply the rest of the predicate, operator included.
                                if (mblnTenpoFree)
                                {
                                    mstrSQL_Where = mstrSQL_Where + "  AND  A.TENPO  " + mstrWhereInTenpo;
                                }
                                else if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                                {
                                    mstrSQL_Where = mstrSQL_Where + "  AND  A.TENPO = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                                }
                                else if (gPara基本[intNo].lngFrom != 0L || gPara基本[intNo].lngTo < 99999L)
                                {
                                    mstrSQL_Where =
                                        mstrSQL_Where + "  AND  A.TENPO  BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                                }
                            }
                            else
                            {
                                mstrSQL_Where += "  AND  A.TENPO = 0 ";
                            }
                            break;

                        case 4:
                            // Here the full-range test comes first, so the join helpers run only
                            // when a real filter is applied.
                            if (gPara基本[intNo].lngFrom == 0L && gPara基本[intNo].lngTo >= 9999L)
                            {
                                break;
                            }
                            // Alias C is not declared in the FROM that subMake_SQL_SYOHN builds,
                            // so both helpers run before it is referenced. Each helper is skipped
                            // when its blnTable flag is already true.
                            if (!blnTable[1])
                            {
                                subBUMON_Add();
                            }
                            if (!blnTable[2])
                            {
                                subBUNRI_Add();
                            }
                            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(C.GRUP, 0 ) = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(C.GRUP, 0 ) BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 5:
                            if (gPara基本[intNo].lngFrom == 0L && gPara基本[intNo].lngTo >= 9999L)
                            {
                                break;
                            }
                            // The B.GRUP condition calls only the blnTable[1] helper, while the
                            // C.GRUP condition above also calls the blnTable[2] one.
                            if (!blnTable[1])
                            {
                                subBUMON_Add();
                            }
                            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(B.GRUP , 0 ) = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(B.GRUP , 0 ) BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 6:
                            // Department uses the same pattern as store: free list first, then
                            // equality, then BETWEEN unless From is 0 and To is 9999 or more.
                            if (mblnBumonFree)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.BUMON " + mstrWhereInBumon;
                            }
                            else if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.BUMON = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else if (gPara基本[intNo].lngFrom != 0L || gPara基本[intNo].lngTo < 9999L)
                            {
                                mstrSQL_Where =
                                    mstrSQL_Where + "  AND  A.BUMON BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 7:
                            if (mblnSiireFree)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.SIIRE " + mstrWhereInSiire;
                            }
                            else if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.SIIRE = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else if (gPara基本[intNo].lngFrom != 0L || gPara基本[intNo].lngTo < 999999999L)
                            {
                                mstrSQL_Where =
                                    mstrSQL_Where + "  AND  A.SIIRE BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 8:
                            if (mblnMakerFree)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.MAKER " + mstrWhereInMaker;
                            }
                            else if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.MAKER = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else if (gPara基本[intNo].lngFrom != 0L || gPara基本[intNo].lngTo < 999999999L)
                            {
                                mstrSQL_Where =
                                    mstrSQL_Where + "  AND  A.MAKER BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 9:
                            // CLASS is wrapped in NVL, so with From = To = 0 a product whose CLASS
                            // is null also matches.
                            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(A.CLASS , 0 ) = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else if (gPara基本[intNo].lngFrom != 0L || gPara基本[intNo].lngTo < 99999999L)
                            {
                                mstrSQL_Where =
                                    mstrSQL_Where + "  AND  NVL(A.CLASS , 0 ) BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 10:
                            // The CD upper bound does not fit in int, so lngFrom and lngTo are
                            // compared as long values.
                            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.CD    = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else if (gPara基本[intNo].lngFrom != 0L || gPara基本[intNo].lngTo < 9999999999999L)
                            {
                                mstrSQL_Where =
                                    mstrSQL_Where + "  AND  A.CD    BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        // Flagged indexes 1, 2, 11 to 13, 17, 18 and 20 produce no condition in
                        // this builder.
                        case 11:
                            break;

                        case 12:
                            break;

                        case 13:
                            break;

                        case 14:
                            // From 0 To 99 skips the filter, and From 1 To 3 adds "NVL(A.SYUKYU,
                            // 0) BETWEEN 1 AND 3".
                            if (gPara基本[intNo].lngFrom == 0L && gPara基本[intNo].lngTo >= 99L)
                            {
                                break;
                            }
                            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(A.SYUKYU , 0) = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(A.SYUKYU , 0 ) BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 15:
                            if (gPara基本[intNo].lngFrom == 0L && gPara基本[intNo].lngTo >= 9999L)
                            {
                                break;
                            }
                            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(A.REPOT , 0) = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(A.REPOT , 0 ) BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 16:
                            if (gPara基本[intNo].lngFrom == 0L && gPara基本[intNo].lngTo >= 99999999L)
                            {
                                break;
                            }
                            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(A.TANABAN , 0) = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(A.TANABAN , 0 ) BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 17:
                            break;

                        case 18:
                            break;

                        case 19:
                            // ITAK counts as fully covered only for From 0 with To 9 or more.
                            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.ITAK = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else if (gPara基本[intNo].lngFrom != 0L || gPara基本[intNo].lngTo < 9L)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.ITAK BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 20:
                            break;

                        case 26:
                            // HINBAN takes its bounds from gstrHINBANFrom and gstrHINBANTo, not
                            // from lngFrom and lngTo. The strings are compared ordinally, because
                            // TextCompare is false.
                            if (mblnHINBANFree)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.HINBAN  " + mstrWhereInHINBAN;
                            }
                            else if (Operators.CompareString(gstrHINBANFrom, gstrHINBANTo, TextCompare: false) == 0)
                            {
                                // The value is passed through EscapeSqlLiteral before it is placed
                                // between quotes.
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.HINBAN = '" + EscapeSqlLiteral(gstrHINBANFrom) + "'";
                            }
                            else if (Operators.CompareString(gstrHINBANFrom, " ", TextCompare: false) != 0 ||
                                     Operators.CompareString(gstrHINBANTo, "zzzzzzzzzzzzzzz", TextCompare: false) != 0)
                            {
                                mstrSQL_Where = mstrSQL_Where + " AND  A.HINBAN  BETWEEN '" + EscapeSqlLiteral(gstrHINBANFrom) + "' AND '" + EscapeSqlLiteral(gstrHINBANTo) + "'";
                            }
                            break;

                        case 27:
                            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.COLONO = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else if (gPara基本[intNo].lngFrom != 0L || gPara基本[intNo].lngTo < 9999L)
                            {
                                mstrSQL_Where =
                                    mstrSQL_Where + "  AND  A.COLONO BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 28:
                            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.SIZENO = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else if (gPara基本[intNo].lngFrom != 0L || gPara基本[intNo].lngTo < 9999L)
                            {
                                mstrSQL_Where =
                                    mstrSQL_Where + "  AND  A.SIZENO BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 29:
                            if (mblnKisetuFree)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.KISETU " + mstrWhereInKisetu;
                            }
                            else if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  A.KISETU = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else if (gPara基本[intNo].lngFrom != 0L || gPara基本[intNo].lngTo < 9999L)
                            {
                                mstrSQL_Where =
                                    mstrSQL_Where + "  AND  A.KISETU BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 34:
                            if (gPara基本[intNo].lngFrom == 0L && gPara基本[intNo].lngTo >= 9999999999999L)
                            {
                                break;
                            }
                            // gintBuyer_Bukacd decides which alias supplies TANTO. When it is 0,
                            // alias D is used after subSYOHN_Add (blnTable[3]). Otherwise alias K
                            // is used after subSYOHN_Add_BuyerSYOHN (blnTable[9]).
                            if (gintBuyer_Bukacd == 0)
                            {
                                if (!blnTable[3])
                                {
                                    subSYOHN_Add();
                                }
                                if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                                {
                                    mstrSQL_Where = mstrSQL_Where + "  AND  NVL(D.TANTO , 0 ) = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                                }
                                else
                                {
                                    mstrSQL_Where =
                                        mstrSQL_Where + "  AND  NVL(D.TANTO , 0 ) BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                                }
                            }
                            else
                            {
                                if (!blnTable[9])
                                {
                                    subSYOHN_Add_BuyerSYOHN();
                                }
                                if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                                {
                                    mstrSQL_Where = mstrSQL_Where + "  AND  NVL(K.TANTO , 0 ) = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                                }
                                else
                                {
                                    mstrSQL_Where =
                                        mstrSQL_Where + "  AND  NVL(K.TANTO , 0 ) BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                                }
                            }
                            break;

                        case 35:
                            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                // SSDATE is compared through NVL, so null dates count as 0 and
                                // match From = To = 0.
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(A.SSDATE, 0 ) = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else if (gPara基本[intNo].lngFrom != 0L || gPara基本[intNo].lngTo < 99999999L)
                            {
                                mstrSQL_Where =
                                    mstrSQL_Where + "  AND  NVL(A.SSDATE , 0 ) BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 36:
                            if (gPara基本[intNo].lngFrom == 0L && gPara基本[intNo].lngTo >= 999L)
                            {
                                break;
                            }
                            if (!blnTable[7])
                            {
                                subTENPO_ADD();
                            }
                            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(I.GRUP, 0 ) = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(I.GRUP, 0 ) BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        case 37:
                            if (gPara基本[intNo].lngFrom == 0L && gPara基本[intNo].lngTo >= 999L)
                            {
                                break;
                            }
                            if (!blnTable[7])
                            {
                                subTENPO_ADD();
                            }
                            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo)
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(I.GYOUTAICD, 0 ) = " + Conversions.ToString(gPara基本[intNo].lngFrom);
                            }
                            else
                            {
                                mstrSQL_Where = mstrSQL_Where + "  AND  NVL(I.GYOUTAICD, 0 ) BETWEEN " + Conversions.ToString(gPara基本[intNo].lngFrom) + " AND " + Conversions.ToString(gPara基本[intNo].lngTo);
                            }
                            break;

                        default:
                            break;
                    }
                }
                intNo++;
            }
            while (intNo <= C_基本);
            // Runs after the loop every time, even when no index is flagged.
            subWhere_部門区分();
        }

        /// <summary>
        /// Doubles every single quote, so O'X becomes O''X inside a quoted literal. A null input is
        /// returned as null, which string concatenation treats as empty.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>在庫始めのSQL文作成</summary>
        private void subMake_SQL_SZAIKO(int int取得)
        {
            // The fragments are reset the same way as in subMake_SQL_SYOHN, because they are
            // shared fields.
            mstrSQL = "";
            mstrSQL_Head = " SELECT ";
            // This query uses hint slot 10, not slot 0.
            mstrSQL_Head += gParaヒント[10].strHinto;

            mstrSQL_Item = "";

            // ZAITZ is read together with the derived table Z, which gives one starting date per
            // store.
            mstrSQL_From = " FROM  ZAITZ A ";
            mstrSQL_From += "  ,( ";
            mstrSQL_From += " SELECT ";
            // Z gives each TENPO code an STDATE equal to the latest TANRI TAN_DATE strictly before
            // gPara基本[1].lngFrom. The LEFT JOIN together with NVL gives 0 for a store with no such
            // row. For example, with TANRI dates 100 and 200 and lngFrom 150, STDATE is 100.
            mstrSQL_From += "    NVL(TN.CD,0) AS TTENPO, ";
            mstrSQL_From += "    MAX(NVL(TA.TAN_DATE,0)) AS STDATE ";
            mstrSQL_From += " FROM ";
            mstrSQL_From += "    TENPO TN ";
            // The checked cast throws OverflowException when lngFrom is outside int range, before
            // mstrSQL is composed.
            mstrSQL_From += "    LEFT JOIN TANRI TA ON (TA.KAISYA=TN.KAISYA AND TA.CD=TN.CD AND TA.TAN_DATE < " + Conversions.ToString(checked((int)gPara基本[1].lngFrom)) + " AND TA.DELDATE=0) ";
            mstrSQL_From += " WHERE ";
            mstrSQL_From += "    NVL(TN.KAISYA, 0 ) = " + Conversions.ToString(gintIni会社);
            mstrSQL_From += " GROUP BY ";
            mstrSQL_From += "    TN.CD ";
            mstrSQL_From += " ) Z ";

            mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(gintIni会社) + " AND A.DELDATE = 0 ";
            // A is joined to Z by store and must have S_DATE equal to Z's date, so only stock rows
            // dated exactly at that store's starting date remain.
            mstrSQL_Where += "  AND  A.TENPO  =  Z.TTENPO ";
            mstrSQL_Where += "  AND  A.S_DATE =  Z.STDATE ";

            // No GROUP BY is set here, so any grouping must come from the helpers called below.
            mstrSQL_Group = "";
            subTable_Chk_Clear();

            // gintBaraType 0 keeps MKUBN 0 and 1, and any other value keeps MKUBN 0 and 2.
            if (gintBaraType == 0)
            {
                mstrSQL_Where += " AND A.MKUBN IN ( 0 , 1 ) ";
            }
            else
            {
                mstrSQL_Where += " AND A.MKUBN IN ( 0 , 2 ) ";
            }

            mstrSQL_From5 = "";
            mstrSQL_Where5 = "";
            // gblnTanaFlag takes precedence. Sub商品条件追加 runs only when gblnTanaFlag is false and
            // gblnTanaJanFlag is true.
            if (gblnTanaFlag)
            {
                Sub部門条件追加();
            }
            else if (gblnTanaJanFlag)
            {
                Sub商品条件追加();
            }

            // The basic part, the items and the conditions are added in this order, each appending
            // to the fragments reset above, before the final join.
            subZAIKO_基本();
            subItem_04(int取得);
            subSZAIKO_Where();

            // 合成
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }
    }
}
