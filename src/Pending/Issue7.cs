// TEMPORARY: placeholders so the build compiles while this issue is written; delete this file when done.
namespace Frm集計明細 { public partial class mFrm集計明細 {
  private void subMake_SQL_HIDO(int int取得) { throw new System.NotImplementedException(); }
} }
