// TEMPORARY: placeholders so the build compiles while this issue is written; delete this file when done.
namespace Frm集計明細 { public partial class mFrm集計明細 {
  private void subMake_SQL_TENPO_SYOHN_MAIN(int int取得) { throw new System.NotImplementedException(); }
  private void subMake_SQL_HINBAN(int int取得) { throw new System.NotImplementedException(); }
  private void subMake_SQL_KEIHI(int int取得) { throw new System.NotImplementedException(); }
} }
