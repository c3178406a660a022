/*
 * Cleans scanned codes in place through ref parameters by removing hyphens and underscores.
 * GetSacnType also trims first and, unless ScanCheck is "1", drops everything from the first
 * space.
 */
using System;

namespace SmartInterFace_BLL.BLL
{
   public sealed class SacnTypeInfo: ScanPrint
    {

        #region 扫描标签获取标签值
        /// <summary>
        /// 扫描标签获取标签值
        /// </summary>
        /// <param name="barcode">标签</param>
        /// <param name="ScanCheck">扫描检验</param>
        public void GetSacnType(ref string barcode, string ScanCheck)
        {
            barcode = barcode.Trim();
            if (ScanCheck != "1")
            {
                //扫描结果是配件标签 加了附加码
                int index = barcode.IndexOf(' ');//第一个空格
                // For example, "AB-1_2 X9" becomes "AB-1_2" and then "AB12". Trim has already
                // removed any leading space.
                if (index > 0)//第一个位置不是空格
                {
                    barcode = barcode.Substring(0, index);
                }
            }
            barcode = barcode.Replace("-", "").Replace("_", "");
        }

        public void CheckBarcode(ref string code,string ScanCheck)
        {
            code = code.Replace("-", "").Replace("_", "").Trim();

        }
        #endregion
    }
}
