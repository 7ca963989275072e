/*
 * Builds the grouping columns and the summed measure columns of the full inventory count query
 * over table A. For each chosen grouping position, the code adds a SELECT expression named from
 * mstr基本 and, for real columns, a matching GROUP BY term, joining lookup tables on demand.
 * Measures become SUM expressions named from mstr取得 and mstr明細. Both methods only append to
 * mstrSQL_Head, mstrSQL_Group, mstrSQL_Item, mstrSQL_From and mstrSQL_Where. So the caller must
 * first reset those strings and blnTable, and subGROUP_Get and subDataTable_Name must already have
 * run.
 */
namespace Frm集計明細 {

	public partial class mFrm集計明細 : System.Windows.Forms.Form {

		/// <summary>
		/// Positions are walked in order from 0 to mintGROUP_Max, so the SELECT order follows the
		/// grouping order the user chose rather than the column numbers.
		/// </summary>
		private void subTANAAll_基本() {

			int intGroup;
			int intIndex;

			for (intIndex = 0; intIndex <= mintGROUP_Max; intIndex++) {

				intGroup = mintGroup[intIndex];

				// The first position opens the GROUP BY clause and adds no leading comma to
				// SELECT, because at that point mstrSQL_Head ends with SELECT and the hint.
				if (intIndex == 0) {
					mstrSQL_Group = mstrSQL_Group + " GROUP BY  ";
				}
				else {
					mstrSQL_Head = mstrSQL_Head + " , ";
					// A comma goes into GROUP BY only for columns that add a grouping term and
					// only after an earlier term. For example, positions holding columns 20 then 6
					// work like this: position 0 writes ' GROUP BY  ' and '0 AS GREGNO'. Position
					// 1 sees the clause still ending in 'GROUP BY  ', so it adds no comma and then
					// writes ' A.BUMON '.
					if (intGroup != C_顧客 &
						intGroup != C_客層 &
						intGroup != C_時間帯 &
						intGroup != 20 &
						intGroup != 21 &
						intGroup != 22 &
						intGroup != 23 &
						intGroup != 24 &
						intGroup != 25 &
						intGroup != 30 &
						intGroup != 31 &
						intGroup <= 37 &
						!mstrSQL_Group.EndsWith("GROUP BY  ")) {
						mstrSQL_Group = mstrSQL_Group + " , ";
					}
				}

				switch (intGroup) {
					case 1:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.SDATE,  0 ) AS  " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.SDATE ";
						break;

					case 2:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.STIME,  0 ) AS  " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.STIME ";
						break;

					case 3:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.TENPO,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.TENPO ";
						break;
					case 4:
						// Lookup columns group on the same NVL expression they select, so rows
						// without a match fall into one group with key 0. Each join is added on
						// first use and skipped afterwards, tracked by the blnTable flags.
						mstrSQL_Head = mstrSQL_Head + " NVL(C.GRUP,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " NVL(C.GRUP,0) ";
						// BUMON B has to be joined before BUNRI C, because the BUNRI join
						// condition uses B.GRUP.
						if (blnTable[1] == false) {
							subBUMON_Add();
						}
						if (blnTable[2] == false) {
							subBUNRI_Add();
						}
						break;
					case 5:
						mstrSQL_Head = mstrSQL_Head + " NVL(B.GRUP,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " NVL(B.GRUP,0) ";
						if (blnTable[1] == false) {
							subBUMON_Add();
						}
						break;

					case 6:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.BUMON,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.BUMON ";
						break;

					case 7:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.SIIRE,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.SIIRE ";
						break;

					case 8:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.MAKER,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.MAKER ";
						break;

					case 9:
						mstrSQL_Head = mstrSQL_Head + " NVL(D.CLASS,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " NVL(D.CLASS,0) ";
						if (blnTable[3] == false) {
							subSYOHN_Add();
						}
						break;

					case 10:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.JAN,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.JAN ";
						break;

					case 11:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.TANTO,  0 )  " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.TANTO ";
						break;

					case 12:
						// Columns that have no source here are selected as constant 0 under their
						// usual name, so the key columns stay the same across statements. They add
						// no GROUP BY term, and the separator test above skips them for the same
						// reason.
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intGroup];
						break;

					case 13:
						mstrSQL_Head = mstrSQL_Head + " 0 AS " + mstr基本[intGroup];
						break;

					case 14:
						mstrSQL_Head = mstrSQL_Head + " NVL(D.SYUKYU,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " NVL(D.SYUKYU,0) ";
						if (blnTable[3] == false) {
							subSYOHN_Add();
						}
						break;

					case 15:
						mstrSQL_Head = mstrSQL_Head + " NVL(D.REPOT,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " NVL(D.REPOT,0) ";
						if (blnTable[3] == false) {
							subSYOHN_Add();
						}
						break;

					case 16:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.TANA,  0 )  " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.TANA ";
						break;
					case 17:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.HTNO,  0 )  " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.HTNO ";
						break;
					case 18:
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intGroup];
						break;
					case 19:
						mstrSQL_Head = mstrSQL_Head + " NVL(D.ITAK,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " NVL(D.ITAK,0) ";
						if (blnTable[3] == false) {
							subSYOHN_Add();
						}
						break;
					case 20:
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intGroup];
						break;
					case 21:
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intGroup];
						break;
					case 22:
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intGroup];
						break;
					case 23:
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intGroup];
						break;
					case 24:
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intGroup];
						break;
					case 25:
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intGroup];
						break;
					case 26:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.HINBAN,' ' ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.HINBAN ";
						break;
					case 27:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.COLONO, 0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.COLONO ";
						break;
					case 28:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.SIZENO, 0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.SIZENO ";
						break;
					case 29:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.KISETU, 0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.KISETU ";
						break;
					case 30:
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intGroup];
						break;
					case 31:
						mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intGroup];
						break;
					case 32:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.COLOR,' ' ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.COLOR ";
						break;
					case 33:
						mstrSQL_Head = mstrSQL_Head + " NVL(A.SSIZE,' ' ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " A.SSIZE ";
						break;

					case 34:
						// When gintBuyer_Bukacd is 0, the buyer comes from the per-store product
						// row D. Otherwise it comes from K, the row picked through stores with
						// that BUKACD. K is an inner join, so it drops products that have no such
						// row.
						if (gintBuyer_Bukacd == 0) {
							mstrSQL_Head = mstrSQL_Head + " NVL(D.TANTO, 0 ) AS " + mstr基本[intGroup];
							mstrSQL_Group = mstrSQL_Group + " NVL(D.TANTO , 0)";
							if (blnTable[3] == false) {
								subSYOHN_Add();
							}
						}
						else {
							mstrSQL_Head = mstrSQL_Head + " NVL(K.TANTO, 0 ) AS " + mstr基本[intGroup];
							mstrSQL_Group = mstrSQL_Group + " NVL(K.TANTO , 0)";
							if (blnTable[9] == false) {
								subSYOHN_Add_Buyer();
							}
						}
						break;

					case 35:
						mstrSQL_Head = mstrSQL_Head + " NVL(D.SSDATE,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " NVL(D.SSDATE,0) ";
						if (blnTable[3] == false) {
							subSYOHN_Add();
						}
						break;
					case 36:
						mstrSQL_Head = mstrSQL_Head + " NVL(I.GRUP,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " NVL(I.GRUP,0) ";
						if (blnTable[7] == false) {
							subTENPO_ADD();
						}
						break;
					case 37:
						mstrSQL_Head = mstrSQL_Head + " NVL(I.GYOUTAICD,  0 ) AS " + mstr基本[intGroup];
						mstrSQL_Group = mstrSQL_Group + " NVL(I.GYOUTAICD,0) ";
						if (blnTable[7] == false) {
							subTENPO_ADD();
						}
						break;
				}
			}
		}

		/// <summary>
		/// Appends the summed measures for statement int取得, each named D + statement number + M +
		/// measure number. For example, statement 31 with measure 2 gives D31M02, which is the
		/// column name that fncDATA_Get loads into mdtb明細.
		/// </summary>
		private void subTANAAll_Item(int int取得) {

			int intIndex;

			string strDATA = mstr取得[int取得];

			// Only measures whose blnGetFlag is set in gPara明細 are considered, and each one adds
			// at most one column with a leading comma.
			for (intIndex = 1; intIndex <= C_明細; intIndex++) {
				if (gPara明細[intIndex].blnGetFlag) {
					string strNAME = strDATA + mstr明細[intIndex];
					switch (intIndex) {
						case 1:
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.KOSU   ,0 )) AS " + strNAME;
							break;
						case 2:
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.DKEI   ,0 )) AS " + strNAME;
							break;
						case 3:
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.UKEI   ,0 )) AS " + strNAME;
							break;
						// Measures 4 to 10, and any number without a case, add no column for this
						// statement.
						case 4:
							break;
						case 5:
							break;
						case 6:
							break;
						case 7:
							break;
						case 8:
							break;
						case 9:
							break;
						case 10:
							break;
						case 14:
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.DKEIS  ,0 )) AS " + strNAME;
							break;
						case 15:
							mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.UKEIS  ,0 )) AS " + strNAME;
							break;
					}
				}
			}
		}
	}
}
