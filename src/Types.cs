/*
 * Declares the elements of the request arrays a caller fills before showing the form: gPara基本 per
 * key, gPara取得 per data kind and gPara明細 per measure, all used from index 1.
 */
namespace Frm集計明細
{
    /// <summary>One grouping/filter key of gPara基本 (1 date, 3 store, 6 department...).</summary>
    public struct 基本項目
    {
        /// <summary>Order of the key in GROUP BY (0, 1, 2...); 99 = not grouped.</summary>
        public int intGroup;
        /// <summary>
        /// When true, the key restricts rows to lngFrom..lngTo. The budget filters skip any key
        /// whose flag is false.
        /// </summary>
        public bool blnWhereFlag;
        public long lngFrom;
        public long lngTo;
    }

    /// <summary>One data kind of gPara取得 (1-70).</summary>
    public struct 取得項目
    {
        public bool blnGetFlag;
    }

    /// <summary>One measure of gPara明細 (1-20).</summary>
    public struct 明細項目
    {
        public bool blnGetFlag;
    }

    /// <summary>A sort entry of gParaソート.</summary>
    public struct ソート項目
    {
    }

    /// <summary>An optimizer hint put after SELECT.</summary>
    public struct ヒント項目
    {
        public string strHinto;
    }

    public enum 明細区分条件
    {
        No = 0
    }
}
