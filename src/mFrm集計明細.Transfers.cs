/*
 * Builds the SELECT, GROUP BY and aggregate-column fragments of a movement query, all held in
 * shared fields. subIDO_基本 walks mintGroup from index 0 to mintGROUP_Max. For each chosen basic
 * item it appends one output column to mstrSQL_Head and usually one key to mstrSQL_Group, and it
 * adds a master-table join through the *_Add helpers when the column lives outside A. subItemI_通常
 * appends one SUM per flagged detail item to mstrSQL_Item. Both only append, so the caller must
 * reset the strings and blnTable first, and must run the head builder before the item builder
 * because every aggregate column begins with a comma.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic;


namespace Frm集計明細
{
	public partial class mFrm集計明細 : System.Windows.Forms.Form
	{

        //-----------------------------------------------------------------------
        //    ＳＱＬ　文字列作成
        //-----------------------------------------------------------------------
        private void subItemI_通常(int int取得)
		{
			int intLoopCnt;
			string strWk明細;

			// Every column alias is this prefix for the requested 取得 slot followed by the detail
			// name, so different int取得 values yield differently named columns.
			strWk明細 = mstr取得[int取得];

			intLoopCnt = 1;
			// This is a do-while over 1..C_明細 (20), so index 0 of gPara明細 is never read. Items 4
			// to 10, and any number not listed, produce no column even when flagged.
			do
			{
				//-----------------------------------------------------------
				//    項目チェック
				//-----------------------------------------------------------
				if (gPara明細[intLoopCnt].blnGetFlag)
				{
					string str明細 = strWk明細 + mstr明細[intLoopCnt];
					//-----------------------------------------------------------
					//    項目作成
					//-----------------------------------------------------------
					switch (intLoopCnt)
					{
						case 1:  // 個数 
							// Each fragment starts with a comma because it follows the head
							// columns built by subIDO_基本. NVL makes a null value count as 0 in the
							// sum.
							mstrSQL_Item += " ,SUM(NVL(A.KOSU   ,0 )) AS " + str明細;
							break;
						case 2:  // Ｄ値 
							mstrSQL_Item += " ,SUM(NVL(A.DKEI   ,0 )) AS " + str明細;
							break;
						case 3:  // 売値 
							mstrSQL_Item += " ,SUM(NVL(A.UKEI   ,0 )) AS " + str明細;
							break;
						case 4:
						case 5:
						case 6:
						case 7:
						case 8:
						case 9:
						case 10:
                            break;
						case 14:  // Ｄ残 
							mstrSQL_Item += " ,SUM(NVL(A.DKEIS   ,0 )) AS " + str明細;
							break;
						case 15:  // 売残 
							mstrSQL_Item += " ,SUM(NVL(A.UKEIS   ,0 )) AS " + str明細;
							break;
                    default:
                    break;
					}
				}
				intLoopCnt = intLoopCnt + 1;

			} while (!(intLoopCnt > C_明細));
			//-----------------------------------------------------------
		}

        //-----------------------------------------------------------------------
        //    ﾍｯﾀﾞｰ、ｸﾞﾙｰﾌﾟ　作成
        //-----------------------------------------------------------------------
        private void subIDO_基本()
		{
			int intGroup;
			int intItem;

			for (intGroup = 0; intGroup <= mintGROUP_Max; intGroup++)
			{
				intItem = mintGroup[intGroup];
				// Index 0 opens the GROUP BY clause and gets no leading comma in the head. Every
				// later item gets a head comma first.
				if (intGroup == 0)
				{
					mstrSQL_Group += " GROUP BY  ";
				}
				else
				{
					mstrSQL_Head += " , ";
					// A group comma is added only when this item will append a GROUP BY key and
					// the clause already holds one. Items that emit only a constant 0 (2, 12, 13,
					// 17, 18, 20 to 25) and items above 43 add none. The EndsWith test skips the
					// comma when all earlier items were constants. Example: mintGroup {3, 2, 6}
					// gives GROUP BY A.TENPO , A.BUMON, with head columns TENPO, 0 and BUMON.
					if (!(intItem == 2 || intItem == C_顧客 || intItem == C_客層 || intItem == C_端末番号 || intItem == C_時間帯 || intItem == 20 || intItem == 21 || intItem == 22 || intItem == 23 || intItem == 24 || intItem == 25 || intItem > 43 || mstrSQL_Group.EndsWith("GROUP BY  ")))
					{
						mstrSQL_Group += " , ";
					}
				}
				//-----------------------------------------------------------
				//    項目作成
				//-----------------------------------------------------------
				switch (intItem)
				{
					case 1:
						mstrSQL_Head += " NVL(A.S_DATE,  0 ) AS  " + mstr基本[intItem];
						mstrSQL_Group += " A.S_DATE ";
						break;
					// A constant column still exists under its alias but does not split groups, so
					// it is left out of GROUP BY.
					case 2:
						mstrSQL_Head += " 0 AS  " + mstr基本[intItem];
						break;
					case 3:
						mstrSQL_Head += " NVL(A.TENPO,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " A.TENPO ";
						break;
					// C.GRUP needs two joins: subBUMON_Add (flag 1), then subBUNRI_Add (flag 2).
					// Each flag is checked first so an already marked table is not added again.
					case 4:
						mstrSQL_Head += " NVL(C.GRUP,  0 ) AS " + mstr基本[intItem];
						// Joined-table columns are grouped by the same NVL expression used in the
						// head. A columns are grouped by the bare column, which Oracle also
						// accepts because NVL of a grouped column is constant within a group.
						mstrSQL_Group += " NVL(C.GRUP , 0) ";
						if (!blnTable[1])
						{
							subBUMON_Add();
						}
						if (!blnTable[2])
						{
							subBUNRI_Add();
						}
						break;
					case 5:
						mstrSQL_Head += " NVL(B.GRUP,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " NVL(B.GRUP, 0) ";
						if (!blnTable[1])
						{
							subBUMON_Add();
						}
						break;
					case 6:
						mstrSQL_Head += " NVL(A.BUMON,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " A.BUMON ";
						break;
					case 7:
						mstrSQL_Head += " NVL(A.SIIRE,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " A.SIIRE ";
						break;
					case 8:
						mstrSQL_Head += " NVL(A.MAKER,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " A.MAKER ";
						break;
					case 9:
						// Product-master columns share the D join, guarded by blnTable[3]. These
						// are items 9, 14, 15, 16, 19, 30 and 35, plus item 34 when
						// gintBuyer_Bukacd is 0.
						mstrSQL_Head += " NVL(D.CLASS,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " NVL(D.CLASS,0) ";
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
					case 10:
						mstrSQL_Head += " NVL(A.JAN,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " A.JAN ";
						break;
					case 11:
						mstrSQL_Head += " NVL(A.TANTO,  0 )  " + mstr基本[intItem];
						mstrSQL_Group += " A.TANTO ";
						break;
					case 12:
						mstrSQL_Head += " 0 AS  " + mstr基本[intItem];
						break;
					case 13:
						mstrSQL_Head += " 0 AS  " + mstr基本[intItem];
						break;
					case 14:
						mstrSQL_Head += " NVL(D.SYUKYU,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " NVL(D.SYUKYU,0) ";
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
					case 15:
						mstrSQL_Head += " NVL(D.REPOT,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " NVL(D.REPOT,0) ";
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
					case 16:
						mstrSQL_Head += " NVL(D.TANABAN,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " NVL(D.TANABAN,0) ";
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
					case 17:
						mstrSQL_Head += " 0 AS  " + mstr基本[intItem];
						break;
					case 18:
						mstrSQL_Head += " 0 AS  " + mstr基本[intItem];
						break;
					case 19:
						mstrSQL_Head += " NVL(D.ITAK,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " NVL(D.ITAK,0) ";
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
					case 20:
					case 21:
					case 22:
					case 23:
					case 24:
					case 25:
						mstrSQL_Head += " 0 AS  " + mstr基本[intItem];
						break;
					case 26:
						mstrSQL_Head += " NVL(A.HINBAN,' ' ) AS " + mstr基本[intItem];
						mstrSQL_Group += " A.HINBAN ";
						break;
					case 27:
						mstrSQL_Head += " NVL(A.COLONO, 0 )  AS " + mstr基本[intItem];
						mstrSQL_Group += " A.COLONO ";
						break;
					case 28:
						mstrSQL_Head += " NVL(A.SIZENO, 0 )  AS " + mstr基本[intItem];
						mstrSQL_Group += " A.SIZENO ";
						break;
					case 29:
						mstrSQL_Head += " NVL(A.KISETU, 0 )  AS " + mstr基本[intItem];
						mstrSQL_Group += " A.KISETU ";
						break;
					case 30:
						mstrSQL_Head += " NVL(D.HINKUBN2, 0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " NVL(D.HINKUBN2,0)";
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
					case 31:
						mstrSQL_Head += " NVL(A.CYOUAI, 0 )  AS " + mstr基本[intItem];
						mstrSQL_Group += " A.CYOUAI ";
						break;
					case 32:
						mstrSQL_Head += " NVL(A.COLOR,' ' ) AS " + mstr基本[intItem];
						mstrSQL_Group += " A.COLOR ";
						break;
					case 33:
						mstrSQL_Head += " NVL(A.SSIZE,' ' ) AS " + mstr基本[intItem];
						mstrSQL_Group += " A.SSIZE ";
						break;
					// gintBuyer_Bukacd picks the source of this column: 0 reads TANTO from D, and
					// any other value reads it from K, which subSYOHN_Add_Buyer adds under flag 9.
					case 34:  // 入荷担当者
						if (gintBuyer_Bukacd == 0)
						{
							mstrSQL_Head += " NVL(D.TANTO, 0 ) AS " + mstr基本[intItem];
							mstrSQL_Group += " NVL(D.TANTO , 0)";
							if (!blnTable[3])
							{
								subSYOHN_Add();
							}
						}
						else
						{
							mstrSQL_Head += " NVL(K.TANTO, 0 ) AS " + mstr基本[intItem];
							mstrSQL_Group += " NVL(K.TANTO , 0)";
							if (!blnTable[9])
							{
								subSYOHN_Add_Buyer();
							}
						}
						break;
					case 35:
						mstrSQL_Head += " NVL(D.SSDATE,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " NVL(D.SSDATE,0) ";
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
					// Items 36 and 37 read from I, joined by subTENPO_ADD under flag 7. Items 42
					// and 43 read from J, joined by subATEN_ADD under flag 8.
					case 36:
						mstrSQL_Head += " NVL(I.GRUP,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " NVL(I.GRUP,0) ";
						if (!blnTable[7])
						{
							subTENPO_ADD();
						}
						break;
					case 37:
						mstrSQL_Head += " NVL(I.GYOUTAICD,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " NVL(I.GYOUTAICD,0) ";
						if (!blnTable[7])
						{
							subTENPO_ADD();
						}
						break;
					case 40:
						mstrSQL_Head += " NVL(A.FRKUBN,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " A.FRKUBN ";
						break;
					case 41:
						mstrSQL_Head += " NVL(A.ATEN,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " A.ATEN ";
						break;
					case 42:
						mstrSQL_Head += " NVL(J.GRUP,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " NVL(J.GRUP,0) ";
						if (!blnTable[8])
						{
							subATEN_ADD();
						}
						break;
					case 43:
						mstrSQL_Head += " NVL(J.GYOUTAICD,  0 ) AS " + mstr基本[intItem];
						mstrSQL_Group += " NVL(J.GYOUTAICD,0) ";
						if (!blnTable[8])
						{
							subATEN_ADD();
						}
						break;
					default:
						break;
				}
			}
		}

    }
}
