// TEMPORARY: placeholders so the build compiles while this issue is written; delete this file when done.
namespace Frm集計明細 { public partial class mFrm集計明細 {
  private void subURIAGE_Where() { throw new System.NotImplementedException(); }
  private void subAllURIAGE_Item(int int取得) { throw new System.NotImplementedException(); }
  private void Sub企画顧客条件追加() { throw new System.NotImplementedException(); }
  private void subSURIAGE_Item(int int取得) { throw new System.NotImplementedException(); }
  private void subSURIAGE_Where() { throw new System.NotImplementedException(); }
  private void subMake_SQL_SURIAGE_TJ(int int取得) { throw new System.NotImplementedException(); }
  private void subMake_SQL_AllURIAGE(int int取得) { throw new System.NotImplementedException(); }
  private void subMake_SQL_AllURIAGE_Spr(int int取得) { throw new System.NotImplementedException(); }
  private void SubMake_SQL_TORIOKI(int int取得) { throw new System.NotImplementedException(); }
} }
