/*
 * Builds the SQL text that totals budget rows of the YOSAN table for data kinds 27, 28, 29, 30 and
 * 38. subMake_SQL_YOSAN resets the shared mstrSQL_* fields and then runs three steps. The key step
 * writes key columns into the SELECT head and GROUP BY, the item step appends one SUM per
 * requested measure, and the where step adds filters. The pieces are then joined into mstrSQL.
 * Helper calls that join extra tables run only while the matching blnTable flag is false. A HAVING
 * clause keeps only groups where some requested measure totals above zero.
 */
namespace Frm集計明細
{
	public partial class mFrm集計明細 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Example: kind 27, grouped by store (3) then department (6), with measure 4, gives SELECT
		/// NVL(A.TENPO,0) AS name, NVL(A.CD,0) AS name ,SUM(NVL(A.URIAGE,0)) AS name FROM YOSAN A
		/// WHERE A.KAISYA = company AND A.KUBN = 1 GROUP BY A.TENPO , A.CD HAVING (
		/// SUM(NVL(A.URIAGE,0)) &gt; 0 ).
		/// </summary>
		private void subMake_SQL_YOSAN(int int取得)
		{
			mstrSQL = "";
			mstrSQL_Head = " SELECT ";
			mstrSQL_Item = "";
			mstrSQL_From = " FROM  YOSAN A ";
			mstrSQL_Where = " WHERE  A.KAISYA = " + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(gintIni会社);
			mstrSQL_Group = "";
			mstrHAVING_Yosan = "";
			mstrSQL_From5 = "";
			mstrSQL_Where5 = "";
			
			// Only kind 27 with gblnTanaFlag set calls Sub部門条件追加_予算, and that call runs before
			// subTable_Chk_Clear and before the three builder steps.
			if (int取得 == 27 && gblnTanaFlag)
			{
				Sub部門条件追加_予算();
			}
			
			// Must run before the key, item and where steps, because they decide from blnTable
			// whether to add a join.
			subTable_Chk_Clear();
			subYOSAN_基本(int取得);
			subYOSAN_Item(int取得);
			// Comes after the key step, so the where step's blnTable checks see any join the key
			// step has already requested.
			subYOSAN_Where(int取得);
			
			// The order of the pieces matters. Extra FROM text (mstrSQL_From5) must follow YOSAN A
			// and come before WHERE, mstrSQL_Where5 follows the base conditions, and HAVING comes
			// after GROUP BY. Each SUM term begins with a comma, so the head needs at least one
			// key column, which means mintGROUP_Max must be 0 or more.
			mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group + mstrHAVING_Yosan;
		}
		
		/// <summary>
		/// Only kinds 27, 28, 29, 30 and 38 have a key builder. For any other kind the head gets no
		/// key columns and GROUP BY stays empty, yet the HAVING clause is still built.
		/// </summary>
		private void subYOSAN_基本(int int取得)
		{
			// Dispatches by kind, because each builder knows which key numbers its budget rows
			// carry.
			switch (int取得)
			{
				case 27:
					subYOSAN_基本_27();
					break;
				case 28:
					subYOSAN_基本_28();
					break;
				case 29:
					subYOSAN_基本_29();
					break;
				case 30:
					subYOSAN_基本_30();
					break;
				case 38:
					subYOSAN_基本_38();
					break;
			}
			
			// Called after the kind's key builder on every query, so the HAVING text is always
			// rebuilt from gPara明細 and overwrites whatever mstrHAVING_Yosan held.
			subWHere_Yosan_Up0();
		}
		
		/// <summary>
		/// Builds HAVING ( term OR term ... ) with one SUM(...) &gt; 0 term for each requested
		/// measure among 2, 4, 5, 7, 8 and 10-14, the same measures subYOSAN_Item totals. Example:
		/// requesting measures 4 and 10 gives HAVING ( SUM(NVL(A.URIAGE,0)) &gt; 0 OR
		/// SUM(NVL(A.URIAGE1,0)) &gt; 0 ), so a group whose two totals are both zero or negative is
		/// dropped.
		/// </summary>
		private void subWHere_Yosan_Up0()
		{
			
			int i;
			int intCnt;
			
			intCnt = 0;
			
			mstrHAVING_Yosan = " HAVING ( ";
			
			// Only measure numbers up to C_酒級 can add a term.
			for (i = 1; i <= C_酒級; i++)
			{
				switch (i)
				{
					case 2:
					case 4:
					case 5:
					case 7:
					case 8:
					case 10:
					case 11:
					case 12:
					case 13:
					case 14:
						if (gPara明細[i].blnGetFlag)
						{
							
							intCnt = intCnt + 1;
							
							// The terms are joined with OR, not AND, so a group is kept when any
							// one requested measure totals above zero.
							if (intCnt > 1)
							{
								mstrHAVING_Yosan = mstrHAVING_Yosan + " OR ";
							}
							
							
							
							switch (i)
							{
								case 1:
									break;
								case 2:
									
									mstrHAVING_Yosan = mstrHAVING_Yosan + " SUM(NVL(A.SIIRE  ,0 )) > 0 ";
									break;
								case 3:
									break;
								case 4:
									
									mstrHAVING_Yosan = mstrHAVING_Yosan + " SUM(NVL(A.URIAGE ,0 )) > 0 ";
									break;
								case 5:
									
									mstrHAVING_Yosan = mstrHAVING_Yosan + " SUM(NVL(A.ZAIKO  ,0 )) > 0 ";
									break;
								case 6:
									break;
								case 7:
									
									mstrHAVING_Yosan = mstrHAVING_Yosan + " SUM(NVL(A.ARARI  ,0 )) > 0 ";
									break;
								case 8:
									
									mstrHAVING_Yosan = mstrHAVING_Yosan + " SUM(NVL(A.ARITU  ,0 )) > 0 ";
									break;
								case 9:
									break;
								case 10:
									
									mstrHAVING_Yosan = mstrHAVING_Yosan + " SUM(NVL(A.URIAGE1 ,0 )) > 0 ";
									break;
								case 11:
									
									mstrHAVING_Yosan = mstrHAVING_Yosan + " SUM(NVL(A.SIIRE1  ,0 ))  > 0 ";
									break;
								case 12:
									
									mstrHAVING_Yosan = mstrHAVING_Yosan + " SUM(NVL(A.ARARI1  ,0 ))  > 0 ";
									break;
								case 13:
									
									mstrHAVING_Yosan = mstrHAVING_Yosan + " SUM(NVL(A.ZAIKO1  ,0 ))  > 0 ";
									break;
								case 14:
									
									mstrHAVING_Yosan = mstrHAVING_Yosan + " SUM(NVL(A.ARITU1  ,0 ))  > 0 ";
									break;
							}
						}
						break;
				}
			}
			
			// A count of 0 means no term was added, so the bare " HAVING ( " opener is dropped
			// instead of being left unclosed.
			mstrHAVING_Yosan = intCnt == 0 ? "" : mstrHAVING_Yosan + " )";
		}
		
		/// <summary>
		/// For kind 27 (KUBN 1), walks mintGroup[0..mintGROUP_Max], the key numbers in grouping
		/// order, and appends one SELECT column per key. Keys the budget row carries also get a
		/// GROUP BY term: date 1, store 3, keys 4 and 5 through joined tables C and B, A.CD as key
		/// 6, and KISETU as 29. Other keys are selected as constant 0 under their usual name, so
		/// each grouped key still yields a column.
		/// </summary>
		private void subYOSAN_基本_27()
		{
			int intCnt;
			int intR;
			
			for (intCnt = 0; intCnt <= mintGROUP_Max; intCnt++)
			{
				
				intR = mintGroup[intCnt];
				
				// The first key opens GROUP BY. Every later key adds a comma to the SELECT list,
				// but the GROUP BY comma is added only for keys that contribute a term.
				if (intCnt == 0)
				{
					
					mstrSQL_Group = mstrSQL_Group + " GROUP BY  ";
				}
				else
				{
					
					mstrSQL_Head = mstrSQL_Head + " , ";
					
					// This list must name exactly the keys that append to mstrSQL_Group below.
					// Otherwise the GROUP BY gets a missing comma or a comma with nothing after
					// it.
					switch (intR)
					{
						case 1:
						case 3:
						case 4:
						case 5:
						case 6:
						case 29:
							
							// The EndsWith check skips the comma when no term comes before it.
							// Example: keys 2 then 3 give GROUP BY A.TENPO, because key 2 is
							// selected as 0 and adds no term. Keys 3 then 6 give GROUP BY A.TENPO
							// , A.CD.
							mstrSQL_Group = mstrSQL_Group + (mstrSQL_Group.EndsWith("GROUP BY  ") ? "" : " , ");
							break;
					}
					
				}
				
				switch (intR)
				{
					case 1:
						
						// NVL turns a missing YMD into 0 in the output, while grouping is on the
						// raw A.YMD.
						mstrSQL_Head = mstrSQL_Head + " NVL(A.YMD , 0 ) AS  " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.YMD ";
						break;
					case 2:
						
						// Key 2 has no budget column, so it is selected as constant 0 and adds no
						// GROUP BY term.
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 3:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.TENPO,  0 ) AS " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.TENPO ";
						break;
					case 4:
						
						// Key 4 reads C.GRUP, so it requests both B (through subBUMON_Add_Yosan,
						// guarded by blnTable[1]) and C (through subBUNRI_Add, guarded by
						// blnTable[2]). GROUP BY repeats the same NVL expression that is selected.
						mstrSQL_Head = mstrSQL_Head + " NVL(C.GRUP,  0 ) AS " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " NVL(C.GRUP , 0) ";
						
						if (!blnTable[1])
						{
							subBUMON_Add_Yosan();
						}
						
						if (!blnTable[2])
						{
							subBUNRI_Add();
						}
						
						break;
					case 5:
						
						// Key 5 needs only the B join.
						mstrSQL_Head = mstrSQL_Head + " NVL(B.GRUP,  0 ) AS " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " NVL(B.GRUP , 0) ";
						
						if (!blnTable[1])
						{
							subBUMON_Add_Yosan();
						}
						
						break;
					case 6:
						// In kind 27 the budget's A.CD is output as key 6, the department.
						mstrSQL_Head = mstrSQL_Head + " NVL(A.CD , 0 ) AS " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.CD ";
						break;
					case 7:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 8:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 9:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 10:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 11:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 12:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 13:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 14:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 15:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 16:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 17:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 18:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 19:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 20:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 21:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 22:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 23:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 24:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 25:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 26:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 27:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 28:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 29:
						
						// There is no AS keyword here, but Oracle still takes the following name
						// as the column alias.
						mstrSQL_Head = mstrSQL_Head + " NVL(A.KISETU, 0 )  " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.KISETU ";
						break;
				}
			}
		}
		
		/// <summary>
		/// Same pattern for kind 28 (KUBN 2), except that A.CD is grouped as key 7 instead of 6.
		/// Key 31 reads H.CYOUAI from the table subSIIRE_ADD_YOSAN joins, guarded by blnTable[6].
		/// Keys 4, 5 and 6 are constant 0 here.
		/// </summary>
		private void subYOSAN_基本_28()
		{
			int intCnt;
			int intR;
			
			for (intCnt = 0; intCnt <= mintGROUP_Max; intCnt++)
			{
				
				intR = mintGroup[intCnt];
				
				if (intCnt == 0)
				{
					
					mstrSQL_Group = mstrSQL_Group + " GROUP BY  ";
				}
				else
				{
					
					mstrSQL_Head = mstrSQL_Head + " , ";
					
					// The comma list 1, 3, 7, 29, 31 matches the keys that append a GROUP BY term
					// below.
					switch (intR)
					{
						case 1:
						case 3:
						case 7:
						case 29:
						case 31:
							
							mstrSQL_Group = mstrSQL_Group + (mstrSQL_Group.EndsWith("GROUP BY  ") ? "" : " , ");
							break;
					}
					
				}
				
				switch (intR)
				{
					case 1:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.YMD, 0 ) AS  " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.YMD ";
						break;
					case 2:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 3:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.TENPO, 0 ) AS " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.TENPO ";
						break;
					case 4:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 5:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 6:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 7:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.CD, 0 ) AS " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.CD ";
						break;
					case 8:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 9:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 10:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 11:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 12:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 13:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 14:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 15:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 16:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 17:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 18:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 19:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 20:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 21:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 22:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 23:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 24:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 25:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 26:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 27:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 28:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 29:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.KISETU, 0 )  " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.KISETU ";
						break;
					case 31:
						
						// Key 31 also has no AS, and table H must come from subSIIRE_ADD_YOSAN for
						// the column to resolve.
						mstrSQL_Head = mstrSQL_Head + " NVL(H.CYOUAI, 0 )  " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " H.CYOUAI ";
						
						if (!blnTable[6])
						{
							subSIIRE_ADD_YOSAN();
						}
						
						break;
				}
			}
		}
		
		/// <summary>
		/// Same pattern for kind 29 (KUBN 3), with A.CD grouped as key 11 and no joined tables.
		/// </summary>
		private void subYOSAN_基本_29()
		{
			int intCnt;
			int intR;
			
			for (intCnt = 0; intCnt <= mintGROUP_Max; intCnt++)
			{
				
				intR = mintGroup[intCnt];
				
				if (intCnt == 0)
				{
					
					mstrSQL_Group = mstrSQL_Group + " GROUP BY  ";
				}
				else
				{
					
					mstrSQL_Head = mstrSQL_Head + " , ";
					
					switch (intR)
					{
						case 1:
						case 3:
						// The comma list names C_担当 while the column switch below groups key 11.
						// The two must stay equal, or key 11 gets no comma when it follows another
						// grouped key.
						case C_担当:
						case 29:
							
							mstrSQL_Group = mstrSQL_Group + (mstrSQL_Group.EndsWith("GROUP BY  ") ? "" : " , ");
							break;
					}
					
				}
				
				switch (intR)
				{
					case 1:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.YMD,0 ) AS  " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.YMD ";
						break;
					case 2:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 3:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.TENPO,  0 ) AS " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.TENPO ";
						break;
					case 4:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 5:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 6:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 7:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 8:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 9:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 10:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 11:
						
						// For kind 29, A.CD is output as key 11.
						mstrSQL_Head = mstrSQL_Head + " NVL(A.CD, 0 ) AS " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.CD ";
						break;
					case 12:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 13:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 14:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 15:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 16:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 17:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 18:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 19:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 20:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 21:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 22:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 23:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 24:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 25:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 26:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 27:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 28:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 29:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.KISETU, 0 )  " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.KISETU ";
						break;
				}
			}
		}
		
		/// <summary>
		/// Same pattern for kind 30 (KUBN 4), except that A.CD is not selected at all. Keys 36 and
		/// 37 read I.GRUP and I.GYOUTAICD from the table subTENPO_ADD joins, guarded by
		/// blnTable[7]. Every other key up to 35, apart from 1, 3 and 29, is constant 0.
		/// </summary>
		private void subYOSAN_基本_30()
		{
			int intCnt;
			int intR;
			
			for (intCnt = 0; intCnt <= mintGROUP_Max; intCnt++)
			{
				
				intR = mintGroup[intCnt];
				
				if (intCnt == 0)
				{
					
					mstrSQL_Group = mstrSQL_Group + " GROUP BY  ";
				}
				else
				{
					
					mstrSQL_Head = mstrSQL_Head + " , ";
					
					switch (intR)
					{
						case 1:
						case 3:
						case 29:
						case 36:
						case 37:
							
							mstrSQL_Group = mstrSQL_Group + (mstrSQL_Group.EndsWith("GROUP BY  ") ? "" : " , ");
							break;
					}
					
				}
				
				switch (intR)
				{
					case 1:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.YMD,0 ) AS  " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.YMD ";
						break;
					case 2:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 3:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.TENPO,  0 ) AS " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.TENPO ";
						break;
					case 4:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 5:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 6:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 7:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 8:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 9:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 10:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 11:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 12:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 13:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 14:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 15:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 16:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 17:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 18:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 19:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 20:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 21:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 22:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 23:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 24:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 25:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 26:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 27:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 28:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 29:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.KISETU, 0 )  " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.KISETU ";
						break;
					case 30:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 31:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 32:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 33:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 34:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 35:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 36:
						
						// Grouping on the same NVL expression that is selected puts rows with no
						// I.GRUP into one group with value 0.
						mstrSQL_Head = mstrSQL_Head + " NVL(I.GRUP,  0 ) AS " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " NVL(I.GRUP,0) ";
						
						// Keys 36 and 37 share the blnTable[7] guard for the same table I.
						if (!blnTable[7])
						{
							subTENPO_ADD();
						}
						
						break;
					case 37:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(I.GYOUTAICD,  0 ) AS " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " NVL(I.GYOUTAICD,0) ";
						
						if (!blnTable[7])
						{
							subTENPO_ADD();
						}
						
						break;
				}
			}
		}
		
		/// <summary>
		/// Same pattern for kind 38 (KUBN 5), with A.CD grouped as key 34 and no extra table
		/// joined.
		/// </summary>
		private void subYOSAN_基本_38()
		{
			int intCnt;
			int intR;
			
			for (intCnt = 0; intCnt <= mintGROUP_Max; intCnt++)
			{
				
				intR = mintGroup[intCnt];
				
				if (intCnt == 0)
				{
					
					mstrSQL_Group = mstrSQL_Group + " GROUP BY  ";
				}
				else
				{
					
					mstrSQL_Head = mstrSQL_Head + " , ";
					
					switch (intR)
					{
						case 1:
						case 3:
						case 29:
						case 34:
							
							mstrSQL_Group = mstrSQL_Group + (mstrSQL_Group.EndsWith("GROUP BY  ") ? "" : " , ");
							break;
					}
					
				}
				
				switch (intR)
				{
					case 1:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.YMD,0 ) AS  " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.YMD ";
						break;
					case 2:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 3:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.TENPO,  0 ) AS " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.TENPO ";
						break;
					case 4:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 5:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 6:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 7:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 8:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 9:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 10:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 11:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 12:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 13:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 14:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 15:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 16:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 17:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 18:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 19:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						break;
					case 20:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intR];
						
						break;
					case 21:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 22:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 23:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 24:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 25:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 26:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 27:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 28:
						
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intR];
						
						break;
					case 29:
						
						mstrSQL_Head = mstrSQL_Head + " NVL(A.KISETU, 0 )  " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.KISETU ";
						break;
					case 34:
						
						// For kind 38, A.CD is output as key 34.
						mstrSQL_Head = mstrSQL_Head + " NVL(A.CD, 0 ) AS " + mstr基本[intR];
						mstrSQL_Group = mstrSQL_Group + " A.CD ";
						break;
				}
			}
		}

		/// <summary>
		/// Appends one ,SUM(NVL(column,0)) AS alias for each requested measure. The alias is the
		/// kind's name from mstr取得 followed by the measure's name from mstr明細, so the same measure
		/// under two kinds yields two distinct columns. Measures 1, 3, 6 and 9 have no budget
		/// column and are skipped. Keep this mapping alike with the one in subWHere_Yosan_Up0.
		/// </summary>
		private void subYOSAN_Item(int int取得)
		{
			
			int intCnt;
			
			string strT;
			
			strT = mstr取得[int取得];
			
			// Each term starts with a comma because it always follows the key columns in the
			// SELECT list.
			for (intCnt = 1; intCnt <= C_明細; intCnt++)
			{
				
				
				// Unflagged measures add nothing, so with no flagged measure the query returns
				// only key columns.
				if (gPara明細[intCnt].blnGetFlag)
				{
					
					string strName;
					
					strName = strT + mstr明細[intCnt];
					
					
					switch (intCnt)
					{
						case 1:
						case 3:
						case 6:
						case 9:
							break;
						case 2:
							
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.SIIRE  ,0 )) AS " + strName;
							break;
						case 4:
							
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.URIAGE ,0 )) AS " + strName;
							break;
						case 5:
							
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.ZAIKO  ,0 )) AS " + strName;
							break;
						case 7:
							
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.ARARI  ,0 )) AS " + strName;
							break;
						case 8:
							
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.ARITU  ,0 )) AS " + strName;
							break;
						case 10:
							
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.URIAGE1 ,0 )) AS " + strName;
							break;
						case 11:
							
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.SIIRE1  ,0 )) AS " + strName;
							break;
						case 12:
							
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.ARARI1  ,0 )) AS " + strName;
							break;
						case 13:
							
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.ZAIKO1  ,0 )) AS " + strName;
							break;
						case 14:
							
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.ARITU1  ,0 )) AS " + strName;
							break;
					}
				}
			}
		}
		
		/// <summary>
		/// Kinds other than 27, 28, 29, 30 and 38 get no conditions beyond the company filter.
		/// </summary>
		private void subYOSAN_Where(int int取得)
		{
			switch (int取得)
			{
				case 27:
					subYOSAN_Where_27();
					break;
				case 28:
					subYOSAN_Where_28();
					break;
				case 29:
					subYOSAN_Where_29();
					break;
				case 30:
					subYOSAN_Where_30();
					break;
				case 38:
					subYOSAN_Where_38();
					break;
			}
		}
	}
}
