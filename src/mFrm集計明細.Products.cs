/*
 * Builds further product and expense SELECT statements from the shared fragment fields. It either
 * wraps an existing product builder and patches the fragments afterwards, or assembles a KEIHI
 * query from the EIGYO helpers. Each method ends by rebuilding mstrSQL in the same fragment order.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Frm集計明細
{
    public partial class mFrm集計明細 : Form
    {
        /// <summary>店舗商品(本部): 商品マスターの店舗 0 の共有行 (gintSyohnTenpoLock の行)</summary>
        private void subMake_SQL_TENPO_SYOHN_MAIN(int int取得)
        {
            // The lock is forced to 1 for the build and then set back to its saved value. After
            // that, TENPO = 0 is appended again and mstrSQL is rebuilt so that it includes this
            // condition.
            int intLock = gintSyohnTenpoLock;
            gintSyohnTenpoLock = 1;
            subMake_SQL_Tenpo_SYOHN(int取得);
            gintSyohnTenpoLock = intLock;
            mstrSQL_Where += "  AND  A.TENPO = 0 ";
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>品番: 商品マスターを品番で集計 (subMake_SQL_SYOHN の JAN を品番に替える)</summary>
        private void subMake_SQL_HINBAN(int int取得)
        {
            // Runs the full product build, then replaces only the head and the group. Items, FROM
            // and WHERE stay as they are, so the MAX columns now aggregate per HINBAN.
            subMake_SQL_SYOHN(int取得);
            mstrSQL_Head = " SELECT ";
            mstrSQL_Head += gParaヒント[0].strHinto;
            mstrSQL_Head = mstrSQL_Head + " NVL(A.HINBAN, ' ' ) AS  " + mstr基本[26];
            mstrSQL_Group = " GROUP BY A.HINBAN ";
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        /// <summary>経費: 日付・店舗ごとの経費金額 (営業日と同じキー)</summary>
        private void subMake_SQL_KEIHI(int int取得)
        {
            mstrSQL = "";
            mstrSQL_Head = " SELECT ";
            mstrSQL_Item = "";
            mstrSQL_From = " FROM  KEIHI A ";
            // This WHERE has no DELDATE condition, unlike the product builders.
            mstrSQL_Where = " WHERE  A.KAISYA = " + Conversions.ToString(gintIni会社);
            mstrSQL_Group = "";
            subTable_Chk_Clear();
            mstrSQL_From5 = "";
            mstrSQL_Where5 = "";
            subEIGYO_基本();
            subKEIHI_Item(int取得);
            subEIGYO_Where();
            mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
        }

        private void subKEIHI_Item(int int取得)
        {
            // Only detail index 1 maps to a column, summed per group.
            if (gPara明細[1].blnGetFlag)
            {
                mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.KINGAKU   ,0 )) AS " + mstr取得[int取得] + mstr明細[1];
            }
        }
    }
}
