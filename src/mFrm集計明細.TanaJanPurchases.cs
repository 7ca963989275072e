/*
 * Builds purchase and sales SQL limited to the goods registered for the current store and terminal
 * in TANAKAN. subMake_SQL_SSIIRE_TJ nests an inner query T over SITZM that keeps the rows dated
 * after each store's last TANRI date and up to the period start. The outer SELECT then groups and
 * sums T's columns and links T to the TANAKAN list R. The HEAD helpers write the outer column list
 * and GROUP BY, and the ITEM helpers write T's columns under the T-prefixed aliases the outer list
 * reads, so each pair must follow the same mintGroup and gPara明細 settings. subMake_SQL_SURIAGE
 * hands off to its TANAKAN variant when gblnTanaJanFlag is set; otherwise it builds a flat URTZM
 * query with the same TANRI date cutoff.
 */
namespace Frm集計明細;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

public partial class mFrm集計明細 : Form
{
    /// <summary>
    /// The query is assembled as Head + Item + From1 + Group. Head is the outer SELECT list ending
    /// in FROM, Item is the parenthesised subquery T, From1 adds the TANAKAN subquery R and the
    /// WHERE that links T to R, and Group is the outer GROUP BY. subTable_Chk_Clear runs first so
    /// the blnTable checks below start from its reset state.
    /// </summary>
    private void subMake_SQL_SSIIRE_TJ(int int取得)
    {
        this.subTable_Chk_Clear();
        this.mstrSQL = "";
        this.mstrSQL_Head = "";
        this.mstrSQL_Group = "";
        this.mstrSQL_Head = " SELECT ";
        // The same gParaヒント[6] hint also goes into the inner SELECT of T.
        this.mstrSQL_Head = this.mstrSQL_Head + this.gParaヒント[6].strHinto + "\r\n";
        // The outer columns are written first. subSSIIRE_HEAD_TJ also fills mstrSQL_Group, which
        // is added only at the very end.
        this.subSSIIRE_HEAD_TJ();
        this.subSSIIRE_HEAD_TJ1(int取得);
        this.mstrSQL_Head += " FROM \r\n";
        this.mstrSQL_Item = "";
        // These two are emptied because the item and WHERE helpers append T's joins and conditions
        // to them. The joins are spliced in right after FROM SITZM A, and the conditions after T's
        // own WHERE lines.
        this.mstrSQL_From = "";
        this.mstrSQL_Where = "";
        this.mstrSQL_Item = " ( SELECT " + this.gParaヒント[6].strHinto + "\r\n";
        // TTTENPO and TTJAN are always in T, whatever groupings are chosen, because the link to R
        // at the end compares store and JAN.
        this.mstrSQL_Item += "  NVL(A.TENPO ,0 ) AS TTTENPO \r\n";
        this.mstrSQL_Item += " ,NVL(A.JAN   ,0 ) AS TTJAN \r\n";
        this.subSSIIRE_ITEM_TJ();
        this.subSSIIRE_ITEM_TJ1(int取得);
        this.mstrSQL_Item += " FROM SITZM A ";
        this.mstrSQL_Item = this.mstrSQL_Item + this.mstrSQL_From + "\r\n";
        // Z gives each store of the company its latest TANRI.TAN_DATE before the period start.
        // With lngFrom = 100 and TANRI dates 40 and 90 for a store, STDATE is 90. A store with no
        // such row still appears through the LEFT JOIN, with STDATE 0.
        this.mstrSQL_Item += "  ,( ";
        this.mstrSQL_Item += " SELECT ";
        this.mstrSQL_Item += "    NVL(TN.CD,0) AS TTENPO, ";
        this.mstrSQL_Item += "    MAX(NVL(TA.TAN_DATE,0)) AS STDATE ";
        this.mstrSQL_Item += " FROM ";
        this.mstrSQL_Item += "    TENPO TN ";
        // The checked cast throws OverflowException when lngFrom does not fit in an int.
        this.mstrSQL_Item = this.mstrSQL_Item + "    LEFT JOIN TANRI TA ON (TA.KAISYA=TN.KAISYA AND TA.CD=TN.CD AND TA.TAN_DATE < " + Conversions.ToString(checked((int)this.gPara基本[1].lngFrom)) + " AND TA.DELDATE=0) ";
        this.mstrSQL_Item += " WHERE ";
        this.mstrSQL_Item = this.mstrSQL_Item + "    NVL(TN.KAISYA, 0 ) = " + Conversions.ToString(this.gintIni会社);
        this.mstrSQL_Item += " GROUP BY ";
        this.mstrSQL_Item += "    TN.CD ";
        this.mstrSQL_Item += " ) Z \r\n";
        this.mstrSQL_Item = this.mstrSQL_Item + " WHERE A.KAISYA = " + Conversions.ToString(this.gintIni会社) + " AND A.DELDATE = 0 \r\n";
        this.mstrSQL_Item += "   AND A.TENPO  =  Z.TTENPO \r\n";
        // Only purchases after the store's last TANRI date are kept: with STDATE 90, a row dated
        // 90 is dropped and one dated 91 is kept.
        this.mstrSQL_Item += "   AND A.S_DATE >  Z.STDATE \r\n";
        // gintBaraType 0 admits MKUBN 0 and 1; any other value admits 0 and 2.
        if (this.gintBaraType == 0)
        {
            this.mstrSQL_Item += " AND A.MKUBN IN ( 0 , 1 ) \r\n";
        }
        else
        {
            this.mstrSQL_Item += " AND A.MKUBN IN ( 0 , 2 ) \r\n";
        }
        int intIndex = 1;
        // Index 1 is the date condition. The upper bound is always lngFrom: with the flag set, the
        // period's first day is excluded (S_DATE < 100); without it, that day is included (S_DATE
        // <= 100).
        if (this.gPara基本[intIndex].blnWhereFlag)
        {
            this.mstrSQL_Item = this.mstrSQL_Item + " AND A.S_DATE < " + Conversions.ToString(this.gPara基本[intIndex].lngFrom) + "\r\n";
        }
        else
        {
            this.mstrSQL_Item = this.mstrSQL_Item + " AND A.S_DATE <= " + Conversions.ToString(this.gPara基本[intIndex].lngFrom) + "\r\n";
        }
        // The KUBN filter is written straight into T. subSSIIRE_Where then fills mstrSQL_Where,
        // which, with the join conditions gathered above, is appended to T's WHERE before T is
        // closed.
        this.subSSIIRE_ITEM_TJ2(int取得);
        this.subSSIIRE_Where();
        this.mstrSQL_Item = this.mstrSQL_Item + this.mstrSQL_Where + "\r\n";
        this.mstrSQL_Item += " ) T \r\n";
        this.mstrSQL_From1 = "";
        // R lists the store and JAN pairs from the TANAKAN rows for this company, store and
        // terminal with TYOU = 1. The outer query keeps only the T rows that match R.
        this.mstrSQL_From1 = "  ,( SELECT NVL(S.TTENPO,0) AS TKTENPO , NVL(S.TJAN,0) AS TKJAN \r\n";
        this.mstrSQL_From1 += "    FROM TANAKAN S \r\n";
        this.mstrSQL_From1 = this.mstrSQL_From1 + "   WHERE S.KAISYA = " + Conversions.ToString(this.gintIni会社) + "\r\n";
        this.mstrSQL_From1 = this.mstrSQL_From1 + "     AND S.TENPO  = " + Conversions.ToString(this.gintIni店舗) + "\r\n";
        this.mstrSQL_From1 = this.mstrSQL_From1 + "     AND S.TNMTNO = " + Conversions.ToString(this.gintIni端末) + "\r\n";
        this.mstrSQL_From1 += "     AND S.TYOU   = 1 \r\n";
        this.mstrSQL_From1 += " ) R \r\n";
        // When gblnAllTenpoOnly is set, R is matched on JAN alone, so the store in R does not
        // restrict which stores of T are counted.
        if (!this.gblnAllTenpoOnly)
        {
            this.mstrSQL_From1 += " WHERE T.TTTENPO = R.TKTENPO AND T.TTJAN = R.TKJAN \r\n";
        }
        else
        {
            this.mstrSQL_From1 += " WHERE  T.TTJAN = R.TKJAN \r\n";
        }
        this.mstrSQL = this.mstrSQL_Head + this.mstrSQL_Item + this.mstrSQL_From1 + this.mstrSQL_Group;
    }

    /// <summary>
    /// Writes one outer SELECT column and, where needed, one GROUP BY expression per grouping in
    /// mintGroup[0..mintGROUP_Max]. Each column reads a T-prefixed column and is named mstr基本[n].
    /// </summary>
    private void subSSIIRE_HEAD_TJ()
    {
        for (int i = 0; i <= this.mintGROUP_Max; i++)
        {
            int intGroup = this.mintGroup[i];
            // The first grouping opens GROUP BY and gets no leading comma in the SELECT list,
            // since that list so far holds only SELECT and the hint.
            if (i == 0)
            {
                this.mstrSQL_Group += " GROUP BY  ";
            }
            else
            {
                this.mstrSQL_Head += " ,";
                // A comma goes into GROUP BY only for groupings that add an expression there, and
                // only once an expression is already present. For the list 2, 3, 6, grouping 2
                // adds nothing, 3 adds T.TTENPO with no comma, and 6 adds a comma and T.TBUMON.
                if (intGroup != 2 && intGroup != C_顧客 && intGroup != C_客層 && intGroup != C_端末番号 && intGroup != C_時間帯 && intGroup != 20 && intGroup != 21 && intGroup != 22 && intGroup != 23 && intGroup != 24 && intGroup != 25 && intGroup <= 37 && !this.mstrSQL_Group.EndsWith("GROUP BY  "))
                {
                    this.mstrSQL_Group += " ,";
                }
            }
            switch (intGroup)
            {
            case 1:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TDATE,  0 ) AS  " + this.mstr基本[1];
                this.mstrSQL_Group += " T.TDATE ";
                break;
            case 3:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TTENPO,  0 ) AS " + this.mstr基本[3];
                this.mstrSQL_Group += " T.TTENPO ";
                break;
            case 4:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TDBNRI,  0 ) AS " + this.mstr基本[4];
                this.mstrSQL_Group += " NVL(T.TDBNRI , 0) ";
                break;
            case 5:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TBUNRI,  0 ) AS " + this.mstr基本[5];
                this.mstrSQL_Group += " NVL(T.TBUNRI, 0) ";
                break;
            case 6:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TBUMON,  0 ) AS " + this.mstr基本[6];
                this.mstrSQL_Group += " T.TBUMON ";
                break;
            case 7:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TSIIRE,  0 ) AS " + this.mstr基本[7];
                this.mstrSQL_Group += " T.TSIIRE ";
                break;
            case 8:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TMAKER,  0 ) AS " + this.mstr基本[8];
                this.mstrSQL_Group += " T.TMAKER ";
                break;
            case 9:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TCLASS,  0 ) AS " + this.mstr基本[9];
                this.mstrSQL_Group += " NVL(T.TCLASS,0) ";
                break;
            case 10:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TSYOHN,  0 ) AS " + this.mstr基本[10];
                this.mstrSQL_Group += " T.TSYOHN ";
                break;
            case 11:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TTANTO,  0 )  " + this.mstr基本[11];
                this.mstrSQL_Group += " T.TTANTO ";
                break;
            case 14:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TSYUKYU,  0 ) AS " + this.mstr基本[14];
                this.mstrSQL_Group += " NVL(T.TSYUKYU,0) ";
                break;
            case 15:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TREPORT,  0 ) AS " + this.mstr基本[15];
                this.mstrSQL_Group += " NVL(T.TREPORT,0) ";
                break;
            case 16:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TTANA,  0 ) AS " + this.mstr基本[16];
                this.mstrSQL_Group += " NVL(T.TTANA,0) ";
                break;
            case 19:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TITAKU,  0 ) AS " + this.mstr基本[19];
                this.mstrSQL_Group += " NVL(T.TITAKU,0) ";
                break;
            case 26:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.THINBAN,' ' ) AS " + this.mstr基本[26];
                this.mstrSQL_Group += " T.THINBAN ";
                break;
            case 27:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TCOLOR, 0 )  AS " + this.mstr基本[27];
                this.mstrSQL_Group += " T.TCOLOR ";
                break;
            case 28:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TSIZE, 0 )  AS " + this.mstr基本[28];
                this.mstrSQL_Group += " T.TSIZE ";
                break;
            case 29:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TKISETU, 0 )  AS " + this.mstr基本[29];
                this.mstrSQL_Group += " T.TKISETU ";
                break;
            case 30:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.THINKUBN, 0 ) AS " + this.mstr基本[30];
                this.mstrSQL_Group += " NVL(T.THINKUBN,0)";
                break;
            case 31:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TCYOUAI, 0 )  AS " + this.mstr基本[31];
                this.mstrSQL_Group += " T.TCYOUAI ";
                break;
            case 32:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TCOLORNM,' ' ) AS " + this.mstr基本[32];
                this.mstrSQL_Group += " T.TCOLORNM";
                break;
            case 33:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TSIZENM,' ' ) AS " + this.mstr基本[33];
                this.mstrSQL_Group += " T.TSIZENM";
                break;
            case 34:
                // The buyer column is taken from D.TANTO when gintBuyer_Bukacd is 0, otherwise
                // from K.TANTO. The needed join is requested only while its blnTable slot (3 or 9)
                // is still false.
                if (this.gintBuyer_Bukacd == 0)
                {
                    this.mstrSQL_Head = this.mstrSQL_Head + " NVL(D.TANTO, 0 ) AS " + this.mstr基本[34];
                    this.mstrSQL_Group += " NVL(D.TANTO , 0)";
                    if (!this.blnTable[3])
                    {
                        this.subSYOHN_Add();
                    }
                }
                else
                {
                    this.mstrSQL_Head = this.mstrSQL_Head + " NVL(K.TANTO, 0 ) AS " + this.mstr基本[34];
                    this.mstrSQL_Group += " NVL(K.TANTO , 0)";
                    if (!this.blnTable[9])
                    {
                        this.subSYOHN_Add_Buyer();
                    }
                }
                break;
            case 35:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TSSDATE,  0 ) AS " + this.mstr基本[35];
                this.mstrSQL_Group += " NVL(T.TSSDATE,0) ";
                break;
            case 36:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TTENGRP,  0 ) AS " + this.mstr基本[36];
                this.mstrSQL_Group += " NVL(T.TTENGRP,0) ";
                break;
            case 37:
                this.mstrSQL_Head = this.mstrSQL_Head + " NVL(T.TTENGYO,  0 ) AS " + this.mstr基本[37];
                this.mstrSQL_Group += " NVL(T.TTENGYO,0) ";
                break;
            case 2:
            case 12:
            case 13:
            case 17:
            case 18:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
                // These groupings have no source column here, so the outer query selects a
                // constant 0 under the grouping's name and adds nothing to GROUP BY.
                this.mstrSQL_Head = this.mstrSQL_Head + " 0 AS " + this.mstr基本[intGroup];
                break;
            }
        }
    }

    /// <summary>
    /// Adds one SUM per selected detail item, named mstr取得[int取得] + mstr明細[n]. Only items 1, 2, 3,
    /// 9, 10, 14 and 15 produce a column; other selected items are skipped. Each SUM reads the
    /// alias that subSSIIRE_ITEM_TJ1 writes for the same item, so both methods must keep the same
    /// item list.
    /// </summary>
    private void subSSIIRE_HEAD_TJ1(int int取得)
    {
        string str取得 = this.mstr取得[int取得];
        int intItem = 1;
        // The do-while covers items 1 to C_明細 inclusive.
        do
        {
            if (this.gPara明細[intItem].blnGetFlag)
            {
                string strName = str取得 + this.mstr明細[intItem];
                switch (intItem)
                {
                case 1:
                    this.mstrSQL_Head = this.mstrSQL_Head + " ,SUM(NVL(T.TKOSU   ,0 )) AS " + strName;
                    break;
                case 2:
                    this.mstrSQL_Head = this.mstrSQL_Head + " ,SUM(NVL(T.TDKEI   ,0 )) AS " + strName;
                    break;
                case 3:
                    this.mstrSQL_Head = this.mstrSQL_Head + " ,SUM(NVL(T.TUKEI   ,0 )) AS " + strName;
                    break;
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                    break;
                case 9:
                    this.mstrSQL_Head = this.mstrSQL_Head + " ,SUM(NVL(T.TDKEIN ,0 )) AS " + strName;
                    break;
                case 10:
                    this.mstrSQL_Head = this.mstrSQL_Head + " ,SUM(NVL(T.TUKEIN ,0 )) AS " + strName;
                    break;
                default:
                    switch (intItem)
                    {
                    case 14:
                        this.mstrSQL_Head = this.mstrSQL_Head + " ,SUM(NVL(T.TDKEIS ,0 )) AS " + strName;
                        break;
                    case 15:
                        this.mstrSQL_Head = this.mstrSQL_Head + " ,SUM(NVL(T.TUKEIS ,0 )) AS " + strName;
                        break;
                    }
                    break;
                }
            }
            intItem++;
        }
        while (intItem <= C_明細);
    }

    private void subSSIIRE_ITEM_TJ()
    {
        for (int i = 0; i <= this.mintGROUP_Max; i++)
        {
            switch (this.mintGroup[i])
            {
            case 1:
                // Strings.Replace with start 1, count -1 and CompareMethod.Binary replaces every
                // G, case-sensitively.
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.S_DATE,  0 ) AS  " + Strings.Replace(this.mstr基本[1], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 2:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,0  AS " + Strings.Replace(this.mstr基本[2], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 3:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.TENPO,  0 ) AS " + Strings.Replace(this.mstr基本[3], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 4:
                // Case 4 reads C.GRUP and needs both subBUMON_Add and subBUNRI_Add; case 5 reads
                // B.GRUP and needs only subBUMON_Add.
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(C.GRUP,  0 ) AS " + Strings.Replace(this.mstr基本[4], "G", "T", 1, -1, CompareMethod.Binary);
                if (!this.blnTable[1])
                {
                    this.subBUMON_Add();
                }
                if (!this.blnTable[2])
                {
                    this.subBUNRI_Add();
                }
                break;
            case 5:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(B.GRUP,  0 ) AS " + Strings.Replace(this.mstr基本[5], "G", "T", 1, -1, CompareMethod.Binary);
                if (!this.blnTable[1])
                {
                    this.subBUMON_Add();
                }
                break;
            case 6:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.BUMON,  0 ) AS " + Strings.Replace(this.mstr基本[6], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 7:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.SIIRE,  0 ) AS " + Strings.Replace(this.mstr基本[7], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 8:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.MAKER,  0 ) AS " + Strings.Replace(this.mstr基本[8], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 9:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(D.CLASS,  0 ) AS " + Strings.Replace(this.mstr基本[9], "G", "T", 1, -1, CompareMethod.Binary);
                if (!this.blnTable[3])
                {
                    this.subSYOHN_Add();
                }
                break;
            case 10:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.JAN,  0 ) AS " + Strings.Replace(this.mstr基本[10], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 11:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.TANTO,  0 )  " + Strings.Replace(this.mstr基本[11], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 12:
            case 13:
            case 17:
            case 18:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
                // Groupings with no SITZM source carry a constant 0 in T.
                this.mstrSQL_Item = this.mstrSQL_Item + " ,0  AS " + Strings.Replace(this.mstr基本[this.mintGroup[i]], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 20:
                // Case 20 replaces only GREG, and cases 36 and 37 replace only GT, so any other G
                // in those names stays as it is.
                this.mstrSQL_Item = this.mstrSQL_Item + " ,0  AS " + Strings.Replace(this.mstr基本[20], "GREG", "TREG", 1, -1, CompareMethod.Binary);
                break;
            case 14:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(D.SYUKYU,  0 ) AS " + Strings.Replace(this.mstr基本[14], "G", "T", 1, -1, CompareMethod.Binary);
                if (!this.blnTable[3])
                {
                    this.subSYOHN_Add();
                }
                break;
            case 15:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(D.REPOT,  0 ) AS " + Strings.Replace(this.mstr基本[15], "G", "T", 1, -1, CompareMethod.Binary);
                if (!this.blnTable[3])
                {
                    this.subSYOHN_Add();
                }
                break;
            case 16:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(D.TANABAN,  0 ) AS " + Strings.Replace(this.mstr基本[16], "G", "T", 1, -1, CompareMethod.Binary);
                if (!this.blnTable[3])
                {
                    this.subSYOHN_Add();
                }
                break;
            case 19:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(D.ITAK,  0 ) AS " + Strings.Replace(this.mstr基本[19], "G", "T", 1, -1, CompareMethod.Binary);
                if (!this.blnTable[3])
                {
                    this.subSYOHN_Add();
                }
                break;
            case 26:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.HINBAN,' ' ) AS " + Strings.Replace(this.mstr基本[26], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 27:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.COLONO, 0 )  AS " + Strings.Replace(this.mstr基本[27], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 28:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.SIZENO, 0 )  AS " + Strings.Replace(this.mstr基本[28], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 29:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.KISETU, 0 )  AS " + Strings.Replace(this.mstr基本[29], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 30:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(D.HINKUBN2, 0 ) AS " + Strings.Replace(this.mstr基本[30], "G", "T", 1, -1, CompareMethod.Binary);
                if (!this.blnTable[3])
                {
                    this.subSYOHN_Add();
                }
                break;
            case 31:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.CYOUAI, 0 )  AS " + Strings.Replace(this.mstr基本[31], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 32:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.COLOR,' ' ) AS " + Strings.Replace(this.mstr基本[32], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 33:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(A.SSIZE,' ' ) AS " + Strings.Replace(this.mstr基本[33], "G", "T", 1, -1, CompareMethod.Binary);
                break;
            case 34:
                // As in the outer list, the buyer comes from D or from K depending on
                // gintBuyer_Bukacd, each guarded by its own blnTable slot.
                if (this.gintBuyer_Bukacd == 0)
                {
                    this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(D.TANTO,  0 ) AS " + Strings.Replace(this.mstr基本[34], "G", "T", 1, -1, CompareMethod.Binary);
                    if (!this.blnTable[3])
                    {
                        this.subSYOHN_Add();
                    }
                }
                else
                {
                    this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(K.TANTO,  0 ) AS " + Strings.Replace(this.mstr基本[34], "G", "T", 1, -1, CompareMethod.Binary);
                    if (!this.blnTable[9])
                    {
                        this.subSYOHN_Add_Buyer();
                    }
                }
                break;
            case 35:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(D.SSDATE,  0 ) AS " + Strings.Replace(this.mstr基本[35], "G", "T", 1, -1, CompareMethod.Binary);
                if (!this.blnTable[3])
                {
                    this.subSYOHN_Add();
                }
                break;
            case 36:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(I.GRUP,  0 ) AS " + Strings.Replace(this.mstr基本[36], "GT", "TT", 1, -1, CompareMethod.Binary);
                // Store group and store type come from I, joined through subTENPO_ADD while
                // blnTable[7] is false.
                if (!this.blnTable[7])
                {
                    this.subTENPO_ADD();
                }
                break;
            case 37:
                this.mstrSQL_Item = this.mstrSQL_Item + " ,NVL(I.GYOUTAICD,  0 ) AS " + Strings.Replace(this.mstr基本[37], "GT", "TT", 1, -1, CompareMethod.Binary);
                if (!this.blnTable[7])
                {
                    this.subTENPO_ADD();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Emits T's raw detail columns TKOSU, TDKEI, TUKEI, TDKEIN, TUKEIN, TDKEIS and TUKEIS. These
    /// are the same item numbers, under the same gPara明細 flags, that subSSIIRE_HEAD_TJ1 sums.
    /// </summary>
    private void subSSIIRE_ITEM_TJ1(int int取得)
    {
        int intItem = 1;
        do
        {
            if (this.gPara明細[intItem].blnGetFlag)
            {
                switch (intItem)
                {
                case 1:
                    this.mstrSQL_Item += " ,NVL(A.KOSU   ,0 ) AS TKOSU ";
                    break;
                case 2:
                    this.mstrSQL_Item += " ,NVL(A.DKEI   ,0 ) AS TDKEI ";
                    break;
                case 3:
                    this.mstrSQL_Item += " ,NVL(A.UKEI   ,0 ) AS TUKEI ";
                    break;
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                    break;
                case 9:
                    this.mstrSQL_Item += " ,NVL(A.DKEIN ,0 ) AS TDKEIN ";
                    break;
                case 10:
                    this.mstrSQL_Item += " ,NVL(A.UKEIN ,0 ) AS TUKEIN ";
                    break;
                default:
                    switch (intItem)
                    {
                    case 14:
                        this.mstrSQL_Item += " ,NVL(A.DKEIS ,0 ) AS TDKEIS ";
                        break;
                    case 15:
                        this.mstrSQL_Item += " ,NVL(A.UKEIS ,0 ) AS TUKEIS ";
                        break;
                    }
                    break;
                }
            }
            intItem++;
        }
        while (intItem <= C_明細);
    }

    /// <summary>
    /// Narrows T by KUBN according to int取得: 7 keeps KUBN 4, 8 keeps 1, 2, 11 and 12, and 9 keeps
    /// 3; any other value adds no KUBN filter. It appends straight to mstrSQL_Item, so it must run
    /// while T's WHERE is open and before mstrSQL_Where is appended.
    /// </summary>
    private void subSSIIRE_ITEM_TJ2(int int取得)
    {
        switch (int取得)
        {
        case 7:
            this.mstrSQL_Item += "  AND A.KUBN  = 4 ";
            break;
        case 8:
            this.mstrSQL_Item += "  AND A.KUBN  IN ( 1 ,2, 11,12 ) ";
            break;
        case 9:
            this.mstrSQL_Item += "  AND A.KUBN  = 3 ";
            break;
        }
    }

    /// <summary>
    /// When gblnTanaJanFlag is set, the TANAKAN variant builds the whole query; otherwise the parts
    /// below are filled and joined at the end.
    /// </summary>
    private void subMake_SQL_SURIAGE(int int取得)
    {
        if (this.gblnTanaJanFlag)
        {
            this.subMake_SQL_SURIAGE_TJ(int取得);
        }
        else
        {
            this.mstrSQL = "";
            this.mstrSQL_Head = " SELECT ";
            this.mstrSQL_Head += this.gParaヒント[4].strHinto;
            this.mstrSQL_Item = "";
            this.mstrSQL_From = " FROM  URTZM A ";
            // Z gives each store its latest TANRI date before lngFrom, with 0 for a store that has
            // none. The same checked cast throws OverflowException when lngFrom does not fit in an
            // int.
            this.mstrSQL_From += "  ,( ";
            this.mstrSQL_From += " SELECT ";
            this.mstrSQL_From += "    NVL(TN.CD,0) AS TTENPO, ";
            this.mstrSQL_From += "    MAX(NVL(TA.TAN_DATE,0)) AS STDATE ";
            this.mstrSQL_From += " FROM ";
            this.mstrSQL_From += "    TENPO TN ";
            this.mstrSQL_From = this.mstrSQL_From + "    LEFT JOIN TANRI TA ON (TA.KAISYA=TN.KAISYA AND TA.CD=TN.CD AND TA.TAN_DATE < " + Conversions.ToString(checked((int)this.gPara基本[1].lngFrom)) + " AND TA.DELDATE=0) ";
            this.mstrSQL_From += " WHERE ";
            this.mstrSQL_From = this.mstrSQL_From + "    NVL(TN.KAISYA, 0 ) = " + Conversions.ToString(this.gintIni会社);
            this.mstrSQL_From += " GROUP BY ";
            this.mstrSQL_From += "    TN.CD ";
            this.mstrSQL_From += " ) Z ";
            this.mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(this.gintIni会社) + " AND A.DELDATE = 0 ";
            this.mstrSQL_Where += "  AND  A.TENPO  =  Z.TTENPO ";
            // Only sales after the store's last TANRI date are kept.
            this.mstrSQL_Where += "  AND  A.S_DATE >  Z.STDATE ";
            this.mstrSQL_Group = "";
            this.subTable_Chk_Clear();
            // Sales rows are limited to KUBN 1, 11, 2 and 12.
            this.mstrSQL_Where += "  AND A.KUBN  IN ( 1 , 11 , 2 , 12 ) ";
            if (this.gintBaraType == 0)
            {
                this.mstrSQL_Where += " AND A.MKUBN IN ( 0 , 1 ) ";
            }
            else
            {
                this.mstrSQL_Where += " AND A.MKUBN IN ( 0 , 2 ) ";
            }
            // Both parts are reset on every build so earlier conditions are not reused.
            // gblnTanaFlag takes precedence.
            this.mstrSQL_From5 = "";
            this.mstrSQL_Where5 = "";
            if (this.gblnTanaFlag)
            {
                this.Sub部門条件追加();
            }
            else
            {
                if (this.gblnTanaJanFlag)
                {
                    this.Sub商品条件追加();
                }
            }
            // The key columns, then the item columns, then the WHERE conditions are appended. The
            // final string puts mstrSQL_From5 after the FROM part and mstrSQL_Where5 after the
            // WHERE part.
            this.subURIAGE_基本();
            this.subSURIAGE_Item(int取得);
            this.subSURIAGE_Where();
            this.mstrSQL = this.mstrSQL_Head + this.mstrSQL_Item + this.mstrSQL_From + this.mstrSQL_From5 + this.mstrSQL_Where + this.mstrSQL_Where5 + this.mstrSQL_Group;
        }
    }
}
