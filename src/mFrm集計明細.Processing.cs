/*
 * Drives the whole totalling run and holds the SQL builders for customer sales, stock movement
 * since the last inventory, and purchases. subMain_Syori walks the statement numbers from 1 to
 * C_取得. For each number enabled in gPara取得, a builder resets the shared mstrSQL_* fragments and
 * blnTable flags, appends grouping columns, measures and conditions, and concatenates mstrSQL.
 * fncDATA_Get then runs that SQL on the shared connection and loads the rows into mdtb明細. The join
 * helpers add each lookup table under a fixed alias and mark it in blnTable so it is never joined
 * twice. A cancel or a SQL error sets gblnCancel, which ends the loop after the current statement.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Frm集計明細
{
    public partial class mFrm集計明細 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the customer count statement on the sales table URTZM. It reuses the sales
        /// grouping and condition builders and adds only the receipt-count measure from
        /// subKYAKU_Item.
        /// </summary>
        private void subMake_SQL_KYAKU(int int取得)
        {
            mstrSQL = "";
            mstrSQL_Head = " SELECT ";
            mstrSQL_Head += gParaヒント[4].strHinto;
            mstrSQL_Item = "";
            mstrSQL_From = " FROM  URTZM A ";
            // Mode 0 keeps only undeleted rows. Mode 1 keeps undeleted rows with KUBN 1 or 2, plus
            // rows with KUBN 93 or 94 whatever their DELDATE; subKYAKU_Item counts those last two
            // with weight 2.
            switch (gintDenpVoid)
            {
                case 0:
                    {
                        mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(gintIni会社) + " AND A.DELDATE = 0 ";
                        break;
                    }

                case 1:
                    {
                        mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(gintIni会社);
                        mstrSQL_Where += "  AND ( ( A.DELDATE = 0 AND A.KUBN = 1 ) ";
                        mstrSQL_Where += "     OR ( A.DELDATE = 0 AND A.KUBN = 2 ) ";
                        mstrSQL_Where += "     OR ( A.KUBN IN( 93, 94 )) ) ";
                        break;
                    }
            }

            mstrSQL_Group = "";
            // Resetting the flags ties them to this statement. The FROM and WHERE strings were
            // just rebuilt, so a flag left true would skip a join the new columns need.
            subTable_Chk_Clear();
            mstrSQL_Where += " AND A.MKUBN IN ( 0 , 1 ) ";
            mstrSQL_From5 = "";
            mstrSQL_Where5 = "";
            // The department filter wins when both flags are set. From5 and Where5 are cleared
            // first so that fragments from the previous statement never reach this one.
            if (gblnTanaFlag)
            {
                Sub部門条件追加();
            }
            else if (gblnTanaJanFlag)
            {
                Sub商品条件追加();
            }

            if (gblnKIKAKU_KMF)
            {
                Sub企画顧客条件追加();
            }

            subURIAGE_基本();
            subKYAKU_Item(int取得);
            subURIAGE_Where();
            // Order matters: the filter joins in From5 follow the main FROM list, and Where5
            // follows the main WHERE, before GROUP BY.
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>
        /// Only measure 6, a receipt count, adds a column here. Every other enabled measure adds
        /// nothing for this statement.
        /// </summary>
        private void subKYAKU_Item(int int取得)
        {
            int int累積;
            string str部頭;
            string str全体;
            str部頭 = mstr取得[int取得];
            {
                var withBlock = gPara明細;
                for (int累積 = 1; int累積 <= C_明細; int累積++)
                {
                    if (withBlock[int累積].blnGetFlag)
                    {
                        str全体 = str部頭 + mstr明細[int累積];
                        switch (int累積)
                        {
                            case 9:
                                {
                                    break;
                                }

                            case 10:
                                {
                                    break;
                                }

                            case 1:
                                {
                                    break;
                                }

                            case 2:
                                {
                                    break;
                                }

                            case 3:
                                {
                                    break;
                                }

                            case 4:
                                {
                                    break;
                                }

                            case 5:
                                {
                                    break;
                                }

                            case 6:
                                {
                                    // Each receipt is packed into one number: store × 10^20 +
                                    // S_DATE × 10^12 + REGNO × 10^8 + DENP. The keys stay distinct
                                    // only while DENP is below 100,000,000, REGNO below 10,000 and
                                    // S_DATE below 10^8. DECODE yields the key only for the named
                                    // KUBN and null otherwise, and COUNT(DISTINCT) skips nulls.
                                    mstrSQL_Item += " , + NVL(COUNT(DISTINCT (DECODE(A.KUBN,1, (A.TENPO * 100000000000000000000 " + "+   A.S_DATE * 1000000000000 " + "+    A.REGNO * 100000000 + A.DENP)))),0)  ";
                                    mstrSQL_Item += "   - NVL(COUNT(DISTINCT (DECODE(A.KUBN,2, (A.TENPO * 100000000000000000000 " + "+   A.S_DATE * 1000000000000 " + "+    A.REGNO * 100000000 + A.DENP)))),0)  ";
                                    // In mode 1, each distinct KUBN 93 receipt subtracts 2 and
                                    // each KUBN 94 receipt adds 2. For example, 5 KUBN 1 receipts,
                                    // 1 KUBN 2 receipt and 1 KUBN 93 receipt give 5 − 1 − 2 = 2.
                                    if (gintDenpVoid == 1)
                                    {
                                        mstrSQL_Item += "   - NVL(COUNT(DISTINCT (DECODE(A.KUBN,93, (A.TENPO * 100000000000000000000 " + "+   A.S_DATE * 1000000000000 " + "+    A.REGNO * 100000000 + A.DENP)))),0) * 2 ";
                                        mstrSQL_Item += "   + NVL(COUNT(DISTINCT (DECODE(A.KUBN,94, (A.TENPO * 100000000000000000000 " + "+   A.S_DATE * 1000000000000 " + "+    A.REGNO * 100000000 + A.DENP)))),0) * 2 ";
                                    }

                                    mstrSQL_Item += " AS " + str全体;
                                    break;
                                }

                            case 7:
                                {
                                    break;
                                }

                            case 8:
                                {
                                    break;
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// subGROUP_Get must run before any grouping builder reads mintGroup. subDataTable_Name
        /// must run before any builder uses the column names or fncDATA_Get loads into mdtb明細.
        /// </summary>
        private void subMain_Syori()
        {
            subGROUP_Get();
            subDataTable_Name();
            // When a part-number range is active, a blank end becomes open: the low bound turns
            // into a single space and the high bound into a run of 'z'. String comparison then
            // covers every code from that side.
            if (gPara基本[26].blnWhereFlag)
            {
                if (Operators.CompareString(gstrHINBANFrom.Trim(), "", false) == 0)
                {
                    gstrHINBANFrom = " ";
                }

                if (Operators.CompareString(gstrHINBANTo.Trim(), "", false) == 0)
                {
                    gstrHINBANTo = "zzzzzzzzzzzzzzz";
                }
            }

            // The bar counts statement numbers, not statements actually run, so disabled numbers
            // still advance it.
            pbrsyori.Maximum = C_取得;
            for (int int表示 = 1; int表示 <= C_取得; int表示++)
            {
                // Numbers above 40 and below C_基本 are passed over entirely: the bar does not move,
                // no statement runs, and cancel is not checked for them.
                if ((int表示 > 40) & int表示 < C_基本)
                {
                }
                else
                {
                    pbrsyori.Value = int表示;
                    // DoEvents lets the cancel button's click run between statements, because this
                    // loop holds the UI thread. The click handler only sets gblnCancel.
                    System.Windows.Forms.Application.DoEvents();
                    if (gPara取得[int表示].blnGetFlag)
                    {
                        {
                            var withBlock = btnCancel;
                            withBlock.Text = "中　止 " + Strings.Format(int表示, "(#0)");
                            withBlock.Refresh();
                        }

                        // Each case only builds mstrSQL. Numbers that share a case share one
                        // builder, which branches on the number itself; for example, 59 and 60
                        // choose different KUBN sets in subMake_SQL_SIDO.
                        switch (int表示)
                        {
                            case 1:
                                {
                                    subZAIDY_Set_Syori();
                                    SubShared_Pool_Flush();
                                    subMake_SQL_SZAIKO(int表示);
                                    break;
                                }

                            case 2:
                                {
                                    break;
                                }

                            case 3:
                                {
                                    // 在庫
                                    subMake_SQL_ZAIKO(int表示);
                                    break;
                                }

                            case 4:
                            case 5:
                                {
                                    subMake_SQL_EZAIKO(int表示);
                                    break;
                                }

                            case 6:
                                {
                                    break;
                                }

                            case 7:
                            case 8:
                            case 9:
                                {
                                    // 直前入荷
                                    subZAIDY_Set_Syori();
                                    SubShared_Pool_Flush();
                                    subMake_SQL_SSIIRE(int表示);
                                    break;
                                }

                            case 10:
                            case 59:
                            case 60:
                                {
                                    // 直前移動
                                    subZAIDY_Set_Syori();
                                    SubShared_Pool_Flush();
                                    subMake_SQL_SIDO(int表示);
                                    break;
                                }

                            case 11:
                            case 12:
                                {
                                    // 直前売上
                                    subZAIDY_Set_Syori();
                                    SubShared_Pool_Flush();
                                    subMake_SQL_SURIAGE(int表示);
                                    break;
                                }

                            case 13:
                            case 14:
                            case 15:
                            case 16:
                                {
                                    // 仕入
                                    subMake_SQL_SIIRE(int表示);
                                    break;
                                }

                            case 17:
                            case 18:
                            case 19:
                            case 20:
                            case 21:
                            case 22:
                                {
                                    // 移動
                                    subMake_SQL_IDO(int表示);
                                    break;
                                }

                            case 23:
                            case 24:
                            case 25:
                                {
                                    // 売上
                                    subMake_SQL_URIAGE(int表示);
                                    break;
                                }

                            case 26:
                                {
                                    // 時刻帯
                                    subMake_SQL_TimeZone(int表示);
                                    break;
                                }

                            case 27:
                            case 28:
                            case 29:
                            case 30:
                            case 38:
                                {
                                    // 予算
                                    subMake_SQL_YOSAN(int表示);
                                    break;
                                }

                            case 31:
                            case 63:
                                {
                                    // 棚卸
                                    subMake_SQL_TANAAll(int表示);
                                    break;
                                }

                            case 32:
                                {
                                    subMake_SQL_TANALast(int表示);
                                    break;
                                }

                            case 33:
                            case 34:
                                {
                                    // 発注仕入
                                    subMake_SQL_HSIIRE(int表示);
                                    break;
                                }

                            case 35:
                            case 61:
                            case 62:
                                {
                                    // 発注移動
                                    subMake_SQL_HIDO(int表示);
                                    break;
                                }

                            case 36:
                            case 37:
                                {
                                    // 発注売上
                                    subMake_SQL_HURIAGE(int表示);
                                    break;
                                }

                            case 39:
                                {
                                    // 売上顧客
                                    subMake_SQL_KYAKU(int表示);
                                    break;
                                }

                            case 40:
                                {
                                    break;
                                }

                            case 41:
                            case 42:
                            case 43:
                            case 44:
                            case 45:
                            case 46:
                            case 47:
                            case 48:
                            case 49:
                            case 50:
                                {
                                    break;
                                }

                            case 51:
                                {
                                    // 売上（全体）
                                    subMake_SQL_AllURIAGE(int表示);
                                    break;
                                }

                            case 52:
                                {
                                    subMake_SQL_AllURIAGE_Spr(int表示);
                                    break;
                                }

                            case 53:
                                {
                                    // 仕入（全体）
                                    subMake_SQL_AllSIIRE(int表示);
                                    break;
                                }

                            case 54:
                                {
                                    // 移動（全体）
                                    subMake_SQL_ALLIDO(int表示);
                                    break;
                                }

                            case 55:
                                {
                                    // 取置
                                    SubMake_SQL_TORIOKI(int表示);
                                    break;
                                }

                            case 56:
                                {
                                    // 営業日
                                    subMake_SQL_EIGYO(int表示);
                                    break;
                                }

                            case 57:
                                {
                                    // 経費
                                    subMake_SQL_KEIHI(int表示);
                                    break;
                                }

                            case 58:
                                {
                                    break;
                                }

                            case 64:
                                {
                                    break;
                                }

                            case 65:
                                {
                                    // 発注
                                    subMake_SQL_HACYU_S(int表示);
                                    break;
                                }

                            case 66:
                                {
                                    // 発注
                                    subMake_SQL_HACYU(int表示);
                                    break;
                                }

                            case 67:
                                {
                                    subMake_SQL_TENPO_SYOHN_MAIN(int表示);
                                    break;
                                }

                            case 68:
                                {
                                    subMake_SQL_Tenpo_SYOHN(int表示);
                                    break;
                                }

                            case 69:
                                {
                                    // 品番
                                    subMake_SQL_HINBAN(int表示);
                                    break;
                                }

                            case 70:
                                {
                                    // 商品
                                    subMake_SQL_SYOHN(int表示);
                                    break;
                                }
                        }

                        // The query runs for every enabled number once the switch is done. Its row
                        // total is ignored here; a failure shows up only through gblnCancel and
                        // gintRowCo.
                        fncDATA_Get(int表示);
                    }

                    // This check runs after the statement completes, so a cancel never interrupts
                    // a running query. Rows already loaded stay in mdtb明細.
                    if (gblnCancel)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Turns the per-column position numbers into an ordered list. mintGroup[position] holds
        /// the column number, and mintGROUP_Max holds the highest position used, or −1 when no
        /// column is grouped. For example, column 3 at position 0 and column 10 at position 1 give
        /// mintGroup[0] = 3, mintGroup[1] = 10 and mintGROUP_Max = 1.
        /// </summary>
        private void subGROUP_Get()
        {
            int intNo;
            mintGROUP_Max = -1;
            for (intNo = 1; intNo <= C_基本; intNo++)
            {
                // An intGroup of 99 marks a column that is not grouped; any other value is that
                // column's position.
                if (gPara基本[intNo].intGroup != 99)
                {
                    mintGroup[gPara基本[intNo].intGroup] = intNo;
                    if (gPara基本[intNo].intGroup > mintGROUP_Max)
                    {
                        mintGROUP_Max = gPara基本[intNo].intGroup;
                    }
                }
            }
        }

        /// <summary>
        /// The join helpers use Oracle's (+) outer-join syntax, so rows of A without a matching
        /// lookup row are kept with nulls, which NVL(...,0) in the grouping columns turns into 0.
        /// The aliases B to K are fixed because the grouping columns refer to them by name. Each
        /// blnTable index must match the checks in the 基本 builders.
        /// </summary>
        private void subBUMON_Add()
        {
            mstrSQL_From += " , BUMON B ";
            mstrSQL_Where += "  AND  A.KAISYA = B.KAISYA(+) ";
            mstrSQL_Where += "  AND  A.BUMON = B.CD(+) ";
            blnTable[1] = true;
        }

        /// <summary>
        /// This is the variant for budget sources, joined to BUMON on A.CD instead of A.BUMON. It
        /// still sets flag 1, so only one of the two BUMON joins can be added per statement.
        /// </summary>
        private void subBUMON_Add_Yosan()
        {
            mstrSQL_From += " , BUMON B ";
            mstrSQL_Where += "  AND  A.KAISYA = B.KAISYA(+) ";
            mstrSQL_Where += "  AND  A.CD = B.CD(+) ";
            blnTable[1] = true;
        }

        /// <summary>
        /// This join goes through B.GRUP, so BUMON B must already be in the FROM list.
        /// </summary>
        private void subBUNRI_Add()
        {
            mstrSQL_From += " , BUNRI C ";
            mstrSQL_Where += "  AND  B.KAISYA = C.KAISYA(+) ";
            mstrSQL_Where += "  AND  B.GRUP  = C.CD(+) ";
            blnTable[2] = true;
        }

        private void subSYOHN_Add()
        {
            mstrSQL_From += " , SYOHN D ";
            mstrSQL_Where += "  AND  A.KAISYA = D.KAISYA(+) ";
            // Lock mode 0 matches the product row of the same store. Any other value uses the
            // store-0 row for every store.
            if (gintSyohnTenpoLock == 0)
            {
                mstrSQL_Where += "  AND  A.TENPO = D.TENPO(+) ";
            }
            else
            {
                mstrSQL_Where += "  AND  0 = D.TENPO(+) ";
            }

            mstrSQL_Where += "  AND  A.JAN = D.CD(+) ";
            blnTable[3] = true;
        }

        /// <summary>
        /// Adds only the derived table F, built from this company's SNAME rows with MAIN 5. It adds
        /// no join condition, so the caller must supply the conditions that tie F to A.
        /// </summary>
        private void subTimeZone_Add()
        {
            mstrSQL_From += " ,( SELECT  NVL(E.SUB   ,0)   AS ESUB " + ", NVL(E.VALUE1  ,0 ) AS EVALUE1 ";
            mstrSQL_From += "           ," + "NVL(E.VALUE2  ,0) AS EVALUE2 ";
            mstrSQL_From += "  FROM SNAME E ";
            mstrSQL_From += " WHERE E.KAISYA = " + Conversions.ToString(gintIni会社) + " AND E.MAIN = 5 ) F ";
            blnTable[4] = true;
        }

        private void subKMF_Add()
        {
            mstrSQL_From += " , KMF G ";
            mstrSQL_Where += "  AND A.KAISYA = G.KAISYA(+) ";
            mstrSQL_Where += "  AND A.CCD = G.CCD(+) ";
            blnTable[5] = true;
        }

        private void subSIIRE_ADD_YOSAN()
        {
            mstrSQL_From += " , SIIRE H ";
            mstrSQL_Where += "  AND  A.KAISYA = H.KAISYA(+) ";
            mstrSQL_Where += "  AND  A.CD     = H.CD(+) ";
            blnTable[6] = true;
        }

        private void subTENPO_ADD()
        {
            mstrSQL_From += " , TENPO I ";
            mstrSQL_Where += "  AND  A.KAISYA = I.KAISYA(+) ";
            mstrSQL_Where += "  AND  A.TENPO  = I.CD(+) ";
            blnTable[7] = true;
        }

        private void subATEN_ADD()
        {
            mstrSQL_From += " , TENPO J ";
            mstrSQL_Where += "  AND  A.KAISYA = J.KAISYA(+) ";
            mstrSQL_Where += "  AND  A.ATEN   = J.CD(+) ";
            blnTable[8] = true;
        }

        /// <summary>
        /// Unlike the other helpers, this is an inner join. K's store is that of the first SYOHN
        /// row for the same JAN found in any store whose BUKACD equals gintBuyer_Bukacd. ROWNUM = 1
        /// takes whichever row Oracle returns first, and products with no such row drop out of the
        /// result.
        /// </summary>
        private void subSYOHN_Add_Buyer()
        {
            mstrSQL_From += " , SYOHN K ";
            mstrSQL_Where += "  AND  A.KAISYA = K.KAISYA ";
            mstrSQL_Where += " AND K.TENPO = ";
            mstrSQL_Where += "  ( SELECT NVL(L.TENPO, 0) FROM SYOHN L,( SELECT NVL(M.CD,0) AS NTENPO ";
            // The store list is written into the SQL text: it is the company's TENPO rows with
            // BUKACD equal to gintBuyer_Bukacd.
            mstrSQL_Where += "      FROM TENPO M WHERE M.KAISYA =" + Conversions.ToString(gintIni会社) + " AND " + Conversions.ToString(gintBuyer_Bukacd) + "= M.BUKACD ) N";
            mstrSQL_Where += "    WHERE " + Conversions.ToString(gintIni会社) + " = L.KAISYA  AND N.NTENPO = L.TENPO ";
            mstrSQL_Where += "      AND A.JAN = L.CD AND ROWNUM =1 ) ";
            mstrSQL_Where += "  AND  A.JAN = K.CD ";
            blnTable[9] = true;
        }

        /// <summary>
        /// This is the same buyer lookup keyed on A.CD instead of A.JAN. It shares flag 9 with
        /// subSYOHN_Add_Buyer, so only one of the two can be added per statement.
        /// </summary>
        private void subSYOHN_Add_BuyerSYOHN()
        {
            mstrSQL_From += " , SYOHN K ";
            mstrSQL_Where += " AND  A.KAISYA = K.KAISYA ";
            mstrSQL_Where += " AND K.TENPO = ";
            mstrSQL_Where += "  ( SELECT NVL(L.TENPO, 0) FROM SYOHN L,( SELECT NVL(M.CD,0) AS NTENPO ";
            mstrSQL_Where += "      FROM TENPO M WHERE M.KAISYA =" + Conversions.ToString(gintIni会社) + " AND " + Conversions.ToString(gintBuyer_Bukacd) + "= M.BUKACD ) N";
            mstrSQL_Where += "    WHERE " + Conversions.ToString(gintIni会社) + " = L.KAISYA  AND N.NTENPO = L.TENPO ";
            mstrSQL_Where += "      AND A.CD = L.CD AND ROWNUM =1 ) ";
            mstrSQL_Where += "  AND  A.CD = K.CD ";
            blnTable[9] = true;
        }

        /// <summary>
        /// Resets flags 1 to 10. Each builder calls it while rebuilding its FROM and WHERE strings,
        /// so the flags always describe the joins present in the current text.
        /// </summary>
        private void subTable_Chk_Clear()
        {
            int intNo;
            for (intNo = 1; intNo <= 10; intNo++)
            {
                blnTable[intNo] = false;
            }
        }

        private void subZAIDY_Set_Syori()
        {
        }

        private void SubShared_Pool_Flush()
        {
        }

        /// <summary>
        /// Runs mstrSQL on the shared command and the connection opened in Load. It returns the row
        /// total of mdtb明細 after loading, which includes rows from earlier statements, or −1 on
        /// failure.
        /// </summary>
        private int fncDATA_Get(object int取得)
        {
            System.Data.OracleClient.OracleDataReader oraReader = null;
            int int件数 = 0;
            try
            {
                gcmdMate.CommandText = mstrSQL;
                gcmdMate.Connection = gcnnMate;
                oraReader = gcmdMate.ExecuteReader();
                // DataTable.Load adds any new result columns, such as D31M02, to mdtb明細. With
                // PreserveChanges it merges rows by primary key if the table has one and otherwise
                // appends them, so successive statements accumulate in one table.
                mdtb明細.Load(oraReader, System.Data.LoadOption.PreserveChanges);
                int件数 = mdtb明細.Rows.Count;
            }
            catch (Exception ex)
            {
                // On any error, the SQL text is logged, gblnCancel ends the loop after this
                // statement, and the reader is closed if it was opened. The Shown handler keeps
                // the zero row count unless cancel was also pressed.
                gobjCommDB.psbログ出力ERR("," + gstrPGMID, mstrSQL, null);
                gblnCancel = true;
                gintRowCo = 0; // 処理件数ゼロとしておく
                oraReader?.Close();
                return -1;
            }

            oraReader.Close();
            return int件数;
        }

        /// <summary>
        /// Builds the movement statement on IDOTZ, limited to rows after each store's last
        /// inventory before the period start. When the product filter flag is on, the per-product
        /// form below builds it instead.
        /// </summary>
        private void subMake_SQL_SIDO(int int取得)
        {
            if (gblnTanaJanFlag)
            {
                subMake_SQL_SIDO_TJ(int取得);
                return;
            }

            mstrSQL = "";
            mstrSQL_Head = " SELECT ";
            mstrSQL_Head += gParaヒント[8].strHinto;
            mstrSQL_Item = "";
            mstrSQL_From = " FROM  IDOTZ A ";
            // Z gives one row per store of this company. STDATE is the latest undeleted TANRI date
            // earlier than gPara基本[1].lngFrom, or 0 when there is none, thanks to the LEFT JOIN
            // and NVL. For example, inventory dates 100, 200 and 300 with lngFrom 250 give STDATE
            // 200, so only movements with S_DATE above 200 count.
            mstrSQL_From += "  ,( ";
            mstrSQL_From += " SELECT ";
            mstrSQL_From += "    NVL(TN.CD,0) AS TTENPO, ";
            mstrSQL_From += "    MAX(NVL(TA.TAN_DATE,0)) AS STDATE ";
            mstrSQL_From += " FROM ";
            mstrSQL_From += "    TENPO TN ";
            mstrSQL_From += "    LEFT JOIN TANRI TA ON (TA.KAISYA=TN.KAISYA AND TA.CD=TN.CD AND TA.TAN_DATE < " + Conversions.ToString(gPara基本[1].lngFrom) + " AND TA.DELDATE=0) ";
            mstrSQL_From += " WHERE ";
            mstrSQL_From += "    NVL(TN.KAISYA, 0 ) = " + Conversions.ToString(gintIni会社);
            mstrSQL_From += " GROUP BY ";
            mstrSQL_From += "    TN.CD ";
            mstrSQL_From += " ) Z ";
            mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(gintIni会社) + " AND A.DELDATE = 0 ";
            mstrSQL_Where += "  AND  A.TENPO  =  Z.TTENPO ";
            mstrSQL_Where += "  AND  A.S_DATE >  Z.STDATE ";
            mstrSQL_Group = "";
            subTable_Chk_Clear();
            // gintBaraType 0 keeps MKUBN 0 and 1, and any other value keeps 0 and 2. The same rule
            // appears in every builder here.
            if (gintBaraType == 0)
            {
                mstrSQL_Where += " AND A.MKUBN IN ( 0 , 1 ) ";
            }
            else
            {
                mstrSQL_Where += " AND A.MKUBN IN ( 0 , 2 ) ";
            }

            // Statements 59 and 60 narrow KUBN to two different sets, while statement 10 keeps
            // every KUBN.
            switch (int取得)
            {
                case 59:
                    {
                        mstrSQL_Where += " AND A.KUBN IN ( 1, 2, 3, 4 ) ";
                        break;
                    }

                case 60:
                    {
                        mstrSQL_Where += " AND A.KUBN IN ( 11, 12, 51 ) ";
                        break;
                    }
            }

            mstrSQL_From5 = "";
            mstrSQL_Where5 = "";
            if (gblnTanaFlag)
            {
                Sub部門条件追加();
            }
            else if (gblnTanaJanFlag)
            {
                Sub商品条件追加();
            }

            // Grouping and conditions come from the purchase-side builders subSIIRE_基本 and
            // subSSIIRE_Where. Only the sums are specific to this statement.
            subSIIRE_基本();
            subSIDO_Item(int取得);
            subSSIIRE_Where();
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>
        /// Adds SUM columns for measures 1 to 3, 14 and 15, named D + statement + M + measure. For
        /// example, statement 10 with measure 3 gives D10M03. Other enabled measures add nothing.
        /// </summary>
        private void subSIDO_Item(int int取得)
        {
            int int累積;
            string str部頭;
            string str全体;
            str部頭 = mstr取得[int取得];
            {
                var withBlock = gPara明細;
                for (int累積 = 1; int累積 <= C_明細; int累積++)
                {
                    if (withBlock[int累積].blnGetFlag)
                    {
                        str全体 = str部頭 + mstr明細[int累積];
                        switch (int累積)
                        {
                            case 1:
                                {
                                    mstrSQL_Item += " ,SUM(NVL(A.KOSU   ,0 )) AS " + str全体;
                                    break;
                                }

                            case 2:
                                {
                                    mstrSQL_Item += " ,SUM(NVL(A.DKEI   ,0 )) AS " + str全体;
                                    break;
                                }

                            case 3:
                                {
                                    mstrSQL_Item += " ,SUM(NVL(A.UKEI   ,0 )) AS " + str全体;
                                    break;
                                }

                            case 4:
                                {
                                    break;
                                }

                            case 5:
                                {
                                    break;
                                }

                            case 6:
                                {
                                    break;
                                }

                            case 7:
                                {
                                    break;
                                }

                            case 8:
                                {
                                    break;
                                }

                            case 9:
                                {
                                    break;
                                }

                            case 10:
                                {
                                    break;
                                }

                            case 14:
                                {
                                    mstrSQL_Item += " ,SUM(NVL(A.DKEIS  ,0 )) AS " + str全体;
                                    break;
                                }

                            case 15:
                                {
                                    mstrSQL_Item += " ,SUM(NVL(A.UKEIS  ,0 )) AS " + str全体;
                                    break;
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This two-level form is used with the product filter. The inner query T lists each
        /// qualifying movement row with its store, JAN and raw measures. The outer query sums T's
        /// measures over the rows whose store and JAN appear in TANAKAN for this company, store and
        /// terminal with TYOU 1.
        /// </summary>
        private void subMake_SQL_SIDO_TJ(int int取得)
        {
            subTable_Chk_Clear();
            mstrSQL = "";
            mstrSQL_Head = "";
            mstrSQL_Group = "";
            mstrSQL_Head = " SELECT ";
            mstrSQL_Head = mstrSQL_Head + gParaヒント[8].strHinto + "\r\n";
            subSSIIRE_HEAD_TJ();
            subSIDO_HEAD_TJ1(int取得);
            mstrSQL_Head += " FROM \r\n";
            mstrSQL_Item = "";
            mstrSQL_From = "";
            mstrSQL_Where = "";
            // The inner query repeats the hint and always exposes TTTENPO and TTJAN, because the
            // outer WHERE against R needs them.
            mstrSQL_Item = " ( SELECT " + gParaヒント[8].strHinto + "\r\n";
            mstrSQL_Item += "  NVL(A.TENPO ,0 ) AS TTTENPO \r\n";
            mstrSQL_Item += " ,NVL(A.JAN   ,0 ) AS TTJAN \r\n";
            subSSIIRE_ITEM_TJ();
            subSIDO_ITEM_TJ1(int取得);
            mstrSQL_Item += " FROM IDOTZ A ";
            mstrSQL_Item += mstrSQL_From + "\r\n";
            mstrSQL_Item += "  ,( ";
            mstrSQL_Item += " SELECT ";
            mstrSQL_Item += "    NVL(TN.CD,0) AS TTENPO, ";
            mstrSQL_Item += "    MAX(NVL(TA.TAN_DATE,0)) AS STDATE ";
            mstrSQL_Item += " FROM ";
            mstrSQL_Item += "    TENPO TN ";
            mstrSQL_Item += "    LEFT JOIN TANRI TA ON (TA.KAISYA=TN.KAISYA AND TA.CD=TN.CD AND TA.TAN_DATE < " + Conversions.ToString(gPara基本[1].lngFrom) + " AND TA.DELDATE=0) ";
            mstrSQL_Item += " WHERE ";
            mstrSQL_Item += "    NVL(TN.KAISYA, 0 ) = " + Conversions.ToString(gintIni会社);
            mstrSQL_Item += " GROUP BY ";
            mstrSQL_Item += "    TN.CD ";
            mstrSQL_Item += " ) Z \r\n";
            mstrSQL_Item += " WHERE A.KAISYA = " + Conversions.ToString(gintIni会社) + " AND A.DELDATE = 0 \r\n";
            mstrSQL_Item += "   AND A.TENPO  =  Z.TTENPO \r\n";
            mstrSQL_Item += "   AND A.S_DATE >  Z.STDATE \r\n";
            if (gintBaraType == 0)
            {
                mstrSQL_Item += " AND A.MKUBN IN ( 0 , 1 ) \r\n";
            }
            else
            {
                mstrSQL_Item += " AND A.MKUBN IN ( 0 , 2 ) \r\n";
            }

            // The upper date bound is exclusive when a date range is set and inclusive otherwise.
            // So the movements lie after the last inventory and up to lngFrom.
            if (gPara基本[1].blnWhereFlag)
            {
                mstrSQL_Item += " AND A.S_DATE < " + Conversions.ToString(gPara基本[1].lngFrom) + "\r\n";
            }
            else
            {
                mstrSQL_Item += " AND A.S_DATE <= " + Conversions.ToString(gPara基本[1].lngFrom) + "\r\n";
            }

            subSIDO_ITEM_TJ2(int取得);
            subSSIIRE_Where();
            // mstrSQL_Where was emptied above and then filled by subSSIIRE_Where, so its
            // conditions land inside T after the fixed ones.
            mstrSQL_Item += mstrSQL_Where + "\r\n";
            mstrSQL_Item += " ) T \r\n";
            mstrSQL_From1 = "";
            // R lists the store and JAN pairs recorded in TANAKAN for this program's company,
            // store and terminal with TYOU 1.
            mstrSQL_From1 = "  ,( SELECT NVL(S.TTENPO,0) AS TKTENPO , NVL(S.TJAN,0) AS TKJAN \r\n";
            mstrSQL_From1 += "    FROM TANAKAN S \r\n";
            mstrSQL_From1 += "   WHERE S.KAISYA = " + Conversions.ToString(gintIni会社) + "\r\n";
            mstrSQL_From1 += "     AND S.TENPO  = " + Conversions.ToString(gintIni店舗) + "\r\n";
            mstrSQL_From1 += "     AND S.TNMTNO = " + Conversions.ToString(gintIni端末) + "\r\n";
            mstrSQL_From1 += "     AND S.TYOU   = 1 \r\n";
            mstrSQL_From1 += " ) R \r\n";
            // With gblnAllTenpoOnly set, matching uses JAN only, so one TANAKAN row admits that
            // product's movements in every store.
            if (!gblnAllTenpoOnly)
            {
                mstrSQL_From1 += " WHERE T.TTTENPO = R.TKTENPO AND T.TTJAN = R.TKJAN \r\n";
            }
            else
            {
                mstrSQL_From1 += " WHERE  T.TTJAN = R.TKJAN \r\n";
            }

            // The final text is the outer SELECT with sums, FROM the T subquery, then the R
            // subquery and its WHERE, then any GROUP BY. mstrSQL_From and mstrSQL_Where are
            // already inside T.
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From1 + mstrSQL_Group;
        }

        /// <summary>
        /// The outer sums read T's aliases, so each measure enabled here must also be produced by
        /// subSIDO_ITEM_TJ1. Both methods read the same gPara明細 flags, which keeps them paired.
        /// </summary>
        private void subSIDO_HEAD_TJ1(int int取得)
        {
            int int累積;
            string str部頭;
            string str全体;
            str部頭 = mstr取得[int取得];
            {
                var withBlock = gPara明細;
                for (int累積 = 1; int累積 <= C_明細; int累積++)
                {
                    if (withBlock[int累積].blnGetFlag)
                    {
                        str全体 = str部頭 + mstr明細[int累積];
                        switch (int累積)
                        {
                            case 1:
                                {
                                    //kosu
                                    mstrSQL_Head += " ,SUM(NVL(T.TKOSU   ,0 )) AS " + str全体;
                                    break;
                                }

                            case 2:
                                {
                                    //dkei
                                    mstrSQL_Head += " ,SUM(NVL(T.TDKEI   ,0 )) AS " + str全体;
                                    break;
                                }

                            case 3:
                                {
                                    //ukei
                                    mstrSQL_Head += " ,SUM(NVL(T.TUKEI   ,0 )) AS " + str全体;
                                    break;
                                }

                            case 4:
                                {
                                    break;
                                }

                            case 5:
                                {
                                    break;
                                }

                            case 6:
                                {
                                    break;
                                }

                            case 7:
                                {
                                    break;
                                }

                            case 8:
                                {
                                    break;
                                }

                            case 9:
                                {
                                    break;
                                }

                            case 10:
                                {
                                    break;
                                }

                            case 14:
                                {
                                    //dkeis
                                    mstrSQL_Head += " ,SUM(NVL(T.TDKEIS  ,0 )) AS " + str全体;
                                    break;
                                }

                            case 15:
                                {
                                    //ukeis
                                    mstrSQL_Head += " ,SUM(NVL(T.TUKEIS  ,0 )) AS " + str全体;
                                    break;
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the per-row measure columns of T, named TKOSU, TDKEI, TUKEI, TDKEIS and TUKEIS to
        /// match the sums in subSIDO_HEAD_TJ1.
        /// </summary>
        private void subSIDO_ITEM_TJ1(int int取得)
        {
            int int累積;
            {
                var withBlock = gPara明細;
                for (int累積 = 1; int累積 <= C_明細; int累積++)
                {
                    if (withBlock[int累積].blnGetFlag)
                    {
                        switch (int累積)
                        {
                            case 1:
                                {
                                    //kosu
                                    mstrSQL_Item += " ,NVL(A.KOSU   ,0 ) AS TKOSU ";
                                    break;
                                }

                            case 2:
                                {
                                    //dkei
                                    mstrSQL_Item += " ,NVL(A.DKEI   ,0 ) AS TDKEI ";
                                    break;
                                }

                            case 3:
                                {
                                    //ukei
                                    mstrSQL_Item += " ,NVL(A.UKEI   ,0 ) AS TUKEI ";
                                    break;
                                }

                            case 4:
                                {
                                    break;
                                }

                            case 5:
                                {
                                    break;
                                }

                            case 6:
                                {
                                    break;
                                }

                            case 7:
                                {
                                    break;
                                }

                            case 8:
                                {
                                    break;
                                }

                            case 9:
                                {
                                    break;
                                }

                            case 10:
                                {
                                    break;
                                }

                            case 14:
                                {
                                    //dkeis
                                    mstrSQL_Item += " ,NVL(A.DKEIS  ,0 ) AS TDKEIS ";
                                    break;
                                }

                            case 15:
                                {
                                    mstrSQL_Item += " ,NVL(A.UKEIS  ,0 ) AS TUKEIS ";
                                    break;
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same KUBN split as subMake_SQL_SIDO, appended inside T's WHERE.
        /// </summary>
        private void subSIDO_ITEM_TJ2(int int取得)
        {
            switch (int取得)
            {
                case 59:
                    {
                        mstrSQL_Item += " AND A.KUBN IN ( 1, 2, 3, 4 ) ";
                        break;
                    }

                case 60:
                    {
                        mstrSQL_Item += " AND A.KUBN IN ( 11, 12, 51 ) ";
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds the purchase statement on SITZM for statements 13 to 16. subMake_SQL_HSIIRE also
        /// calls it, then adds a KUBN condition and rebuilds mstrSQL.
        /// </summary>
        private void subMake_SQL_SIIRE(int int取得)
        {
            mstrSQL = "";
            mstrSQL_Head = " SELECT ";
            mstrSQL_Head += gParaヒント[6].strHinto;
            mstrSQL_Item = "";
            mstrSQL_From = " FROM  SITZM A ";
            // Only this company's undeleted SITZM rows are used. The grouping, measures and
            // conditions follow in the order 基本, Item, Where, as in the other builders.
            mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(gintIni会社) + " AND A.DELDATE = 0 ";
            mstrSQL_Group = "";
            subTable_Chk_Clear();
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
            if (gblnTanaFlag)
            {
                Sub部門条件追加();
            }
            else if (gblnTanaJanFlag)
            {
                Sub商品条件追加();
            }

            subSIIRE_基本();
            subSIIRE_Item(int取得);
            subSIIRE_Where();
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }
    }
}
