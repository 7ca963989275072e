/*
 * Builds the statement that reads each shelf item's latest inventory count from TNATZ. Subquery Z
 * finds the newest count time for each company, store, shelf and JAN. The outer query keeps only
 * the TNATZ rows at that time before grouping and summing them. subTANALast_基本 supplies the
 * grouping columns and lookup joins, and the measures and remaining conditions come from
 * subItemI_通常 and subTANALast_Where. The fragments are assembled in a different order from the
 * other builders, because mstrSQL_Where is Z's WHERE here.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
namespace Frm集計明細
{
	public partial class mFrm集計明細 : System.Windows.Forms.Form
	{
		/// <summary>
		/// This builder is used for statement 32. mstrSQL is assembled in this order: the SELECT
		/// list, the main FROM, the filter FROM, Z's FROM and WHERE, Z's GROUP BY with the outer
		/// WHERE, the outer conditions, and finally GROUP BY.
		/// </summary>
		private void subMake_SQL_TANALast(int int取得)
		{
			mstrSQL = "";
			mstrSQL_Head = " SELECT ";
			mstrSQL_Head = mstrSQL_Head + gParaヒント[9].strHinto;
			mstrSQL_Item = "";
			mstrSQL_From = " FROM " + " TNATZ " + "A  ";
			// The count time is packed as SDATE × 1,000,000 + STIME, so a later date always wins,
			// and on the same date a later time wins, as long as STIME stays below 1,000,000. For
			// example, SDATE 5 with STIME 93000 gives 5093000, which is above SDATE 4 with STIME
			// 235959 (4235959).
			mstrSQL_From0 = " , ( " + 
			"SELECT NVL(Y.KAISYA,0) AS ZKAISYA " + 
			",NVL(Y.TENPO ,0) AS ZTENPO  " + 
			",NVL(Y.TANA  ,0) AS ZTANA   " + 
			",NVL(Y.JAN   ,0) AS ZJAN    " + 
			",MAX(Y.SDATE * 1000000 + Y.STIME ) AS ZDATETIME " + 
			"FROM " + "TNATZ Y ";
			// Z considers only undeleted, error-free count rows of this company with KUBN 1.
			mstrSQL_Where = " WHERE  Y.KAISYA = " + Conversions.ToString(gintIni会社) + " AND Y.DELDATE = 0 AND Y.TNAERR = 0 ";
			mstrSQL_Where = mstrSQL_Where + "  AND  Y.KUBN = 1 ";
			// This closes the subquery as Z and joins each A row to the newest time for its shelf
			// item. A rows at older times drop out, and all rows tied at the newest time are kept.
			mstrSQL_From1 = " GROUP BY Y.KAISYA , Y.TENPO , Y.TANA , Y.JAN " + " ) Z " + " WHERE " + " A.KAISYA = ZKAISYA " + "   AND " + " A.TENPO  = ZTENPO " + "   AND " + " A.TANA   = ZTANA " + "   AND " + " A.JAN    = ZJAN " + "   AND  (A.SDATE * 1000000 + A.STIME ) = ZDATETIME ";
			mstrSQL_Group = "";
			// 期末時点のテーブルについて各項目を取得する
			subTable_Chk_Clear();
			// Z always takes MKUBN 0 and 1. The outer filter follows gintBaraType: 0 keeps MKUBN 0
			// and 1, and any other value keeps 0 and 2.
			mstrSQL_Where = mstrSQL_Where + " AND Y.MKUBN IN ( 0 , 1 ) ";
			if (gintBaraType == 0)
			{
				mstrSQL_Where1 = " AND A.MKUBN IN ( 0 , 1 ) ";
			}
			else
			{
				mstrSQL_Where1 = " AND A.MKUBN IN ( 0 , 2 ) ";
			}
			mstrSQL_Where1 = mstrSQL_Where1 + "  AND  A.KUBN = 1 ";
			mstrSQL_From5 = "";
			mstrSQL_Where5 = "";
			// The department filter takes precedence over the product filter. Here the _棚卸
			// variants of both filters are used.
			if (gblnTanaFlag)
			{
				Sub部門条件追加_棚卸();
			}
			else if (gblnTanaJanFlag)
			{
				Sub商品条件追加_棚卸();
			}
			// The grouping builder runs first and adds joins and key columns. The measure columns
			// are then appended after the keys, and subTANALast_Where adds its conditions last.
			subTANALast_基本();
			subItemI_通常(int取得);
			subTANALast_Where();
			// mstrSQL_Where sits between From0 and From1, so any text appended to it becomes part
			// of Z's WHERE on Y. Conditions for the outer query have to reach mstrSQL_Where1 or
			// mstrSQL_Where5 instead.
			mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_From0 + mstrSQL_Where + mstrSQL_From1 + mstrSQL_Where1 + mstrSQL_Where5 + mstrSQL_Group;
		}
		/// <summary>
		/// Produces the same column layout and output names as subTANAAll_基本. It differs in two
		/// ways: it uses the subTana* join helpers, and for the buyer and store-group columns it
		/// hands the join method to subTana_Where1 instead of calling it directly.
		/// </summary>
		private void subTANALast_基本()
		{
			int I = 0;
			for (int X = 0; X <= mintGROUP_Max; X++)
			{
				I = mintGroup[X];
				if (X == 0)
				{
					mstrSQL_Group = mstrSQL_Group + " GROUP BY  ";
				}
				else
				{
					mstrSQL_Head = mstrSQL_Head + " , ";
					// Constant columns and numbers above 37 add nothing to GROUP BY, so they get
					// no comma there. A comma is also skipped while the clause is still empty. For
					// example, positions holding columns 3, 20 and 10 give 'GROUP BY A.TENPO ,
					// A.JAN', while SELECT still lists three columns.
					if (I == C_顧客 | I == C_客層 | I == C_時間帯 | I == 20 | I == 21 | I == 22 | I == 23 | I == 24 | I == 25 | I == 30 | I == 31 | I > 37 | mstrSQL_Group.EndsWith("GROUP BY  "))
					{
					}
					else
					{
						mstrSQL_Group = mstrSQL_Group + " , ";
					}
				}
				switch (I)
				{
					case 1:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.SDATE,  0 ) AS  " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.SDATE ";
						break;
					case 2:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.STIME,  0 ) AS  " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.STIME ";
						break;
					case 3:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.TENPO,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.TENPO ";
						break;
					case 4:
						mstrSQL_Head = mstrSQL_Head + " NVL(C.GRUP,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " NVL(C.GRUP,0) ";
						// Column 4 needs both the department lookup and the department-group
						// lookup. Each is added only once per statement, tracked by flags 1 and 2.
						if (blnTable[1] == false)
						{
							subTanaBUMON_Add();
						}
						if (blnTable[2] == false)
						{
							subTanaBUNRI_Add();
						}
						break;
					case 5:
						mstrSQL_Head = mstrSQL_Head + " NVL(B.GRUP,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " NVL(B.GRUP,0) ";
						if (blnTable[1] == false)
						{
							subTanaBUMON_Add();
						}
						break;
					case 6:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.BUMON,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.BUMON ";
						break;
					case 7:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.SIIRE,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.SIIRE ";
						break;
					case 8:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.MAKER,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.MAKER ";
						break;
					case 9:
						mstrSQL_Head = mstrSQL_Head + " NVL(D.CLASS,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " NVL(D.CLASS,0) ";
						if (blnTable[3] == false)
						{
							subTanaSYOHN_Add();
						}
						break;
					case 10:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.JAN,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.JAN ";
						break;
					case 11:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.TANTO,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.TANTO ";
						break;
					case 12:
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[I];
						break;
					case 13:
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[I];
						break;
					case 14:
						mstrSQL_Head = mstrSQL_Head + " NVL(D.SYUKYU,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " NVL(D.SYUKYU,0) ";
						if (blnTable[3] == false)
						{
							subTanaSYOHN_Add();
						}
						break;
					case 15:
						mstrSQL_Head = mstrSQL_Head + " NVL(D.REPOT,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " NVL(D.REPOT,0) ";
						if (blnTable[3] == false)
						{
							subTanaSYOHN_Add();
						}
						break;
					case 16:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.TANA,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.TANA ";
						break;
					case 17:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.HTNO,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.HTNO ";
						break;
					case C_時間帯:
						// Columns with no source in the inventory table are selected as constant 0
						// under their usual name and add no GROUP BY term.
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[I];
						break;
					case 19:
						mstrSQL_Head = mstrSQL_Head + " NVL(D.ITAK,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " NVL(D.ITAK,0) ";
						if (blnTable[3] == false)
						{
							subTanaSYOHN_Add();
						}
						break;
					case 20:
						//ロケーション
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[I];
						break;
					case 21:
						//品分類 
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[I];
						break;
					case 22:
						//得意先別コード
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[I];
						break;
					case 23:
						//相手先Ｓコード
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[I];
						break;
					case 24:
						//仕入先コード
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[I];
						break;
					case 25:
						//メーカー
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[I];
						break;
					case 26:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.HINBAN,' ' )  " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.HINBAN ";
						break;
					case 27:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.COLONO, 0 )  " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.COLONO ";
						break;
					case 28:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.SIZENO, 0 )  " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.SIZENO ";
						break;
					case 29:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.KISETU, 0 )  " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.KISETU ";
						break;
					case 30:
						//集計時第３項目
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[I];
						break;
					case 31:
						//集計時第４項目
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[I];
						break;
					case 32:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.COLOR,' ' ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.COLOR ";
						break;
					case 33:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.SSIZE,' ' ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " A.SSIZE ";
						break;
					case 34:
						// When gintBuyer_Bukacd is 0, the buyer comes from the per-store product
						// join D. Any other value uses K, the product row chosen through stores
						// with that BUKACD.
						if (gintBuyer_Bukacd == 0)
						{
							mstrSQL_Head = mstrSQL_Head + " NVL(D.TANTO, 0 ) AS " + mstr基本[I];
							mstrSQL_Group = mstrSQL_Group + " NVL(D.TANTO , 0)";
							if (blnTable[3] == false)
							{
								subTanaSYOHN_Add();
							}
						}
						else
						{
							mstrSQL_Head = mstrSQL_Head + " NVL(K.TANTO, 0 ) AS " + mstr基本[I];
							mstrSQL_Group = mstrSQL_Group + " NVL(K.TANTO , 0)";
							if (blnTable[9] == false)
							{
								subTana_Where1(subSYOHN_Add_Buyer);
							}
						}
						break;
					case 35:
						mstrSQL_Head = mstrSQL_Head + " NVL(D.SSDATE,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " NVL(D.SSDATE,0) ";
						if (blnTable[3] == false)
						{
							subTanaSYOHN_Add();
						}
						break;
					case 36:
						mstrSQL_Head = mstrSQL_Head + " NVL(I.GRUP,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " NVL(I.GRUP,0) ";
						if (blnTable[7] == false)
						{
							subTana_Where1(subTENPO_ADD);
						}
						break;
					case 37:
						mstrSQL_Head = mstrSQL_Head + " NVL(I.GYOUTAICD,  0 ) AS " + mstr基本[I];
						mstrSQL_Group = mstrSQL_Group + " NVL(I.GYOUTAICD,0) ";
						if (blnTable[7] == false)
						{
							subTana_Where1(subTENPO_ADD);
						}
						break;
				}
			}
		}
	}
}
