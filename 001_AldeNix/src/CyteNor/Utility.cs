/*
 * Shows one message box for a caught exception, telling network failures (System.Net.WebException)
 * apart from other errors and adding the place in parentheses.
 */
using System;
using System.Windows.Forms;

namespace CyteNor
{
    public class Utility
    {
        /// <summary>
        /// 提示用户哪里出错及错误信息
        /// </summary>
        /// <param name="ex">异常</param>
        /// <param name="where">出错的位置</param>
        public static void WebException(Exception ex, string where)
        {
            string msg = ex is System.Net.WebException ? "服务器连接失败：" : "操作失败：";
            MessageBox.Show(msg + ex.Message + "\r\n(" + where + ")", "提示");
        }
    }
}
