/*
 * Builds the SQL text for stock (ZAITZ) and stocktaking (TNATZ) queries in the shared fields
 * mstrSQL_Head, _Item, _From, _From5, _Where, _Where5 and _Group, and joins them into mstrSQL at
 * the end. Each builder resets the fields and adds its fixed conditions. It then calls
 * subMKUBN_棚卸管理, the key and item builders and a WHERE builder in that order, so the joins and
 * conditions they append land in the right part. subWhere_在庫棚卸 serves both tables and picks the
 * table-specific columns by its flag. subTana_Where1 points any WHERE helper at mstrSQL_Where1 for
 * one call.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Frm集計明細
{
    public partial class mFrm集計明細 : Form
    {
        /// <summary>在庫(ZAITZ)のキー: SITZM と同じ列</summary>
        private void subZAIKO_基本()
        {
            subSIIRE_基本();
        }

        /// <summary>在庫の明細: 個数・原価・売価とその確定分</summary>
        private void subItem_04(int int取得)
        {
            subItemI_通常(int取得);
        }

        /// <summary>在庫のWHERE文。日付は Z.STDATE で決まるので期間の条件はなし</summary>
        private void subSZAIKO_Where()
        {
            // false takes the ZAITZ branches: 30 and 31 get their own columns, while 2, 16 and 17
            // fall to the default and go through subWhere_共通.
            subWhere_在庫棚卸(false);
        }

        /// <summary>在庫(ZAITZ)・棚卸(TNATZ)の期間以外の条件: ZAITZ は 30・31、TNATZ は棚番・端末が固有の列、他は明細テーブル共通</summary>
        private void subWhere_在庫棚卸(bool blnTNATZ)
        {
            // Walks condition numbers 1 to C_基本 inclusive and handles only those whose
            // blnWhereFlag is set. Because of the when guards, one number can get a table-specific
            // column for one table and the shared handling for the other.
            for (int intNo = 1; intNo <= C_基本; intNo++)
            {
                if (!gPara基本[intNo].blnWhereFlag)
                {
                    continue;
                }
                switch (intNo)
                {
                    case 1:
                        // 日付は各ビルダー (在庫は Z.STDATE、TANAAll は A、TANALast は Y)
                        break;
                    case 2 when blnTNATZ:
                        mstrSQL_Where += fncWhere_Range("A.STIME", intNo, 999999L);
                        break;
                    case 16 when blnTNATZ:
                        mstrSQL_Where += fncWhere_Range("A.TANA", intNo, 99999999L);
                        break;
                    case 17 when blnTNATZ:
                        mstrSQL_Where += fncWhere_Range("A.HTNO", intNo, 9999L);
                        break;
                    case 30 when !blnTNATZ:
                        {
                            // fncWhere_Syohn が D の結合条件を mstrSQL_Where に足した後で足す
                            string strWhere = fncWhere_Syohn("NVL(D.HINKUBN2 , 0 )", intNo, 9999L);
                            mstrSQL_Where += strWhere;
                            break;
                        }
                    case 31 when !blnTNATZ:
                        mstrSQL_Where += fncWhere_Range("A.CYOUAI", intNo, 9999L);
                        break;
                    default:
                        subWhere_共通(intNo);
                        break;
                }
            }
            // The department class condition is added once after the loop, whatever conditions
            // were set.
            subWhere_部門区分();
        }

        /// <summary>在庫: 店舗毎の最新の在庫日</summary>
        private void subMake_SQL_ZAIKO(int int取得)
        {
            subMake_SQL_ZAIKO_Date(int取得, "");
        }

        /// <summary>期末在庫(4): 期間末以前の最新の在庫日、期首在庫(5): 期間初より前の最新の在庫日</summary>
        private void subMake_SQL_EZAIKO(int int取得)
        {
            // With lngFrom = 100 and lngTo = 199, 4 takes each store's latest ZAITZ date up to
            // 199, and any other value takes the latest date before 100.
            if (int取得 == 4)
            {
                subMake_SQL_ZAIKO_Date(int取得, " AND ZA.S_DATE <= " + Conversions.ToString(gPara基本[1].lngTo));
            }
            else
            {
                subMake_SQL_ZAIKO_Date(int取得, " AND ZA.S_DATE < " + Conversions.ToString(gPara基本[1].lngFrom));
            }
        }

        /// <summary>在庫の SQL 文: 店舗毎に strDate を満たす最新の在庫日(Z.STDATE)の行</summary>
        private void subMake_SQL_ZAIKO_Date(int int取得, string strDate)
        {
            mstrSQL = "";
            mstrSQL_Head = " SELECT ";
            mstrSQL_Head += gParaヒント[10].strHinto;
            mstrSQL_Item = "";
            mstrSQL_From = " FROM  ZAITZ A ";
            // Z has one row per store of the company with its latest ZAITZ date. strDate sits
            // inside the LEFT JOIN's ON clause, so a store without a matching date still gets a
            // row, with STDATE 0.
            mstrSQL_From += "  ,( SELECT NVL(TN.CD,0) AS TTENPO, MAX(NVL(ZA.S_DATE,0)) AS STDATE ";
            mstrSQL_From += "    FROM TENPO TN ";
            mstrSQL_From += "    LEFT JOIN ZAITZ ZA ON (ZA.KAISYA=TN.KAISYA AND ZA.TENPO=TN.CD" + strDate + " AND ZA.DELDATE=0) ";
            mstrSQL_From += "   WHERE NVL(TN.KAISYA, 0 ) = " + Conversions.ToString(gintIni会社);
            mstrSQL_From += "   GROUP BY TN.CD ) Z ";
            mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(gintIni会社) + " AND A.DELDATE = 0 ";
            // Joining on store and that date keeps only the stock rows of each store's chosen
            // date.
            mstrSQL_Where += "  AND  A.TENPO  =  Z.TTENPO ";
            mstrSQL_Where += "  AND  A.S_DATE =  Z.STDATE ";
            mstrSQL_Group = "";
            // subTable_Chk_Clear runs before any builder that may add joins. subMKUBN_棚卸管理 runs
            // before the final concatenation because it sets mstrSQL_From5 and mstrSQL_Where5.
            subTable_Chk_Clear();
            subMKUBN_棚卸管理();
            subZAIKO_基本();
            subItem_04(int取得);
            subSZAIKO_Where();
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>MKUBN の条件と棚卸管理(TANAKAN)の部門・商品の条件 (各ビルダーと同じ手順)</summary>
        private void subMKUBN_棚卸管理()
        {
            // gintBaraType 0 admits MKUBN 0 and 1; any other value admits 0 and 2.
            if (gintBaraType == 0)
            {
                mstrSQL_Where += " AND A.MKUBN IN ( 0 , 1 ) ";
            }
            else
            {
                mstrSQL_Where += " AND A.MKUBN IN ( 0 , 2 ) ";
            }

            // Both parts are reset on every build so conditions from an earlier query are not
            // carried over. gblnTanaFlag wins over gblnTanaJanFlag, and with neither set both stay
            // empty.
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
        }

        /// <summary>棚卸(TNATZ)の期間内の全件: 31 は確定した棚卸(KUBN = 1、TNAERR = 0)、63 はそれ以外</summary>
        private void subMake_SQL_TANAAll(int int取得)
        {
            mstrSQL = "";
            mstrSQL_Head = " SELECT ";
            mstrSQL_Head += gParaヒント[9].strHinto;
            mstrSQL_Item = "";
            mstrSQL_From = " FROM  TNATZ A ";
            mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(gintIni会社) + " AND A.DELDATE = 0 ";
            // The two branches are complements: a row goes to 31 only when KUBN is 1 and TNAERR is
            // 0, and every other row goes to the other value.
            if (int取得 == 31)
            {
                mstrSQL_Where += "  AND  A.KUBN = 1 AND A.TNAERR = 0 ";
            }
            else
            {
                mstrSQL_Where += "  AND  ( A.KUBN != 1 OR A.TNAERR != 0 ) ";
            }
            mstrSQL_Group = "";
            subTable_Chk_Clear();
            subMKUBN_棚卸管理();
            subTANAAll_基本();
            subTANAAll_Item(int取得);
            // TNATZ keeps its own date in A.SDATE, so the period is added here; the shared loop
            // skips number 1.
            if (gPara基本[1].blnWhereFlag)
            {
                mstrSQL_Where += fncWhere_Range("A.SDATE", 1, 99999999L);
            }
            subWhere_在庫棚卸(true);
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>最終棚卸のWHERE文: 期間は内側の Y (mstrSQL_Where)、他の条件は外側の A (mstrSQL_Where1)</summary>
        private void subTANALast_Where()
        {
            if (gPara基本[1].blnWhereFlag)
            {
                mstrSQL_Where += fncWhere_Range("Y.SDATE", 1, 99999999L);
            }
            // true selects the TNATZ columns for time, shelf and terminal.
            subTana_Where1(() => subWhere_在庫棚卸(true));
        }

        /// <summary>最終棚卸の外側の問合せへの部門の結合</summary>
        private void subTanaBUMON_Add()
        {
            subTana_Where1(subBUMON_Add);
        }

        /// <summary>最終棚卸の外側の問合せへの分類の結合</summary>
        private void subTanaBUNRI_Add()
        {
            subTana_Where1(subBUNRI_Add);
        }

        /// <summary>最終棚卸の外側の問合せへの商品マスターの結合</summary>
        private void subTanaSYOHN_Add()
        {
            subTana_Where1(subSYOHN_Add);
        }

        /// <summary>subAdd が mstrSQL_Where に付ける条件を、最終棚卸の外側の mstrSQL_Where1 に付ける</summary>
        private void subTana_Where1(Action subAdd)
        {
            // The swap makes a helper that appends to mstrSQL_Where write into mstrSQL_Where1. For
            // example, with Where = " W" and Where1 = " W1", a helper that adds " X" leaves Where1
            // = " W1 X" and Where back at " W".
            string strWhere = mstrSQL_Where;
            mstrSQL_Where = mstrSQL_Where1;
            subAdd();
            mstrSQL_Where1 = mstrSQL_Where;
            mstrSQL_Where = strWhere;
        }
    }
}
