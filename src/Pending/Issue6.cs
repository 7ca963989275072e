// TEMPORARY: placeholders so the build compiles while this issue is written; delete this file when done.
namespace Frm集計明細 { public partial class mFrm集計明細 {
  private void subZAIKO_基本() { throw new System.NotImplementedException(); }
  private void subItem_04(int int取得) { throw new System.NotImplementedException(); }
  private void subSZAIKO_Where() { throw new System.NotImplementedException(); }
  private void subMake_SQL_ZAIKO(int int取得) { throw new System.NotImplementedException(); }
  private void subMake_SQL_EZAIKO(int int取得) { throw new System.NotImplementedException(); }
  private void subMake_SQL_TANAAll(int int取得) { throw new System.NotImplementedException(); }
  private void subTANALast_Where() { throw new System.NotImplementedException(); }
  private void subTanaBUMON_Add() { throw new System.NotImplementedException(); }
  private void subTanaBUNRI_Add() { throw new System.NotImplementedException(); }
  private void subTanaSYOHN_Add() { throw new System.NotImplementedException(); }
} }
