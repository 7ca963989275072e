/*
 * A form that builds Oracle aggregate queries over one source table at a time (IDOTZ, EIGYO or
 * HACYU) from parameter arrays set by its caller. Each subMake_SQL_* method resets the shared SQL
 * fragment fields and the join flags. It then calls a head builder (output and GROUP BY columns
 * from mintGroup), an item builder (aggregates from gPara明細) and a where builder (conditions from
 * gPara基本). Finally it concatenates the fragments into mstrSQL in a fixed order. The builders
 * communicate only through these fields, so they must run in that order, and one build must finish
 * before another starts.
 */
namespace Frm集計明細 {
  using System;
  using System.Data;
  using System.Data.OracleClient;
  using System.Windows.Forms;

  [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
  public partial class mFrm集計明細 : Form {
    private System.ComponentModel.IContainer components;
    private Button _btnCancel;
    private Label _Label1;
    private ProgressBar _pbrsyori;

    public int gintDataTableNo;
    public int gintBaraType;
    public bool gblnFrmDisp;
    public int gintH_Type;
    public bool gblnSIEndDate;
    public int gintTanaDate;
    public bool gblnTanaFlag;
    public bool gblnTanaJanFlag;
    public int gintTanaTenpo;
    public int gintTanaTNMTNO;
    public bool gblnCCD_To_KYAKU;
    /// <summary>
    /// When true, the TANAKAN restriction matches only the key column and ignores the store of A.
    /// </summary>
    public bool gblnAllTenpoOnly;
    public bool gblnKIKAKU_KMF;
    public int gintKIKAKU_TENPO;
    public int gintKIKAKU_CD;
    public 明細区分条件 g明細区分条件;
    public string gstrHINBANFrom;
    public string gstrHINBANTo;
    public string gstrCOLORNMFrom;
    public string gstrCOLORNMTo;
    public string gstrSIZENMFrom;
    public string gstrSIZENMTo;
    public int gintSetDate;
    public bool gblnDelete_Get;
    /// <summary>
    /// Per-item parameter arrays indexed from 1 up to the matching C_ constant. gPara基本 supplies
    /// lngFrom, lngTo and blnWhereFlag for conditions, and gPara明細 supplies blnGetFlag for
    /// aggregates.
    /// </summary>
    public 基本項目[] gPara基本;
    public 取得項目[] gPara取得;
    public 明細項目[] gPara明細;
    public ソート項目[] gParaソート;
    public ヒント項目[] gParaヒント;

    /// <summary>
    /// Each *Free flag, when true, makes the where builders append the matching mstrWhereIn* text
    /// after the column instead of a from/to range.
    /// </summary>
    public bool mblnTenpoFree;
    public int[] mudtTENPO_SET;
    public int mintTENPO_Free_MAX;
    public string mstrWhereInTenpo;
    public bool mblnBumonFree;
    public int[] mudtBUMON_SET;
    public int mintBUMON_Free_MAX;
    public string mstrWhereInBumon;
    public bool mblnSiireFree;
    public int[] mudtSIIRE_SET;
    public int mintSIIRE_Free_MAX;
    public string mstrWhereInSiire;
    public bool mblnMakerFree;
    public int[] mudtMAKER_SET;
    public int mintMAKER_Free_MAX;
    public string mstrWhereInMaker;
    public bool mblnKisetuFree;
    public int[] mudtKISETU_SET;
    public int mintKISETU_Free_MAX;
    public string mstrWhereInKisetu;
    public bool mblnTantoFree;
    public long[] mudtTanto_SET;
    public int mintTanto_Free_MAX;
    public string mstrWhereInTanto;
    public bool mblnHINBANFree;
    public string[] mudtHINBAN_SET;
    public int mintHINBAN_Free_MAX;
    public string mstrWhereInHINBAN;

    public int gintSyohnTenpoLock;
    public bool gblnBumonZkubnNot2;
    public bool gblnNEBIKI_Only;
    public int gintBumonBkubn1;
    public int gintDenpVoid;
    /// <summary>
    /// 0 takes the item 34 column from the product master D. Any other value uses the buyer join K.
    /// </summary>
    public int gintBuyer_Bukacd;
    public bool gblnCancel;
    public int gintRowCo;
    public DataTable gudtOutTable_1;
    public DataTable gudtOutTable_2;
    public DataTable gudtOutTable_3;
    public DataTable gudtOutTable_4;
    public DataTable gudtOutTable_5;

    /// <summary>
    /// Item numbers used as switch cases and as indexes into mstr基本 and gPara基本. C_基本, C_取得, C_明細,
    /// C_ソート and C_ヒント are the highest indexes, which is why the constructor allocates each array
    /// with one extra slot.
    /// </summary>
    private const int C_日付 = 1;
    private const int C_時間 = 2;
    private const int C_店舗 = 3;
    private const int C_大分 = 4;
    private const int C_分類 = 5;
    private const int C_部門 = 6;
    private const int C_仕入 = 7;
    private const int C_メー = 8;
    private const int C_クラ = 9;
    private const int C_商品 = 10;
    private const int C_担当 = 11;
    private const int C_顧客 = 12;
    private const int C_客層 = 13;
    private const int C_酒級 = 14;
    private const int C_予１ = 15;
    private const int C_棚番 = 16;
    private const int C_端末番号 = 17;
    private const int C_時間帯 = 18;
    private const int C_予５ = 19;
    private const int C_予６ = 20;
    private const int C_基本 = 50;
    private const int C_取得 = 70;
    private const int C_明細 = 20;
    private const int C_ソート = 5;
    private const int C_ヒント = 10;

    public string gstrName;
    public string gstrVER;
    public string gstrPGMID;
    public clsCommDB.mclsCommDB gobjCommDB;
    public clsZAIDY.mclsZAIDY mobjZAIDY;
    public clsKMF.mclsKMF mobjKMF;
    public clsSNAME.mclsSNAME mobjSNAME;
    /// <summary>
    /// gintIni会社 goes into every KAISYA condition. Together with gintIni店舗 and gintIni端末 it also
    /// selects the TANAKAN rows.
    /// </summary>
    public int gintIni会社;
    public int gintIni店舗;
    public string gstrIni名称;
    public int gintIni端末;
    public string gstrIni端末名称;
    public long glngIni担当者;
    public int gintInt複数起動;
    public string gstrIniオラクル;
    public string gstrIniCSV_READ_PATH;
    public string gstrIniCSV_READ_PATHLast;
    public int gintIniCSV_READ_Last;
    public string gstrIniCSV_WRITE_PATH;
    public string gstrIniCSV_WRITE_PATHLast;
    public int gintIniCSV_WRITE_Last;
    public string gstrIniEXCEL_PATH;
    public string gstrIniPDF_PATH;
    public string gstrIniLOG_PATH;
    public string gstrIniLOG;
    public int gintIni端末Level;
    public int gintIni担当Level;
    public int gintIniメンテMode;
    public bool gblnIni実行chk;
    public int gintIniSuperPassWord;
    public int gintIniPrintNo;
    public int gintIni検索;
    public string gstrAPL_PATH;
    public int gintSTART_Date;
    public int gintSTART_Time;
    public OracleConnection gcnnMate;
    public OracleCommand gcmdMate;

    private bool mbln強制終了;
    private bool mblnDBOpen;
    private DataTable mdtb明細;
    /// <summary>
    /// Column alias names per basic, detail and 取得 item, indexed like the parameter arrays. An
    /// aggregate alias is the 取得 slot's entry followed by the detail item's entry.
    /// </summary>
    private string[] mstr基本;
    private string[] mstr明細;
    private string[] mstr取得;
    /// <summary>
    /// mintGroup[0..mintGROUP_Max] lists basic item numbers in output order. mintGROUP_Max is
    /// inclusive, and index 0 opens GROUP BY.
    /// </summary>
    private int[] mintGroup;
    private int mintGROUP_Max;
    /// <summary>
    /// Fragments joined by subMake_SQL_*: Head holds SELECT, the hint and the group columns; Item
    /// holds the aggregates; From and From5 the table list; Where and Where5 the conditions; Group
    /// the GROUP BY clause.
    /// </summary>
    private string mstrSQL;
    private string mstrSQL_Head;
    private string mstrSQL_Item;
    private string mstrSQL_Item0;
    private string mstrSQL_Item1;
    private string mstrSQL_From;
    private string mstrSQL_From0;
    private string mstrSQL_From1;
    private string mstrSQL_From2;
    private string mstrSQL_From5;
    public string mstrSQL_Where;
    public string mstrSQL_Where0;
    public string mstrSQL_Where1;
    public string mstrSQL_Where5;
    private string mstrHAVING_Yosan;
    private string mstrSQL_From0_A;
    private string mstrSQL_From1_A;
    private string mstrSQL_Group;
    /// <summary>
    /// Join flags by table index, checked before each helper call: 1 subBUMON_Add, 2 subBUNRI_Add,
    /// 3 subSYOHN_Add, 7 subTENPO_ADD, 8 subATEN_ADD, 9 subSYOHN_Add_Buyer. Each build calls
    /// subTable_Chk_Clear before any join is added.
    /// </summary>
    private bool[] blnTable;
    private string strSORT;

    /// <summary>
    /// Event handlers are attached before InitializeComponent. Arrays are sized C_ constant + 1 so
    /// indexes 1..C_ are valid, and blnTable has 11 slots, 0 to 10.
    /// </summary>
    public mFrm集計明細() {
      Shown += new EventHandler(mFrm集計_Shown);
      FormClosed += new FormClosedEventHandler(mFrm集計_FormClosed);
      Load += new EventHandler(mFrm集計_Load);
      g明細区分条件 = 明細区分条件.No;
      gstrHINBANFrom = "";
      gstrHINBANTo = "";
      gstrCOLORNMFrom = "";
      gstrCOLORNMTo = "";
      gstrSIZENMFrom = "";
      gstrSIZENMTo = "";
      gPara基本 = new 基本項目[C_基本 + 1];
      gPara取得 = new 取得項目[C_取得 + 1];
      gPara明細 = new 明細項目[C_明細 + 1];
      gParaソート = new ソート項目[C_ソート + 1];
      gParaヒント = new ヒント項目[C_ヒント + 1];
      gintSyohnTenpoLock = 0;
      gintBuyer_Bukacd = 0;
      gudtOutTable_1 = new DataTable();
      gudtOutTable_2 = new DataTable();
      gudtOutTable_3 = new DataTable();
      gudtOutTable_4 = new DataTable();
      gudtOutTable_5 = new DataTable();
      gstrName = "WELVOLOR_MATE";
      gstrVER = "";
      gstrPGMID = "Frm集計明細";
      gobjCommDB = new clsCommDB.mclsCommDB();
      mobjZAIDY = new clsZAIDY.mclsZAIDY();
      mobjKMF = new clsKMF.mclsKMF();
      mobjSNAME = new clsSNAME.mclsSNAME();
      gcnnMate = new OracleConnection();
      gcmdMate = new OracleCommand();
      mbln強制終了 = false;
      mstr基本 = new string[C_基本 + 1];
      mstr明細 = new string[C_明細 + 1];
      mstr取得 = new string[C_取得 + 1];
      mintGroup = new int[C_基本 + 1];
      blnTable = new bool[11];
      InitializeComponent();
    }

    private void subMake_SQL_ALLIDO(int int取得) {
      mstrSQL = "";
      mstrSQL_Head = " SELECT ";
      // The hint text from slot 8 goes directly after SELECT, before any column.
      mstrSQL_Head += gParaヒント[8].strHinto;
      mstrSQL_Item = "";
      mstrSQL_From = " FROM  IDOTZ A ";
      mstrSQL_Where = " WHERE  A.KAISYA = " + gintIni会社.ToString() + " AND A.DELDATE = 0 ";
      mstrSQL_Group = "";
      subTable_Chk_Clear();
      // KUBN is limited to the listed values. MKUBN then admits 0 plus 1 when gintBaraType is 0,
      // or 0 plus 2 for any other value.
      mstrSQL_Where += "  AND A.KUBN  IN ( 1 , 11 , 2 , 12 , 3 , 4) ";
      if (gintBaraType == 0) {
        mstrSQL_Where += " AND A.MKUBN IN ( 0 , 1 ) ";
      } else {
        mstrSQL_Where += " AND A.MKUBN IN ( 0 , 2 ) ";
      }
      // From5 and Where5 are cleared because the TANAKAN helpers append to them. Without this, a
      // previous build's inline view would remain.
      mstrSQL_From5 = "";
      mstrSQL_Where5 = "";
      // The department restriction wins when both flags are set. Only one is added because both
      // use the alias R.
      if (gblnTanaFlag) {
        Sub部門条件追加();
      } else if (gblnTanaJanFlag) {
        Sub商品条件追加();
      }
      // The head builder runs first because each aggregate column from subAllIDO_Item begins with
      // a comma and needs a head column before it.
      subSIIRE_基本();
      subAllIDO_Item(int取得);
      subSIIRE_Where();
      // From5 follows From because it starts with a comma that extends the table list. Where5
      // follows Where because its clauses start with AND. Group comes last.
      mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
    }

    /// <summary>
    /// Produces the same sums as subItemI_通常, plus item 18, which counts rows per group. Example:
    /// flags on items 1 and 18 give ,SUM(NVL(A.KOSU,0)) followed by ,COUNT(*), each under its
    /// alias. Unlisted items add nothing.
    /// </summary>
    private void subAllIDO_Item(int int取得) {
      string strPrefix = mstr取得[int取得];
      for (int intNo = 1; intNo <= C_明細; intNo++) {
        if (!gPara明細[intNo].blnGetFlag) {
          continue;
        }
        string strName = strPrefix + mstr明細[intNo];
        switch (intNo) {
          case 1:
            mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.KOSU   ,0 )) AS " + strName;
            break;
          case 2:
            mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.DKEI   ,0 )) AS " + strName;
            break;
          case 3:
            mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.UKEI   ,0 )) AS " + strName;
            break;
          case 14:
            mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.DKEIS   ,0 )) AS " + strName;
            break;
          case 15:
            mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.UKEIS   ,0 )) AS " + strName;
            break;
          case 18:
            mstrSQL_Item = mstrSQL_Item + " ,COUNT(*) AS " + strName;
            break;
        }
      }
    }

    /// <summary>
    /// The EIGYO build has no hint, no DELDATE filter and no TANAKAN restriction. From5 and Where5
    /// are still cleared because they are concatenated.
    /// </summary>
    private void subMake_SQL_EIGYO(int int取得) {
      mstrSQL = "";
      mstrSQL_Head = " SELECT ";
      mstrSQL_Item = "";
      mstrSQL_From = " FROM  EIGYO A ";
      mstrSQL_Where = " WHERE  A.KAISYA = " + gintIni会社.ToString();
      mstrSQL_Group = "";
      subTable_Chk_Clear();
      mstrSQL_From5 = "";
      mstrSQL_Where5 = "";
      subEIGYO_基本();
      subEIGYO_Item(int取得);
      subEIGYO_Where();
      mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
    }

    private void subEIGYO_基本() {
      for (int intIdx = 0; intIdx <= mintGROUP_Max; intIdx++) {
        int intItem = mintGroup[intIdx];
        if (intIdx == 0) {
          mstrSQL_Group += " GROUP BY  ";
        } else {
          mstrSQL_Head += " , ";
          // Unlike the other head builders, the comma is added only for the four items that write
          // a GROUP BY key (1, 3, 36, 37), and only when the clause already holds a key. Example:
          // mintGroup {3, 2, 1} gives GROUP BY A.TENPO , A.YMD, with head columns TENPO, 0 and
          // YMD.
          if ((intItem == 1 || intItem == 3 || intItem == 36 || intItem == 37) && !mstrSQL_Group.EndsWith("GROUP BY  ")) {
            mstrSQL_Group += " , ";
          }
        }
        if (intItem == 1) {
          // In this table, item 1 maps to A.YMD.
          mstrSQL_Head = mstrSQL_Head + " NVL(A.YMD,  0 ) AS  " + mstr基本[intItem];
          mstrSQL_Group += " A.YMD ";
        } else if (intItem == 3) {
          mstrSQL_Head = mstrSQL_Head + " NVL(A.TENPO,  0 ) AS " + mstr基本[intItem];
          mstrSQL_Group += " A.TENPO ";
        } else if (intItem == 36) {
          mstrSQL_Head = mstrSQL_Head + " NVL(I.GRUP,  0 ) AS " + mstr基本[intItem];
          mstrSQL_Group += " NVL(I.GRUP,0) ";
          if (!blnTable[7]) {
            subTENPO_ADD();
          }
        } else if (intItem == 37) {
          mstrSQL_Head = mstrSQL_Head + " NVL(I.GYOUTAICD,  0 ) AS " + mstr基本[intItem];
          mstrSQL_Group += " NVL(I.GYOUTAICD,0) ";
          if (!blnTable[7]) {
            subTENPO_ADD();
          }
        } else {
          // Every other item becomes a constant 0 column under its alias and is not grouped.
          mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intItem];
        }
      }
    }

    /// <summary>
    /// Only detail items 1 and 2 exist here, summing KYAKU1 and KYAKU2. Other flagged items add
    /// nothing.
    /// </summary>
    private void subEIGYO_Item(int int取得) {
      string strPrefix = mstr取得[int取得];
      for (int intNo = 1; intNo <= C_明細; intNo++) {
        if (!gPara明細[intNo].blnGetFlag) {
          continue;
        }
        string strName = strPrefix + mstr明細[intNo];
        switch (intNo) {
          case 1:
            mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.KYAKU1   ,0 )) AS " + strName;
            break;
          case 2:
            mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.KYAKU2   ,0 )) AS " + strName;
            break;
        }
      }
    }

    private void subEIGYO_Where() {
      // Handles only items 1, 3, 36 and 37 whose blnWhereFlag is set. All other items are ignored.
      for (int intNo = 1; intNo <= C_基本; intNo++) {
        if (!gPara基本[intNo].blnWhereFlag) {
          continue;
        }
        switch (intNo) {
          case 1:
            // Uses the same three-way rule as fncWhere_Range, with 99999999 as the YMD bound:
            // equal bounds give =, 0 to the bound or beyond gives nothing, and anything else gives
            // BETWEEN.
            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo) {
              mstrSQL_Where = mstrSQL_Where + "  AND  A.YMD = " + gPara基本[intNo].lngFrom.ToString();
            } else if (!(gPara基本[intNo].lngFrom == 0L && gPara基本[intNo].lngTo >= 99999999L)) {
              mstrSQL_Where = mstrSQL_Where + "  AND  A.YMD BETWEEN " + gPara基本[intNo].lngFrom.ToString() + " AND " + gPara基本[intNo].lngTo.ToString();
            }
            break;
          case 3:
            // The store free list overrides the range. The full store range is 0 to 99999 or more.
            if (mblnTenpoFree) {
              mstrSQL_Where = mstrSQL_Where + "  AND  A.TENPO " + mstrWhereInTenpo;
            } else if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo) {
              mstrSQL_Where = mstrSQL_Where + "  AND  A.TENPO = " + gPara基本[intNo].lngFrom.ToString();
            } else if (!(gPara基本[intNo].lngFrom == 0L && gPara基本[intNo].lngTo >= 99999L)) {
              mstrSQL_Where = mstrSQL_Where + "  AND  A.TENPO  BETWEEN " + gPara基本[intNo].lngFrom.ToString() + " AND " + gPara基本[intNo].lngTo.ToString();
            }
            break;
          case 36:
            // The full-range test comes before the join, so an open range adds neither the store
            // join nor a condition.
            if (gPara基本[intNo].lngFrom == 0L && gPara基本[intNo].lngTo >= 999L) {
              break;
            }
            if (!blnTable[7]) {
              subTENPO_ADD();
            }
            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo) {
              mstrSQL_Where = mstrSQL_Where + "  AND  NVL(I.GRUP, 0 ) = " + gPara基本[intNo].lngFrom.ToString();
            } else {
              mstrSQL_Where = mstrSQL_Where + "  AND  NVL(I.GRUP, 0 ) BETWEEN " + gPara基本[intNo].lngFrom.ToString() + " AND " + gPara基本[intNo].lngTo.ToString();
            }
            break;
          case 37:
            if (gPara基本[intNo].lngFrom == 0L && gPara基本[intNo].lngTo >= 999L) {
              break;
            }
            if (!blnTable[7]) {
              subTENPO_ADD();
            }
            if (gPara基本[intNo].lngFrom == gPara基本[intNo].lngTo) {
              mstrSQL_Where = mstrSQL_Where + "  AND  NVL(I.GYOUTAICD, 0 ) = " + gPara基本[intNo].lngFrom.ToString();
            } else {
              mstrSQL_Where = mstrSQL_Where + "  AND  NVL(I.GYOUTAICD, 0 ) BETWEEN " + gPara基本[intNo].lngFrom.ToString() + " AND " + gPara基本[intNo].lngTo.ToString();
            }
            break;
        }
      }
    }

    private void subMake_SQL_HACYU(int int取得) {
      mstrSQL = "";
      mstrSQL_Head = " SELECT ";
      // The HACYU build uses the hint from slot 6.
      mstrSQL_Head += gParaヒント[6].strHinto;
      mstrSQL_Item = "";
      mstrSQL_From = " FROM  HACYU A ";
      mstrSQL_Where = " WHERE  A.KAISYA = " + gintIni会社.ToString() + " AND A.DELDATE = 0 ";
      if (gblnSIEndDate) {
        mstrSQL_Where += "  AND  A.SIENDDATE = 0 ";
      }
      mstrSQL_Group = "";
      mstrSQL_From5 = "";
      // Clearing From5 and Where5 keeps a TANAKAN view left by an earlier ALLIDO build out of this
      // query.
      mstrSQL_Where5 = "";
      subTable_Chk_Clear();
      subHACYU_基本();
      subHACYU_Item(int取得);
      subHACYU_Where();
      mstrSQL = mstrSQL_Head + mstrSQL_Item + mstrSQL_From + mstrSQL_From5 + mstrSQL_Where + mstrSQL_Where5 + mstrSQL_Group;
    }

    private void subHACYU_基本() {
      for (int intIdx = 0; intIdx <= mintGROUP_Max; intIdx++) {
        int intItem = mintGroup[intIdx];
        if (intIdx == 0) {
          mstrSQL_Group += " GROUP BY  ";
        } else {
          mstrSQL_Head += " , ";
          // Same comma rule as subIDO_基本, except that item 31 is also constant here and the
          // group-key items stop at 37.
          if (!(intItem == 2 || intItem == C_顧客 || intItem == C_客層 || intItem == C_端末番号 || intItem == C_時間帯 || intItem == 20 || intItem == 21 || intItem == 22 || intItem == 23 || intItem == 24 || intItem == 25 || intItem == 31 || intItem > 37 || mstrSQL_Group.EndsWith("GROUP BY  "))) {
            mstrSQL_Group += " , ";
          }
        }
        switch (intItem) {
          case 1:
            // gintH_Type 0 groups by NDATE and any other value by NDATE1, under the same alias.
            if (gintH_Type == 0) {
              mstrSQL_Head = mstrSQL_Head + " NVL(A.NDATE,  0 ) AS  " + mstr基本[intItem];
              mstrSQL_Group += " A.NDATE ";
            } else {
              mstrSQL_Head = mstrSQL_Head + " NVL(A.NDATE1,  0 ) AS  " + mstr基本[intItem];
              mstrSQL_Group += " A.NDATE1 ";
            }
            break;
          case 2:
            mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intItem];
            break;
          case 3:
            mstrSQL_Head = mstrSQL_Head + " NVL(A.TENPO,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " A.TENPO ";
            break;
          case 4:
            mstrSQL_Head = mstrSQL_Head + " NVL(C.GRUP,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " NVL(C.GRUP,  0 ) ";
            if (!blnTable[1]) {
              subBUMON_Add();
            }
            if (!blnTable[2]) {
              subBUNRI_Add();
            }
            break;
          case 5:
            mstrSQL_Head = mstrSQL_Head + " NVL(B.GRUP,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " NVL(B.GRUP , 0) ";
            if (!blnTable[1]) {
              subBUMON_Add();
            }
            break;
          case 6:
            mstrSQL_Head = mstrSQL_Head + " NVL(A.BUMON,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " A.BUMON ";
            break;
          case 7:
            mstrSQL_Head = mstrSQL_Head + " NVL(A.SIIRE,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " A.SIIRE ";
            break;
          case 8:
            mstrSQL_Head = mstrSQL_Head + " NVL(A.MAKER,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " A.MAKER ";
            break;
          case 9:
            mstrSQL_Head = mstrSQL_Head + " NVL(D.CLASS,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " NVL(D.CLASS ,0) ";
            if (!blnTable[3]) {
              subSYOHN_Add();
            }
            break;
          case 10:
            mstrSQL_Head = mstrSQL_Head + " NVL(A.JAN,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " A.JAN ";
            break;
          case 11:
            mstrSQL_Head = mstrSQL_Head + " NVL(A.TANTO,  0 )  " + mstr基本[intItem];
            mstrSQL_Group += " A.TANTO ";
            break;
          case 12:
            mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intItem];
            break;
          case 13:
            mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intItem];
            break;
          case 14:
            mstrSQL_Head = mstrSQL_Head + " NVL(D.SYUKYU,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " NVL(D.SYUKYU , 0) ";
            if (!blnTable[3]) {
              subSYOHN_Add();
            }
            break;
          case 15:
            mstrSQL_Head = mstrSQL_Head + " NVL(D.REPOT,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " NVL(D.REPOT ,0) ";
            if (!blnTable[3]) {
              subSYOHN_Add();
            }
            break;
          case 16:
            mstrSQL_Head = mstrSQL_Head + " NVL(D.TANABAN,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " NVL(D.TANABAN ,0)";
            if (!blnTable[3]) {
              subSYOHN_Add();
            }
            break;
          case 17:
            mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intItem];
            break;
          case 18:
            mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intItem];
            break;
          case 19:
            mstrSQL_Head = mstrSQL_Head + " NVL(D.ITAK,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " NVL(D.ITAK , 0) ";
            if (!blnTable[3]) {
              subSYOHN_Add();
            }
            break;
          case 20:
            mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intItem];
            break;
          case 21:
            mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intItem];
            break;
          case 22:
            mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intItem];
            break;
          case 23:
            mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intItem];
            break;
          case 24:
            mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intItem];
            break;
          case 25:
            mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intItem];
            break;
          case 26:
            mstrSQL_Head = mstrSQL_Head + " NVL(A.HINBAN,' ' ) AS " + mstr基本[intItem];
            mstrSQL_Group += " A.HINBAN ";
            break;
          case 27:
            mstrSQL_Head = mstrSQL_Head + " NVL(A.COLONO, 0 )  AS " + mstr基本[intItem];
            mstrSQL_Group += " A.COLONO ";
            break;
          case 28:
            mstrSQL_Head = mstrSQL_Head + " NVL(A.SIZENO, 0 )  AS " + mstr基本[intItem];
            mstrSQL_Group += " A.SIZENO ";
            break;
          case 29:
            mstrSQL_Head = mstrSQL_Head + " NVL(A.KISETU, 0 )  AS " + mstr基本[intItem];
            mstrSQL_Group += " A.KISETU ";
            break;
          case 30:
            // Here HINKUBN2 comes from A, so no product join is needed, unlike the movement head
            // builder, which reads it from D.
            mstrSQL_Head = mstrSQL_Head + " NVL(A.HINKUBN2, 0 )  AS " + mstr基本[intItem];
            mstrSQL_Group += " A.HINKUBN2 ";
            break;
          case 31:
            // Item 31 is a constant column for this table.
            mstrSQL_Head = mstrSQL_Head + " 0 AS  " + mstr基本[intItem];
            break;
          case 32:
            mstrSQL_Head = mstrSQL_Head + " NVL(A.COLOR,' ' ) AS " + mstr基本[intItem];
            mstrSQL_Group += " A.COLOR ";
            break;
          case 33:
            mstrSQL_Head = mstrSQL_Head + " NVL(A.SSIZE,' ' ) AS " + mstr基本[intItem];
            mstrSQL_Group += " A.SSIZE ";
            break;
          case 34:
            if (gintBuyer_Bukacd == 0) {
              mstrSQL_Head = mstrSQL_Head + " NVL(D.TANTO, 0 ) AS " + mstr基本[intItem];
              mstrSQL_Group += " NVL(D.TANTO , 0)";
              if (!blnTable[3]) {
                subSYOHN_Add();
              }
            } else {
              mstrSQL_Head = mstrSQL_Head + " NVL(K.TANTO, 0 ) AS " + mstr基本[intItem];
              mstrSQL_Group += " NVL(K.TANTO , 0)";
              if (!blnTable[9]) {
                subSYOHN_Add_Buyer();
              }
            }
            break;
          case 35:
            mstrSQL_Head = mstrSQL_Head + " NVL(D.SSDATE,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " NVL(D.SSDATE,0) ";
            if (!blnTable[3]) {
              subSYOHN_Add();
            }
            break;
          case 36:
            mstrSQL_Head = mstrSQL_Head + " NVL(I.GRUP,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " NVL(I.GRUP,0) ";
            if (!blnTable[7]) {
              subTENPO_ADD();
            }
            break;
          case 37:
            mstrSQL_Head = mstrSQL_Head + " NVL(I.GYOUTAICD,  0 ) AS " + mstr基本[intItem];
            mstrSQL_Group += " NVL(I.GYOUTAICD,0) ";
            if (!blnTable[7]) {
              subTENPO_ADD();
            }
            break;
        }
      }
    }

    private void subHACYU_Item(int int取得) {
      // Aliases are built the same way as in the other item builders. Items other than 1, 2, 3 and
      // 9 produce nothing.
      string strPrefix = mstr取得[int取得];
      for (int intNo = 1; intNo <= C_明細; intNo++) {
        if (!gPara明細[intNo].blnGetFlag) {
          continue;
        }
        string strName = strPrefix + mstr明細[intNo];
        switch (intNo) {
          case 1:
            mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.KOSU   ,0 )) AS " + strName;
            break;
          case 2:
            // Amounts are the per-row price times quantity, then summed. Rows (DKIN 100, KOSU 3)
            // and (DKIN 50, KOSU 2) give 300 + 100 = 400, and a null price or quantity makes that
            // row contribute 0.
            mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.DKIN   ,0 ) * NVL(A.KOSU   ,0 )) AS " + strName;
            break;
          case 3:
            mstrSQL_Item = mstrSQL_Item + " ,SUM(NVL(A.UKIN   ,0 ) * NVL(A.KOSU   ,0 )) AS " + strName;
            break;
          case 9:
            // Gives the earliest NDATE in each group. Because of NVL, a null date counts as 0 and
            // becomes the minimum.
            mstrSQL_Item = mstrSQL_Item + " ,Min(NVL(A.NDATE  ,0 )) AS " + strName;
            break;
        }
      }
    }
  }
}
