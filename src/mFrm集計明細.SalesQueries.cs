/*
 * Builds the sales-side queries on the form's shared SQL fields: a product-master listing per
 * store and product, an all-kinds sales aggregation, and a sales aggregation with kind, inventory
 * and campaign filters. Each builder resets the fields and join flags and adds its fixed filters.
 * subURIAGE_基本 then writes the grouping columns and their joins, and the item builder adds SUM
 * columns and kind filters. The filter builder runs last, before Head, Item, From, From5, Where,
 * Where5 and Group are concatenated in that order.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Data.OracleClient;
using System.Runtime;

namespace Frm集計明細
{
    public partial class mFrm集計明細 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Lists SYOHN rows, one per store and product code. Detail columns come from subSYOHN_Item
        /// and filters from subSYOHN_Where. GROUP BY is fixed to these two columns instead of
        /// coming from mintGroup.
        /// </summary>
        private void subMake_SQL_Tenpo_SYOHN(int int取得)
        {
            mstrSQL = "";

            mstrSQL_Head = " SELECT ";
            mstrSQL_Head += gParaヒント[0].strHinto;
            mstrSQL_Head += "  NVL(A.TENPO,  0 ) AS  " + mstr基本[3];
            mstrSQL_Head += " ,NVL(A.CD   ,  0 ) AS  " + mstr基本[10];

            mstrSQL_Item = " ";
            mstrSQL_From = " FROM  SYOHN A ";

            mstrSQL_From5 = "";

            mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(gintIni会社);
            // gblnDelete_Get switches between live products (DELDATE 0) and deleted products only
            // (DELDATE above 0); the two sets are never returned together.
            if (gblnDelete_Get == false)
            {
                mstrSQL_Where += " AND A.DELDATE = 0 ";
            }
            else
            {
                mstrSQL_Where += " AND A.DELDATE > 0 ";
            }
            // A nonzero gintSetDate keeps products whose SETDATE is on or before it; zero applies
            // no limit.
            if (gintSetDate != 0)
            {
                mstrSQL_Where += " AND A.SETDATE <= " + Conversions.ToString(gintSetDate);
            }

            mstrSQL_Where5 = "";
            if (gblnTanaJanFlag == true)
            {
                Sub商品条件追加_SYOHN();
            }

            mstrSQL_Group = " GROUP BY A.TENPO , A.CD ";

            // Cleared after the fixed parts and before the builders, which request joins through
            // these flags.
            subTable_Chk_Clear();

            subSYOHN_Item(int取得);

            subSYOHN_Where();

            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>
        /// Aggregates all sales kinds 1, 11, 2 and 12 by the chosen grouping keys. Unlike
        /// subMake_SQL_URIAGE, it takes no kind from int取得 and no campaign-customer filter. It is
        /// reused for all sales (51, 52) and, with the table name swapped, for layaway.
        /// </summary>
        private void subMake_SQL_TimeZone(int int取得)
        {
            mstrSQL = "";

            mstrSQL_Head = " SELECT ";
            mstrSQL_Head += gParaヒント[4].strHinto;

            mstrSQL_Item = "";
            mstrSQL_From = " FROM  URTZM A ";

            mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(gintIni会社) + " AND A.DELDATE = 0 ";

            mstrSQL_Group = "";

            subTable_Chk_Clear();

            mstrSQL_Where += "  AND A.KUBN  IN ( 1 , 11 , 2 , 12 ) ";

            // gintBaraType 0 keeps MKUBN 0 and 1; any other value keeps 0 and 2. MKUBN 0 rows are
            // therefore included either way.
            if (gintBaraType == 0)
            {
                mstrSQL_Where += " AND A.MKUBN IN ( 0 , 1 ) ";
            }
            else
            {
                mstrSQL_Where += " AND A.MKUBN IN ( 0 , 2 ) ";
            }

            // Emptied before the condition helpers, because those helpers append to these fields,
            // as Sub企画顧客条件追加 does with +=.
            mstrSQL_From5 = "";
            mstrSQL_Where5 = "";

            // The department condition wins when both inventory flags are set; the product
            // condition is used only when gblnTanaFlag is false.
            if (gblnTanaFlag == true)
            {
                Sub部門条件追加();
            }
            else if (gblnTanaJanFlag == true)
            {
                Sub商品条件追加();
            }

            subURIAGE_基本();

            subAllURIAGE_Item(int取得);

            subURIAGE_Where();
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>
        /// Same skeleton as subMake_SQL_TimeZone, plus the campaign-customer filter and a kind
        /// chosen by int取得.
        /// </summary>
        private void subMake_SQL_URIAGE(int int取得)
        {
            mstrSQL = "";

            mstrSQL_Head = " SELECT ";
            mstrSQL_Head += gParaヒント[4].strHinto;

            mstrSQL_Item = "";
            mstrSQL_From = " FROM  URTZM A ";

            mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(gintIni会社) + " AND A.DELDATE = 0 ";

            mstrSQL_Group = "";

            subTable_Chk_Clear();

            // This broad set is ANDed with the narrower one that subURIAGE_Item adds. Kind 23 ends
            // up with 1 and 11, kind 24 with 2 and 12, and kind 25 keeps all four.
            mstrSQL_Where += "  AND A.KUBN  IN ( 1 , 11 , 2 , 12 ) ";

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

            if (gblnTanaFlag == true)
            {
                Sub部門条件追加();
            }
            else if (gblnTanaJanFlag == true)
            {
                Sub商品条件追加();
            }

            // Independent of the inventory flags: the campaign-customer subquery Q is added on top
            // of either inventory condition.
            if (gblnKIKAKU_KMF == true)
            {
                Sub企画顧客条件追加();
            }

            // Grouping columns go into Head before the detail sums, which start with commas.
            // subURIAGE_Where runs last so it can read the join flags, such as blnTable[4], set
            // while grouping.
            subURIAGE_基本();

            subURIAGE_Item(int取得);

            subURIAGE_Where();
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }



        private void subURIAGE_基本()
        {
            int intMemberNo = 0;
            int intSQLNo = 0;

            for (intMemberNo = 0; intMemberNo <= mintGROUP_Max; intMemberNo++)
            {
                intSQLNo = mintGroup[intMemberNo];
                if (intMemberNo == 0)
                {
                    mstrSQL_Group += " GROUP BY  ";
                }
                else
                {
                    mstrSQL_Head += " , ";
                    // No comma is written before a group term for C_端末番号, key 31 or codes above
                    // 37, nor before any term has been written. A case that writes no group term
                    // needs its code in this test. The & operators evaluate every operand but give
                    // the same result as &&. Example: keys {1, 18} give 'GROUP BY A.S_DATE ,
                    // NVL(F.ESUB ,0)'.
                    if (intSQLNo != C_端末番号 & intSQLNo != 31 & intSQLNo <= 37 & !mstrSQL_Group.EndsWith("GROUP BY  "))
                    {
                        mstrSQL_Group += " , ";
                    }
                }

                switch (intSQLNo)
                {
                    case 1:
                        mstrSQL_Head += " NVL(A.S_DATE,  0 ) AS  " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.S_DATE ";
                        break;

                    case 2:
                        mstrSQL_Head += " NVL(A.UTIME,  0 ) AS  " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.UTIME ";
                        break;

                    case 3:
                        mstrSQL_Head += " NVL(A.TENPO,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.TENPO ";
                        break;

                    case 5: //商品部門
                        mstrSQL_Head += " NVL(B.GRUP,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(B.GRUP , 0) ";
                        if (blnTable[1] == false)
                        {
                            subBUMON_Add();
                        }
                        break;

                    // Key 4 needs the B and C joins, and key 5 only B. Each helper is called only
                    // while its flag is still false.
                    case 4: //商品単品
                        mstrSQL_Head += " NVL(C.GRUP,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(C.GRUP , 0) ";
                        if (blnTable[1] == false)
                        {
                            subBUMON_Add();
                        }
                        if (blnTable[2] == false)
                        {
                            subBUNRI_Add();
                        }
                        break;
                    case 6: //部門
                        mstrSQL_Head += " NVL(A.BUMON,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.BUMON ";
                        break;

                    case 7: //仕入先
                        mstrSQL_Head += " NVL(A.SIIRE,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.SIIRE ";
                        break;

                    case 8: //メーカー
                        mstrSQL_Head += " NVL(A.MAKER,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.MAKER ";
                        break;

                    case 9: //分類
                        mstrSQL_Head += " NVL(D.CLASS,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(D.CLASS ,0) ";
                        if (blnTable[3] == false)
                        {
                            subSYOHN_Add();
                        }
                        break;

                    case 10: //JAN
                        mstrSQL_Head += " NVL(A.JAN,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.JAN ";
                        break;

                    case 11: //担当者
                        mstrSQL_Head += " NVL(A.TANTO,  0 )  " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.TANTO ";
                        break;

                    case 12: //客コード
                        mstrSQL_Head += " NVL(A.KYAKU,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.KYAKU ";
                        break;

                    case 13: //特別客
                        mstrSQL_Head += " NVL(A.KYKSO,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.KYKSO ";
                        break;

                    case 14: //SU区分
                        mstrSQL_Head += " NVL(D.SYUKYU,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(D.SYUKYU ,0) ";
                        if (blnTable[3] == false)
                        {
                            subSYOHN_Add();
                        }
                        break;

                    case 15: //分類集計区分
                        mstrSQL_Head += " NVL(D.REPOT,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(D.REPOT ,0) ";
                        if (blnTable[3] == false)
                        {
                            subSYOHN_Add();
                        }
                        break;

                    case 16: //棚番
                        mstrSQL_Head += " NVL(D.TANABAN,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(D.TANABAN ,0) ";
                        if (blnTable[3] == false)
                        {
                            subSYOHN_Add();
                        }
                        break;

                    case 17: //端末 範囲指定
                        mstrSQL_Head += " 0 AS  " + mstr基本[intSQLNo];
                        break;

                    case 18: //時間帯用エリア千
                        mstrSQL_Head += " NVL(F.ESUB,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(F.ESUB ,0) ";
                        // subURIAGE_Where tests the same blnTable[4] to add the A.UTIME band range
                        // for this join.
                        if (blnTable[4] == false)
                        {
                            subTimeZone_Add();
                        }
                        break;

                    case 19: //イタクラ区分
                        mstrSQL_Head += " NVL(A.ITAK,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.ITAK ";
                        break;

                    case 20: //入力番号
                        mstrSQL_Head += " NVL(A.REGNO,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.REGNO ";
                        break;

                    case 21: //売上訂正区分
                        mstrSQL_Head += " NVL(A.URKIN,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.URKIN ";
                        break;

                    case 22: //地区コード
                        mstrSQL_Head += " NVL(G.CHIKU, 0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(G.CHIKU ,0) ";
                        if (blnTable[5] == false)
                        {
                            subKMF_Add();
                        }
                        break;

                    case 23:
                        mstrSQL_Head += " NVL(G.TYMD, 0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(G.TYMD ,0) ";
                        if (blnTable[5] == false)
                        {
                            subKMF_Add();
                        }
                        break;

                    case 24: //客忠誠度
                        mstrSQL_Head += " NVL(G.RANK, 0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(G.RANK , 0) ";
                        if (blnTable[5] == false)
                        {
                            subKMF_Add();
                        }
                        break;

                    case 25: //郵便番号数値化
                        // Hyphens are removed before TO_NUMBER; the select, the group term and the
                        // key 25 filter all use this same expression.
                        mstrSQL_Head += " NVL(TO_NUMBER(REPLACE(G.ZIPCD,'-','')),0) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(TO_NUMBER(REPLACE(G.ZIPCD,'-','')),0) ";
                        if (blnTable[5] == false)
                        {
                            subKMF_Add();
                        }
                        break;

                    case 26: //品番
                        mstrSQL_Head += " NVL(A.HINBAN,' ' ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.HINBAN ";
                        break;

                    case 27: //色番
                        mstrSQL_Head += " NVL(A.COLONO, 0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.COLONO ";
                        break;

                    case 28: //サイズNO
                        mstrSQL_Head += " NVL(A.SIZENO, 0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.SIZENO ";
                        break;

                    case 29: //季節
                        mstrSQL_Head += " NVL(A.KISETU, 0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.KISETU ";
                        break;

                    case 30: //ＰＢ区分
                        mstrSQL_Head += " NVL(D.HINKUBN2, 0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(D.HINKUBN2 , 0)";
                        if (blnTable[3] == false)
                        {
                            subSYOHN_Add();
                        }
                        break;

                    case 31: //屋台コード
                        // Key 31 is constant 0 with no group term, which is why the comma test
                        // above excludes 31.
                        mstrSQL_Head += " 0 AS  " + mstr基本[intSQLNo];
                        break;

                    case 32: //カラー
                        mstrSQL_Head += " NVL(A.COLOR,' ' ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.COLOR ";
                        break;

                    case 33: //サイズ
                        mstrSQL_Head += " NVL(A.SSIZE,' ' ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " A.SSIZE ";
                        break;

                    case 34: //Buyer用担当者
                        // As on the purchase side, alias D under blnTable[3] is used when
                        // gintBuyer_Bukacd is 0; otherwise alias K under blnTable[9] is used.
                        if (gintBuyer_Bukacd == 0)
                        {
                            mstrSQL_Head += " NVL(D.TANTO, 0 ) AS " + mstr基本[intSQLNo];
                            mstrSQL_Group += " NVL(D.TANTO , 0)";
                            if (blnTable[3] == false)
                            {
                                subSYOHN_Add();
                            }
                        }
                        else
                        {
                            mstrSQL_Head += " NVL(K.TANTO, 0 ) AS " + mstr基本[intSQLNo];
                            mstrSQL_Group += " NVL(K.TANTO , 0)";
                            if (blnTable[9] == false)
                            {
                                subSYOHN_Add_Buyer();
                            }
                        }
                        break;
                    case 35: //催し
                        mstrSQL_Head += " NVL(D.SSDATE,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(D.SSDATE,0) ";
                        if (blnTable[3] == false)
                        {
                            subSYOHN_Add();
                        }
                        break;
                    case 36: //地区コード
                        mstrSQL_Head += " NVL(I.GRUP,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(I.GRUP,0) ";
                        if (blnTable[7] == false)
                        {
                            subTENPO_ADD();
                        }
                        break;
                    case 37: //業態コード
                        mstrSQL_Head += " NVL(I.GYOUTAICD,  0 ) AS " + mstr基本[intSQLNo];
                        mstrSQL_Group += " NVL(I.GYOUTAICD,0) ";
                        if (blnTable[7] == false)
                        {
                            subTENPO_ADD();
                        }
                        break;
                }
            }
        }

        private void subURIAGE_Item(int int取得)
        {
            // Kinds 23 and 24 add a KUBN subset before the common detail sums. Kind 25 sums A.NEBK
            // through subItemU_値引 and adds no kind filter. Any other kind adds neither.
            switch (int取得)
            {
                case 23: //通常
                    mstrSQL_Where += "  AND A.KUBN  IN ( 1 , 11 ) ";
                    subItemU_通常(int取得);
                    break;

                case 24: //返品
                    mstrSQL_Where += "  AND A.KUBN  IN ( 2 , 12 ) ";
                    subItemU_通常(int取得);
                    break;

                case 25: //値引
                    subItemU_値引(int取得);
                    break;
            }
        }

        /// <summary>
        /// Appends one SUM column per flagged detail number from 1 to C_明細, named
        /// mstr取得[int取得]+mstr明細[i]. Only details 1 to 4, 12, 14 and 15 have a sales column; the
        /// others add nothing. Each column starts with a comma so it follows the grouping columns
        /// in mstrSQL_Head.
        /// </summary>
        private void subItemU_通常(int int取得)
        {
            int i;
            string strItem;

            strItem = mstr取得[int取得];

            // Example: with details 1 and 4 flagged, the loop appends SUM(NVL(A.KOSU,0)) and
            // SUM(NVL(A.URKEI,0)) under the kind's prefix.
            for (i = 1; i <= C_明細; i++)
            {
                if (gPara明細[i].blnGetFlag == true)
                {
                    string strName = strItem + mstr明細[i];
                    switch (i)
                    {
                        case 1: //数量
                            mstrSQL_Item += " ,SUM(NVL(A.KOSU   ,0 )) AS " + strName;
                            break;

                        case 2: //売変抜
                            mstrSQL_Item += " ,SUM(NVL(A.DKEI   ,0 )) AS " + strName;
                            break;

                        case 3: //売上原価
                            mstrSQL_Item += " ,SUM(NVL(A.UKEI   ,0 )) AS " + strName;
                            break;

                        case 4: //売上売価
                            mstrSQL_Item += " ,SUM(NVL(A.URKEI  ,0 )) AS " + strName;
                            break;

                        case 12: //売上再計
                            mstrSQL_Item += " ,SUM(NVL(A.URKEIS ,0 )) AS " + strName;
                            break;

                        case 14: //売変確定
                            mstrSQL_Item += " ,SUM(NVL(A.DKEIS  ,0 )) AS " + strName;
                            break;

                        case 15: //売上確定
                            mstrSQL_Item += " ,SUM(NVL(A.UKEIS  ,0 )) AS " + strName;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Sums A.NEBK under the name for detail 4 and, separately, under the name for detail C_担当,
        /// so both columns hold the same total when both flags are set. The leading + is a unary
        /// plus and leaves the value unchanged.
        /// </summary>
        private void subItemU_値引(int int取得)
        {
            string strItem;

            strItem = mstr取得[int取得];

            if (gPara明細[4].blnGetFlag == true)
            {
                string strName = strItem + mstr明細[4];
                mstrSQL_Item += " ,+SUM(NVL(A.NEBK ,0 )) AS " + strName;
            }
            if (gPara明細[C_担当].blnGetFlag == true)
            {
                string strName = strItem + mstr明細[C_担当];
                mstrSQL_Item += " ,+SUM(NVL(A.NEBK ,0 )) AS " + strName;
            }
        }
    }
}
