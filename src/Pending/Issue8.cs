// TEMPORARY: placeholders so the build compiles while this issue is written; delete this file when done.
namespace Frm集計明細 { public partial class mFrm集計明細 {
  private void subYOSAN_Where_27() { throw new System.NotImplementedException(); }
  private void subYOSAN_Where_28() { throw new System.NotImplementedException(); }
  private void subYOSAN_Where_29() { throw new System.NotImplementedException(); }
  private void subYOSAN_Where_30() { throw new System.NotImplementedException(); }
  private void subYOSAN_Where_38() { throw new System.NotImplementedException(); }
} }
