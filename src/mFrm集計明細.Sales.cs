/*
 * Holds the sales filter builder and the sales variants that reuse the shared sales query. These
 * cover sales before the period since the last inventory, the inventory-managed product form, and
 * the all-sales and layaway aggregations. Conditions are appended to mstrSQL_Where through the
 * fncWhere_ helpers. The _TJ form selects detail rows into inner query T, keeps those that match
 * product set R, and sums them in the outer SELECT.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Frm集計明細
{
    public partial class mFrm集計明細 : Form
    {
        /// <summary>
        /// 売上(URTZM A)のWHERE文: 指定のある基本項目ごとに subURIAGE_基本 と同じ列の条件、
        /// 時間帯(F)を結合したときは A.UTIME をその範囲に、最後に部門区分の条件。
        /// intStart: 直前売上は日付(1)を自分で決めるので 2 から
        /// </summary>
        private void subURIAGE_Where(int intStart = 1)
        {
            for (int intNo = intStart; intNo <= C_基本; intNo++)
            {
                if (!gPara基本[intNo].blnWhereFlag)
                {
                    continue;
                }
                string strWhere = "";
                switch (intNo)
                {
                    case 1:
                        strWhere = fncWhere_Range("A.S_DATE", intNo, 99999999L);
                        break;
                    case 2:
                        strWhere = fncWhere_Range("A.UTIME", intNo, 999999L);
                        break;
                    case 12:
                        strWhere = fncWhere_Range("A.KYAKU", intNo, 9999999999999L);
                        break;
                    case 13:
                        strWhere = fncWhere_Range("A.KYKSO", intNo, 99L);
                        break;
                    case 18:
                        // The 4 and subTimeZone_Add passed here are the same flag number and
                        // helper that subURIAGE_基本 uses for key 18; keys 22 to 25 likewise pass 5
                        // with subKMF_Add.
                        strWhere = fncWhere_Join("NVL(F.ESUB , 0 )", intNo, 99L, 4, subTimeZone_Add);
                        break;
                    case 19:
                        strWhere = fncWhere_Range("A.ITAK", intNo, 9L);
                        break;
                    case 20:
                        strWhere = fncWhere_Range("A.REGNO", intNo, 9999L);
                        break;
                    case 21:
                        strWhere = fncWhere_Range("A.URKIN", intNo, 9L);
                        break;
                    case 22:
                        strWhere = fncWhere_Join("NVL(G.CHIKU , 0 )", intNo, 9999L, 5, subKMF_Add);
                        break;
                    case 23:
                        strWhere = fncWhere_Join("NVL(G.TYMD , 0 )", intNo, 99999999L, 5, subKMF_Add);
                        break;
                    case 24:
                        strWhere = fncWhere_Join("NVL(G.RANK , 0 )", intNo, 99L, 5, subKMF_Add);
                        break;
                    case 25:
                        // The postal code is compared as a number after its hyphens are removed.
                        // This is the same expression subURIAGE_基本 groups on for key 25, so the
                        // condition bounds are plain digits.
                        strWhere = fncWhere_Join("NVL(TO_NUMBER(REPLACE(G.ZIPCD,'-','')),0)", intNo, 9999999L, 5, subKMF_Add);
                        break;
                    case 30:
                        strWhere = fncWhere_Syohn("NVL(D.HINKUBN2 , 0 )", intNo, 9L);
                        break;
                    default:
                        subWhere_共通(intNo);
                        break;
                }
                mstrSQL_Where += strWhere;
            }
            // Whenever the F join is present, whether from grouping or from the key 18 condition,
            // each sale is tied to the band whose EVALUE1 to EVALUE2 range, inclusive, contains
            // its A.UTIME.
            if (blnTable[4])
            {
                mstrSQL_Where += "  AND  A.UTIME BETWEEN F.EVALUE1 AND F.EVALUE2 ";
            }
            subWhere_部門区分();
        }

        /// <summary>売上全体(26, 51)の明細: 通常の売上の明細を全区分で</summary>
        private void subAllURIAGE_Item(int int取得)
        {
            subItemU_通常(int取得);
        }

        /// <summary>企画(gintKIKAKU_TENPO, gintKIKAKU_CD)の顧客(KIKAKUKMF)への売上に限る</summary>
        private void Sub企画顧客条件追加()
        {
            mstrSQL_From5 += "  ,( SELECT NVL(P.CCD,0) AS QCCD FROM KIKAKUKMF P WHERE P.KAISYA = " + Conversions.ToString(gintIni会社)
                + " AND P.TENPO = " + Conversions.ToString(gintKIKAKU_TENPO)
                + " AND P.CD = " + Conversions.ToString(gintKIKAKU_CD) + " ) Q ";
            // Only sales whose A.CCD appears in Q are kept. Each Q row with the same customer
            // joins the sale again, so that sale is added to the sums once per row.
            mstrSQL_Where5 += "  AND  A.CCD = Q.QCCD ";
        }

        /// <summary>直前売上の明細: 11 売上、12 返品 (23, 24 と同じ区分)</summary>
        private void subSURIAGE_Item(int int取得)
        {
            mstrSQL_Where += fncSURIAGE_KUBN(int取得);
            subItemU_通常(int取得);
        }

        private string fncSURIAGE_KUBN(int int取得)
        {
            switch (int取得)
            {
                case 11:
                    return "  AND A.KUBN  IN ( 1 , 11 ) ";
                case 12:
                    return "  AND A.KUBN  IN ( 2 , 12 ) ";
            }
            // Any other kind returns an empty string, so no KUBN filter is added for it.
            return "";
        }

        /// <summary>直前売上のWHERE文: 前回棚卸(Z.STDATE)の後、期間の初日の前まで。他のキーは売上と同じ</summary>
        private void subSURIAGE_Where()
        {
            subWhere_期間前();
            subURIAGE_Where(2);
        }

        /// <summary>期間の始めまで: 日付(1)の指定があれば初日の前、なければ初日まで (subMake_SQL_SSIIRE_TJ と同じ)</summary>
        private void subWhere_期間前()
        {
            // Example: with a date condition starting at lngFrom = N, rows must be dated before N;
            // with no date condition, rows up to and including N pass.
            mstrSQL_Where += "  AND  A.S_DATE " + (gPara基本[1].blnWhereFlag ? "< " : "<= ") + Conversions.ToString(gPara基本[1].lngFrom);
        }

        /// <summary>直前売上(11, 12)を棚卸管理の商品(TANAKAN)に限って: 明細を T に選び、外で集計する</summary>
        private void subMake_SQL_SURIAGE_TJ(int int取得)
        {
            subTable_Chk_Clear();
            mstrSQL_Group = "";
            mstrSQL_Head = " SELECT " + gParaヒント[4].strHinto + "\r\n";
            subSSIIRE_HEAD_TJ();
            mstrSQL_From = "";
            // Whatever is appended to mstrSQL_Where between here and the WHERE built below is
            // kept, after that WHERE's fixed conditions.
            mstrSQL_Where = "";
            mstrSQL_Item = " ( SELECT " + gParaヒント[4].strHinto + "\r\n";
            mstrSQL_Item += "  NVL(A.TENPO ,0 ) AS TTTENPO \r\n";
            mstrSQL_Item += " ,NVL(A.JAN   ,0 ) AS TTJAN \r\n";
            subSSIIRE_ITEM_TJ();
            subSURIAGE_Item_TJ(int取得);
            mstrSQL_Head += " FROM \r\n";
            mstrSQL_Where = " WHERE A.KAISYA = " + Conversions.ToString(gintIni会社) + " AND A.DELDATE = 0 \r\n"
                + "   AND A.TENPO  =  Z.TTENPO \r\n"
                + "   AND A.S_DATE >  Z.STDATE \r\n"
                + (gintBaraType == 0 ? " AND A.MKUBN IN ( 0 , 1 ) \r\n" : " AND A.MKUBN IN ( 0 , 2 ) \r\n")
                + fncSURIAGE_KUBN(int取得) + mstrSQL_Where;
            // Runs after the fixed inner WHERE is in place, so the period limit and key conditions
            // are appended to it. mstrSQL_From is read only on the next line, after this builder.
            subSURIAGE_Where();
            mstrSQL_Item += " FROM URTZM A " + mstrSQL_From + fncTANRI_From() + "\r\n" + mstrSQL_Where + "\r\n";
            mstrSQL_Item += " ) T \r\n";
            // With gblnAllTenpoOnly, rows match R on JAN alone; otherwise they match on store and
            // JAN. R comes from fncTANAKAN_From(1).
            mstrSQL_From1 = "  ,( SELECT NVL(S.TTENPO,0) AS TKTENPO , NVL(S.TJAN,0) AS TKJAN " + fncTANAKAN_From(1) + " ) R \r\n"
                + (gblnAllTenpoOnly ? " WHERE  T.TTJAN = R.TKJAN \r\n" : " WHERE T.TTTENPO = R.TKTENPO AND T.TTJAN = R.TKJAN \r\n");
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From1 + mstrSQL_Group;
        }

        /// <summary>_TJ の明細 (subItemU_通常 と同じ): 内で A の列を T～ として選び、外で合計する</summary>
        private void subSURIAGE_Item_TJ(int int取得)
        {
            // Indexed by detail number; blank entries have no sales column and are skipped.
            // Example: with detail 3 flagged, T gets NVL(A.UKEI,0) AS TUKEI and the outer SELECT
            // gets SUM(NVL(T.TUKEI,0)) named mstr取得[int取得]+mstr明細[3]. The loop stops at 15 because
            // of the array length, not at C_明細.
            string[] str列 = { "", "KOSU", "DKEI", "UKEI", "URKEI", "", "", "", "", "", "", "", "URKEIS", "", "DKEIS", "UKEIS" };
            for (int int明細 = 1; int明細 < str列.Length; int明細++)
            {
                if (gPara明細[int明細].blnGetFlag && str列[int明細] != "")
                {
                    mstrSQL_Head += " ,SUM(NVL(T.T" + str列[int明細] + " ,0 )) AS " + mstr取得[int取得] + mstr明細[int明細];
                    mstrSQL_Item += " ,NVL(A." + str列[int明細] + " ,0 ) AS T" + str列[int明細] + " \r\n";
                }
            }
        }

        /// <summary>店舗ごとの期間前の最後の棚卸日 (Z.TTENPO, Z.STDATE)</summary>
        private string fncTANRI_From()
        {
            // The LEFT JOIN gives every store of the company a row, and MAX(NVL(TA.TAN_DATE,0))
            // makes STDATE 0 when the store has no inventory before the start date.
            return "  ,( SELECT NVL(TN.CD,0) AS TTENPO, MAX(NVL(TA.TAN_DATE,0)) AS STDATE FROM TENPO TN "
                + "    LEFT JOIN TANRI TA ON (TA.KAISYA=TN.KAISYA AND TA.CD=TN.CD AND TA.TAN_DATE < " + Conversions.ToString(gPara基本[1].lngFrom) + " AND TA.DELDATE=0) "
                + " WHERE NVL(TN.KAISYA, 0 ) = " + Conversions.ToString(gintIni会社) + " GROUP BY TN.CD ) Z ";
        }

        /// <summary>売上全体(51): 全区分(1, 11, 2, 12)の売上。時刻帯(26)と同じ組立</summary>
        private void subMake_SQL_AllURIAGE(int int取得)
        {
            subMake_SQL_TimeZone(int取得);
        }

        /// <summary>52: これを 51 と分けるものはコードにない。51 の集計を 52 の名前で</summary>
        private void subMake_SQL_AllURIAGE_Spr(int int取得)
        {
            subMake_SQL_AllURIAGE(int取得);
        }

        /// <summary>取置(55): 売上全体と同じ集計を取置の明細(TORIOKI、URTZM と同じ列)で</summary>
        private void SubMake_SQL_TORIOKI(int int取得)
        {
            subMake_SQL_TimeZone(int取得);
            // The Replace needs the exact text ' FROM  URTZM A ', with two spaces, that
            // subMake_SQL_TimeZone writes. If that string changes, this query reads URTZM again.
            mstrSQL = mstrSQL.Replace(" FROM  URTZM A ", " FROM  TORIOKI A ");
        }
    }
}
