using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Data.OracleClient;


namespace Frm集計明細
{
	public partial class mFrm集計明細 : System.Windows.Forms.Form
	{
		
		// 集計項目
		//組立
		private void subSIIRE_基本()
		{
			
			// Holds the key code at the current position; keys are read in order from mintGroup[0]
			// through mintGroup[mintGROUP_Max], so the result columns follow that array's order.
			int intKOMK = 0;
			
			for (int int頭 = 0; int頭 <= mintGROUP_Max; int頭++)
			{
				
				intKOMK = mintGroup[int頭];
				
				// Only the first key opens the GROUP BY clause and gets no leading comma in the
				// select list; every later key is prefixed with a comma in mstrSQL_Head.
				if (int頭 == 0)
				{
					mstrSQL_Group = mstrSQL_Group + " GROUP BY  ";
				}
				else
				{
					
					mstrSQL_Head = mstrSQL_Head + " , ";
					
					//特別処理
					if (intKOMK != 2 && intKOMK != C_顧客 && intKOMK != C_客層 && intKOMK != C_端末番号 && intKOMK != C_時間帯 && intKOMK != 20 && intKOMK != 21 && intKOMK != 22 && intKOMK != 23 && intKOMK != 24 && intKOMK != 25 && intKOMK <= 37 && !mstrSQL_Group.EndsWith("GROUP BY  "))
					{
						// No GROUP BY comma is written for the codes in this list or for codes
						// above 37. None is written before the first term either, and the EndsWith
						// test covers leading keys that wrote no term. Every case that writes only
						// a constant 0 must be in this list, or a comma is left with no term after
						// it. Example: keys {3, 2, 6} give 'GROUP BY A.TENPO , A.BUMON', and key 2
						// adds no comma.
						mstrSQL_Group = mstrSQL_Group + " , ";
					}
					
					
				}
				
				switch (intKOMK)
				{
						
						
					case 1 : 
						//店番
						mstrSQL_Head = mstrSQL_Head + " NVL(A.S_DATE,  0 ) AS  " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " A.S_DATE "; 
						break;
					case 2 : 
						//課番 
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intKOMK]; 
						// レコード毎に値を求める事は出来ないので0固定 2003.07.21  
						break;
					case 3 : 
						//係番  
						mstrSQL_Head = mstrSQL_Head + " NVL(A.TENPO,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " A.TENPO "; 
						break;
					case 4 : 
						//年月日
						mstrSQL_Head = mstrSQL_Head + " NVL(C.GRUP,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " NVL(C.GRUP , 0) "; 
						// Key 4 needs both the B and C joins. Each helper is called only while its
						// flag is still false (blnTable[1] for B, blnTable[2] for C), so a table
						// needed by several keys is requested through one flag.
						if (!blnTable[1])
						{
							subBUMON_Add();
						}
						if (!blnTable[2])
						{
							subBUNRI_Add();
						} 
						break;
						
					case 5 : 
						//月日
						mstrSQL_Head = mstrSQL_Head + " NVL(B.GRUP,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " NVL(B.GRUP, 0) "; 
						//テーブルを振り分け
						if (!blnTable[1])
						{
							subBUMON_Add();
						} 
						break;
						
					case 6 : 
						//部門
						mstrSQL_Head = mstrSQL_Head + " NVL(A.BUMON,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " A.BUMON "; 
						break;
					case 7 : 
						//仕入先
						mstrSQL_Head = mstrSQL_Head + " NVL(A.SIIRE,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " A.SIIRE "; 
						break;
					case 8 : 
						//メーカー
						mstrSQL_Head = mstrSQL_Head + " NVL(A.MAKER,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " A.MAKER "; 
						break;
					case 9 : 
						//分類コード
						mstrSQL_Head = mstrSQL_Head + " NVL(D.CLASS,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " NVL(D.CLASS,0) "; 
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
					case 10 : 
						//JAN 
						mstrSQL_Head = mstrSQL_Head + " NVL(A.JAN,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " A.JAN "; 
						break;
					case 11 : 
						//担当者
						mstrSQL_Head = mstrSQL_Head + " NVL(A.TANTO,  0 )  " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " A.TANTO "; 
						break;
					// Keys 12, 13 and 20 to 25 are output as constant 0 for purchases, with no
					// grouping term, so the named column still exists. subURIAGE_基本 reads real
					// columns for these keys.
					case 12 : 
						//顧客 
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intKOMK]; 
						break;
					case 13 : 
						//客層
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intKOMK]; 
						break;
					case 14 : 
						//イタ区分
						mstrSQL_Head = mstrSQL_Head + " NVL(D.SYUKYU,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " NVL(D.SYUKYU,0) "; 
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
					case 15 : 
						//在庫区分
						mstrSQL_Head = mstrSQL_Head + " NVL(D.REPOT,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " NVL(D.REPOT,0) "; 
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
					case 16 : 
						//棚卸区分
						mstrSQL_Head = mstrSQL_Head + " NVL(D.TANABAN,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " NVL(D.TANABAN,0) "; 
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
					case 17 : 
						//端末番号  
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intKOMK]; 
						// レコード毎に値を求める事は出来ないので0固定 2003.07.21  
						break;
					case 18 : 
						//時間帯 
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intKOMK]; 
						// レコード毎に値を求める事は出来ないので0固定 2003.07.21  
						break;

					case 19 : 
						//在庫レポート
						mstrSQL_Head = mstrSQL_Head + " NVL(D.ITAK,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " NVL(D.ITAK,0) "; 
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
						
					case 20 : 
						//組織
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intKOMK]; 
						break;
					case 21 : 
						//店番
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intKOMK]; 
						break;
					case 22 : 
						//顧客
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intKOMK]; 
						break;
					case 23 : 
						//会員
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intKOMK]; 
						break;
					case 24 : 
						//端末番号
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intKOMK]; 
						break;
					case 25 : 
						//時間帯
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intKOMK]; 
						break;
						
						//２次集計関係
						
					case 26 : 
						//スタイル
						mstrSQL_Head = mstrSQL_Head + " NVL(A.HINBAN,' ' ) AS " + mstr基本[intKOMK]; 
						// The string-valued keys 26, 32 and 33 select a single blank instead of 0
						// when the value is null; they group on the raw column.
						mstrSQL_Group = mstrSQL_Group + " A.HINBAN "; 
						break;
					case 27 : 
						//カラー
						mstrSQL_Head = mstrSQL_Head + " NVL(A.COLONO, 0 )  AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " A.COLONO "; 
						break;
					case 28 : 
						//サイズ
						mstrSQL_Head = mstrSQL_Head + " NVL(A.SIZENO, 0 )  AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " A.SIZENO "; 
						break;
					case 29 : 
						//季節コード
						mstrSQL_Head = mstrSQL_Head + " NVL(A.KISETU, 0 )  AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " A.KISETU "; 
						break;
					case 30 : 
						//ICコード
						mstrSQL_Head = mstrSQL_Head + " NVL(D.HINKUBN2, 0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " NVL(D.HINKUBN2,0)"; 
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
					case 31 : 
						//調合 
						mstrSQL_Head = mstrSQL_Head + " NVL(A.CYOUAI, 0 )  AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " A.CYOUAI "; 
						break;
					case 32 : 
						//カラー名称
						mstrSQL_Head = mstrSQL_Head + " NVL(A.COLOR,' ' ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " A.COLOR "; 
						break;
					case 33 : 
						//サイズ名称
						mstrSQL_Head = mstrSQL_Head + " NVL(A.SSIZE,' ' ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " A.SSIZE "; 
						break;
					case 34 : 
						//担当者コード
						if (gintBuyer_Bukacd == 0)
						{
							// Which table supplies this code depends on gintBuyer_Bukacd. When it
							// is zero, the code comes from product alias D, joined by subSYOHN_Add
							// under blnTable[3]. Any other value uses alias K, joined by
							// subSYOHN_Add_Buyer under blnTable[9].
							mstrSQL_Head = mstrSQL_Head + " NVL(D.TANTO, 0 ) AS " + mstr基本[intKOMK]; 
							mstrSQL_Group = mstrSQL_Group + " NVL(D.TANTO , 0)"; 
							if (!blnTable[3])
							{
								subSYOHN_Add();
							}
						}
						else
						{
							mstrSQL_Head = mstrSQL_Head + " NVL(K.TANTO, 0 ) AS " + mstr基本[intKOMK]; 
							mstrSQL_Group = mstrSQL_Group + " NVL(K.TANTO , 0)"; 
							if (!blnTable[9])
							{
								subSYOHN_Add_Buyer();
							}
						} 
						break;
					case 35 : 
						//SS日付 
						mstrSQL_Head = mstrSQL_Head + " NVL(D.SSDATE,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " NVL(D.SSDATE,0) "; 
						if (!blnTable[3])
						{
							subSYOHN_Add();
						}
						break;
					case 36 : 
						//商品マスターコード
						mstrSQL_Head = mstrSQL_Head + " NVL(I.GRUP,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " NVL(I.GRUP,0) "; 
						if (!blnTable[7])
						{
							subTENPO_ADD();
						}
						break;
					case 37 : 
						//業態コード
						mstrSQL_Head = mstrSQL_Head + " NVL(I.GYOUTAICD,  0 ) AS " + mstr基本[intKOMK]; 
						mstrSQL_Group = mstrSQL_Group + " NVL(I.GYOUTAICD,0) "; 
						if (!blnTable[7])
						{
							subTENPO_ADD();
						}
						break;
					// Codes outside 1 to 37 add no select expression and no group term here.
					default: 
						break;
				}
				
			}
		}
		
		// 仕入先用
		private void subSIIRE_Item(int int取得)
		{
			
			// Only kinds 13 to 16 add a filter and detail sums; for example, 14 keeps A.KUBN 1 and
			// 11. Any other value returns without touching mstrSQL_Where or mstrSQL_Item.
			switch (int取得)
			{
					
				case 13 : 
					// 通常
					mstrSQL_Where = mstrSQL_Where + "  AND A.KUBN  = 4 "; 
					subItemS_通常(int取得); 
					break;
				case 14 : 
					// 買取分以外 
					mstrSQL_Where = mstrSQL_Where + "  AND A.KUBN  IN ( 1 , 11 ) "; 
					subItemS_通常(int取得); 
					break;
				case 15 : 
					// 買取+返品 
					mstrSQL_Where = mstrSQL_Where + "  AND A.KUBN  IN ( 2 , 12 ) "; 
					subItemS_通常(int取得); 
					break;
				case 16 : 
					// 買取
					mstrSQL_Where = mstrSQL_Where + "  AND A.KUBN  = 3 "; 
					subItemS_通常(int取得); 
					break;
			}
		}
		
		// 共通
		private void subItemS_通常(int int取得)
		{
			// Walks detail numbers 1 to C_明細 and appends a SUM column for each one whose gPara明細
			// flag is set. Details with no purchase column (4 to 8, 11 to 13, and anything above
			// 15) add nothing. The do-while runs its body for i = 1 before testing, so detail 1 is
			// checked even when C_明細 is below 1.
			int i = 1;
			// The alias prefix comes from the acquisition kind, so the same detail taken by
			// different kinds gets distinct column names.
			string strWork = mstr取得[int取得];
			do
			{
				if (gPara明細[i].blnGetFlag)
				{
					string str指定名称 = strWork + mstr明細[i];
					switch (i)
					{
							
						// Each column starts with a comma because it follows the last grouping
						// column already in mstrSQL_Head. Example: kind 13 with details 1 and 3
						// flagged appends SUM(NVL(A.KOSU,0)) and SUM(NVL(A.UKEI,0)), named
						// mstr取得[13]+mstr明細[1] and mstr取得[13]+mstr明細[3].
						case 1 : 
							// 個数 
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.KOSU   ,0 )) AS " + str指定名称; 
							break;
						case 2 : 
							// 原 
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.DKEI   ,0 )) AS " + str指定名称; 
							break;
						case 3 : 
							// 売 
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.UKEI   ,0 )) AS " + str指定名称; 
							break;
						case 4 : 
							// 利益額
							break;
						case 5 : 
							// 利益率
							break;
						case 6 : 
							// NONE
							break;
						case 7 : 
							// NONE
							break;
						case 8 : 
							// NONE
							break;
						case 9 : 
							// 原国チェック
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.DKEIN ,0 )) AS " + str指定名称; 
							break;
						case 10 : 
							// 売国チェック
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.UKEIN ,0 )) AS " + str指定名称; 
							break;
						case 14 : 
							// 原正チェック
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.DKEIS ,0 )) AS " + str指定名称; 
							break;
						case 15 : 
							// 売正チェック
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.UKEIS ,0 )) AS " + str指定名称; 
							break;
					}
				}
				// The counter advances whether or not the detail was flagged, so every detail
				// number up to C_明細 is visited once.
				i += 1;
			}
			while (i <= C_明細);
		}
		
		
	}
	
}
