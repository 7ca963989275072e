/*
 * Runs the lifecycle of the totalling dialog. Load opens the shared Oracle connection. Shown
 * paints the form, runs subMain_Syori synchronously, records the row count and closes the form.
 * FormClosed closes the connection again. The cancel button only raises flags, and the loop
 * notices them between statements. subDataTable_Name fixes the result column names and picks the
 * output table.
 */
using System;
using System.Windows.Forms;

namespace Frm集計明細
{
    public partial class mFrm集計明細 : Form
    {
        private void mFrm集計_Load(object sender, EventArgs e)
        {
            // mblnDBOpen is set only after Open returns, so a failed Open never leads FormClosed
            // to close a connection that was not opened.
            gcnnMate.ConnectionString = gstrIniオラクル;
            gcnnMate.Open();
            mblnDBOpen = true;
        }

        private void mFrm集計_Shown(object sender, EventArgs e)
        {
            // The form is repainted before the long synchronous run, because the whole job runs on
            // the UI thread inside this handler.
            Refresh();
            subMain_Syori();
            // 中止ボタンは受取済の件数、SQLエラーは fncDATA_Get の 0 のまま
            if (!gblnCancel || mbln強制終了)
            {
                gintRowCo = mdtb明細.Rows.Count;
            }
            Close();
        }

        private void mFrm集計_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (mblnDBOpen)
            {
                gcnnMate.Close();
                mblnDBOpen = false;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // This handler only sets flags. subMain_Syori reads gblnCancel after each statement,
            // and mbln強制終了 lets Shown still keep the row count.
            mbln強制終了 = true;
            gblnCancel = true;
        }

        /// <summary>Names the result columns and points mdtb明細 at the requested output table.</summary>
        private void subDataTable_Name()
        {
            string[] str基本 = { "", "GDATE", "GTIME", "GTENPO", "GDBNRI", "GBUNRI", "GBUMON", "GSIIRE", "GMAKER", "GCLASS", "GSYOHN",
                "GTANTO", "GKYAKU", "GKYKSO", "GSYUKYU", "GREPORT", "GTANA", "GTANMATU", "GTIMEZONE", "GITAKU", "GREGNO",
                "GURKIN", "GCHIKU", "GTYMD", "GRANK", "GZIPCD", "GHINBAN", "GCOLOR", "GSIZE", "GKISETU", "GHINKUBN",
                "GCYOUAI", "GCOLORNM", "GSIZENM", "GBUYER", "GSSDATE", "GTENGRP", "GTENGYO", "GKEY38", "GKEY39", "GFRKUBN",
                "GATEN", "GATENGRP", "GATENGYO" };
            for (int intNo = 1; intNo <= C_基本; intNo++)
            {
                // Names past the end of the list become GKEYnn. str基本 holds indexes 0 to 43, so
                // index 44 gives GKEY44.
                mstr基本[intNo] = intNo < str基本.Length ? str基本[intNo] : "GKEY" + intNo.ToString("00");
            }
            for (int intNo = 1; intNo <= C_明細; intNo++)
            {
                mstr明細[intNo] = "M" + intNo.ToString("00");
            }
            for (int intNo = 1; intNo <= C_取得; intNo++)
            {
                // Measure columns are named by joining the two prefixes. For example, statement 31
                // with measure 2 gives D31M02.
                mstr取得[intNo] = "D" + intNo.ToString("00");
            }
            // Values 2 to 5 choose those tables, and any other value, including 0, falls back to
            // gudtOutTable_1.
            switch (gintDataTableNo)
            {
                case 2:
                    mdtb明細 = gudtOutTable_2;
                    break;
                case 3:
                    mdtb明細 = gudtOutTable_3;
                    break;
                case 4:
                    mdtb明細 = gudtOutTable_4;
                    break;
                case 5:
                    mdtb明細 = gudtOutTable_5;
                    break;
                default:
                    mdtb明細 = gudtOutTable_1;
                    break;
            }
        }
    }
}
