/*
 * Builds the query for purchases made after each store's last inventory. SITZM rows are matched to
 * subquery Z, which holds for each store the latest TANRI date before the period start, and only
 * rows dated after that date are kept. When the _TJ flag is set, the whole build goes to
 * subMake_SQL_SSIIRE_TJ. Otherwise the columns, kind filter and key filters are appended in order
 * and the pieces are joined.
 */
namespace Frm集計明細
{
	public partial class mFrm集計明細 : System.Windows.Forms.Form
	{
		private void subMake_SQL_SSIIRE(int int取得)
		{
			if (this.gblnTanaJanFlag)
			{
				this.subMake_SQL_SSIIRE_TJ(int取得);
				return;
			}
			this.mstrSQL = "";
			this.mstrSQL_Head = " SELECT ";
			this.mstrSQL_Head += this.gParaヒント[6].strHinto;
			this.mstrSQL_Item = "";
			this.mstrSQL_From = " FROM  SITZM A ";
			this.mstrSQL_From += "  ,( ";
			this.mstrSQL_From += " SELECT ";
			this.mstrSQL_From += "    NVL(TN.CD,0) AS TTENPO, ";
			this.mstrSQL_From += "    MAX(NVL(TA.TAN_DATE,0)) AS STDATE ";
			this.mstrSQL_From += " FROM ";
			this.mstrSQL_From += "    TENPO TN ";
			// The checked cast throws OverflowException if the start date does not fit in an int.
			// The LEFT JOIN with MAX(NVL(...,0)) gives 0 for a store with no earlier inventory, so
			// all of its purchases before the period count.
			this.mstrSQL_From = this.mstrSQL_From + "    LEFT JOIN TANRI TA ON (TA.KAISYA=TN.KAISYA AND TA.CD=TN.CD AND TA.TAN_DATE < " + global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(checked((int)this.gPara基本[1].lngFrom)) + " AND TA.DELDATE=0) ";
			this.mstrSQL_From += " WHERE ";
			this.mstrSQL_From = this.mstrSQL_From + "    NVL(TN.KAISYA, 0 ) = " + global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(this.gintIni会社);
			this.mstrSQL_From += " GROUP BY ";
			this.mstrSQL_From += "    TN.CD ";
			this.mstrSQL_From += " ) Z ";
			this.mstrSQL_Where = " WHERE  A.KAISYA = " + global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(this.gintIni会社) + " AND A.DELDATE = 0 ";
			this.mstrSQL_Where += "  AND  A.TENPO  =  Z.TTENPO ";
			this.mstrSQL_Where += "  AND  A.S_DATE >  Z.STDATE ";
			this.mstrSQL_Group = "";
			this.subTable_Chk_Clear();
			if (this.gintBaraType == 0)
			{
				this.mstrSQL_Where += " AND A.MKUBN IN ( 0 , 1 ) ";
			}
			else
			{
				this.mstrSQL_Where += " AND A.MKUBN IN ( 0 , 2 ) ";
			}
			this.mstrSQL_From5 = "";
			this.mstrSQL_Where5 = "";
			if (this.gblnTanaFlag)
			{
				this.Sub部門条件追加();
			}
			else if (this.gblnTanaJanFlag)
			{
				this.Sub商品条件追加();
			}
			this.subSIIRE_基本();
			this.subSSIIRE_Item(int取得);
			this.subSSIIRE_Where();
			this.mstrSQL = this.mstrSQL_Head + this.mstrSQL_Item + this.mstrSQL_From + this.mstrSQL_From5 + this.mstrSQL_Where + this.mstrSQL_Where5 + this.mstrSQL_Group;
		}
		private void subSSIIRE_Item(int int取得)
		{
			// Kind 7 keeps A.KUBN 4; kind 8 keeps 1, 2, 11 and 12; kind 9 keeps 3. Any other kind
			// adds no filter and no sum columns.
			switch (int取得)
			{
			case 7:
				this.mstrSQL_Where += "  AND A.KUBN  = 4 ";
				this.subItemS_通常(int取得);
				return;
			case 8:
				this.mstrSQL_Where += "  AND A.KUBN  IN ( 1 ,2, 11,12 ) ";
				this.subItemS_通常(int取得);
				return;
			case 9:
				this.mstrSQL_Where += "  AND A.KUBN  = 3 ";
				this.subItemS_通常(int取得);
				return;
			default:
				return;
			}
		}
	}
}
