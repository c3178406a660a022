/*
 * Instance wrapper around the printer SDK in zp_sdk.dll. Each native function is private and
 * exposed by a public method that forwards its arguments and returns the native result unchanged.
 * The calls take no handle and the class has no instance fields, so the open port and current page
 * belong to the DLL, the same for every ZKPrinter instance. A print job runs as a sequence: open a
 * port, optionally feed to a mark, create a page, set font or pen, draw, print the page, free it
 * and close the port.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenbeNia.Device.Print
{
    public class ZKPrinter
    {
        /// <summary>
        /// Every import below binds to this DLL name.
        /// </summary>
        private const string DllSdk = "zp_sdk.dll";
        /// <summary>
        /// 打开端口
        ///</summary>
        ///<param name="Port">端口号类型（1:IR 2:BT 3:USB 4:USBB 5:COM 100:NetPrintter 0:File）</param>
        ///<param name="Baudrate">速率</param>
        [DllImport(DllSdk)]
        private static extern bool zp_open(int Port, UInt64 Baudrate);

        /// <summary>
        /// 关闭端口
        ///</summary>
        [DllImport(DllSdk)]
        private static extern void zp_close();

        /// <summary>
        /// 绘制打印任意字体文本
        ///</summary>
        ///<param name="x">横坐标</param>
        ///<param name="y">纵坐标</param>
        ///<param name="FontName">字体的名称</param>
        ///<param name="FontHeight">字体的高度，向下变长向右变宽（设置成36时，差不多有2.8cm）</param>
        ///<param name="Angle">0（正常度角度为0度,逆时针旋转 ）</param>
        ///<param name="Bold">字体是否加粗</param>
        ///<param name="Italic">字体是否有斜切</param>
        ///<param name="Underline">字体是否有下划线</param>
        [DllImport(DllSdk)]
        private static extern void zp_draw_text_ex(float x, float y, string text, string FontName, float FontHeight, int Angle, bool Bold, bool Italic, bool Underline);

        /// <summary>
        /// 打印机是否缺纸
        ///</summary>
        ///<returns></returns>
        [DllImport(DllSdk)]
        private static extern int zp_check_no_paper();

        /// <summary>
        /// 打印机是否有盖打开
        ///</summary>
        ///<returns>1.表示盖打开</returns>
        [DllImport(DllSdk)]
        private static extern int zp_check_cover_opened();

        /// <summary>
        /// 走到黑标的位置
        ///</summary>
        ///<param name="MaxFeedMM">超过指定的距离，则认为到达"搜寻上限"，停止走纸</param>
        ///<returns>如果未找到，返回false 1.找到了,true</returns>
        [DllImport(DllSdk)]
        private static extern bool zp_goto_mark_left(int MaxFeedMM);

        /// <summary>
        /// 走到右侧到达的设定黑标的位置
        ///</summary>
        ///<param name="MaxFeedMM">超过指定的距离，则认为到达"搜寻上限"，停止走纸</param>
        ///<returns>返回false 1.找到了,true</returns>
        [DllImport(DllSdk)]
        private static extern bool zp_goto_mark_right(int MaxFeedMM);

        /// <summary>
        /// 走到标签未到达的位置
        ///</summary>
        ///<param name="MaxFeedMM">超过指定的距离，则认为到达"搜寻上限"，停止走纸</param>
        ///<returns>返回false 1.找到了,true</returns>
        [DllImport(DllSdk)]
        private static extern bool zp_goto_mark_label(int MaxFeedMM);

        /// <summary>
        ///找黑标位置
        ///</summary>
        ///<param name="MaxFeedMM">超过指定的距离，则认为到达"搜寻上限"，停止走纸</param>
        ///<returns>返回false 1.找到了,true</returns>
        [DllImport(DllSdk)]
        private static extern bool zp_goto_mark_any(int MaxFeedMM);

        /// <summary>
        /// /创建打印页面
        ///</summary>
        ///<param name="PageWidthMM">页宽：建议最低超过大于一个标签实际宽度（点打印机以0.3mm为单位，宽度线打印机以1mm为单位，比如38mm标签，点打印机就传38.3mm，宽度线打印机传39mm)</param>
        ///<param name="PageHeightMM">页高：（黑标定位，传入大于一个实际标签的值，比如38mm标签，传入45mm；间隙定位，传入是第个标签打印数据的之间的距离，比如两标签之间的是间隙是7mm，传入7mm）</param>
        ///<param name="Rotate">是否旋转（旋转：FALSE;不旋转：TRUE）</param>
        ///<returns>成功:1,失败:0</returns>
        ///<remarks>
        ///注意： 1、PageWidthMM和PageHeightMM将决定每次要走纸的长度
        ///2、第一次打印前一定要走纸到位，否则会打印走纸长度短，由下一次打印的位置不正确，导致打印的位置出错
        /// </remarks>
        [DllImport(DllSdk)]
        private static extern bool zp_page_create(double PageWidthMM, double PageHeightMM, bool Rotate);

        /// <summary>
        /// 完成页内打印单位命令
        /// </summary>
        ///<returns>成功:1,失败:0</returns>
        [DllImport(DllSdk)]
        private static extern bool zp_page_print();

        /// <summary>
        /// 清空内存里的打印命令
        /// </summary>
        [DllImport(DllSdk)]
        private static extern void zp_page_free();

        /// <summary>
        /// 清除打印区域的打印命令
        /// </summary>
        [DllImport(DllSdk)]
        private static extern void zp_page_clear();

        /// <summary>
        /// 绘制打印指定大小的文本
        /// </summary>
        ///<param name="x">横坐标</param>
        ///<param name="y">纵坐标（如打印不到最后一行内容，可适当减小y值）</param>
        ///<param name="text">打印的文本</param>
        ///<remarks>
        ///注意：zp_page_set_font(35, 0.0, 0, 0, 0, 0);后，再调用zp_draw_text(x, y, text);
        /// 未调用zp_page_set_font(35, 0.0, 0, 0, 0, 0);可能会再生乱码
        /// </remarks>
        [DllImport(DllSdk)]
        private static extern void zp_draw_text(double x, double y, string text);

        /// <summary>
        /// 设置指定大小的文本
        /// </summary>
        ///<param name="FontName">字体名称</param>
        ///<param name="FontHeight">字体高度(打印：44（44*0.3mm=13.2mm）)</param>
        ///<param name="Angle">角度</param>
        ///<param name="Italic">是否斜体</param>
        ///<param name="Underline">是否下划线</param>
        ///<param name="Bold">是否粗体</param>
        [DllImport(DllSdk)]
        private static extern void zp_page_set_font(string FontName, double FontHeight, int Angle, bool Bold, bool Italic, bool Underline);

        /// <summary>
        /// 绘制一条线
        /// </summary>
        ///<param name="x0">左上角横坐标</param>
        ///<param name="y0">左上角纵坐标</param>
        ///<param name="x1">右下角横坐标</param>
        ///<param name="y1">右下角纵坐标</param>
        ///<param name="PenWidth">笔划粗细</param>
        [DllImport(DllSdk)]
        private static extern void zp_draw_line(double x0, double y0, double x1, double y1, int PenWidth);

        /// <summary>
        /// 绘制图片
        /// </summary>
        ///<param name="RelateBitmapFileName">图片路径（最大131072KB=128MB）</param>
        ///<param name="left">左上角横坐标</param>
        ///<param name="top">左上角纵坐标</param>
        ///<param name="right">右下角横坐标</param>
        ///<param name="bottom">右下角纵坐标</param>
        [DllImport(DllSdk)]
        private static extern void zp_draw_bitmap(string RelateBitmapFileName, double left, double top, double right, double bottom);

        /// <summary>
        /// 打印条码
        /// </summary>
        ///<param name="x">横坐标（文本左上角的x位置）</param>
        ///<param name="y">纵坐标（文本左上角的y位置）</param>
        ///<param name="pData">要打印的条码内容</param>
        ///<param name="TypeCode">条码类型(0:128码,1:39码,2:93码)</param>
        ///<param name="Height">条码高度（120以下打印不出来）</param>
        ///<param name="LineWidth">条码放大倍数（2.0+） </param>
        ///<param name="Rotate">角度（0.4.8.12正常旋转角度）</param>
        ///<returns></returns>
        [DllImport(DllSdk)]
        private static extern bool zp_draw_barcode(double x, double y, string pData, BarcodeType TypeCode, double Height, int LineWidth, int Rotate);

        /// <summary>
        ///目前传入是纯负值，还不成具体原因，所以旋转等下次更新版本修正再测试
        ///</summary>
        ///<param name="left">左上角横坐标位置，单位：毫米</param>
        ///<param name="top">左上角纵坐标位置，单位：毫米</param>
        ///<param name="right">右下角横坐标位置，单位：毫米</param>
        ///<param name="bottom">右下角纵坐标位置，单位：毫米</param>
        ///<param name="PenWidth">点线的宽度</param>
        [DllImport(DllSdk)]
        private static extern void zp_draw_rect(double left, double top, double right, double bottom, int PenWidth);

        /// <summary>
        /// 设置笔的粗细
        ///</summary>
        ///<param name="PenWidth">笔的宽度</param>
        [DllImport(DllSdk)]
        private static extern void zp_page_set_pen(int PenWidth);

        /// <summary>
        /// Label-feed imports wrapped by goto_mark_lable_begin and goto_mark_lable_end. Like the
        /// other goto calls, they take a maximum feed length and return a found flag.
        /// </summary>
        [DllImport(DllSdk)]
        private static extern bool zp_goto_mark_lable_begin(int MaxFeedMM);

        [DllImport(DllSdk)]
        private static extern bool zp_goto_mark_lable_end(int MaxFeedMM);
        /// <summary>
        /// Passes the feed limit straight through and returns the native bool.
        /// </summary>
        public bool goto_mark_lable_end(int MaxFeedMM)
        {
            return zp_goto_mark_lable_end(MaxFeedMM);
        }
        public bool goto_mark_lable_begin(int MaxFeedMM)
        {
            return zp_goto_mark_lable_begin(MaxFeedMM);
        }

        /// <summary>
        /// The pen width set here is page state. Line and rectangle drawing also take their own
        /// penWidth argument.
        /// </summary>
        public void SetDrawPen(int penWidth)
        {
            zp_page_set_pen(penWidth);
        }

        /// <summary>
        /// Coordinates are forwarded unchanged; the import documents them in millimetres.
        /// </summary>
        public void DrawPrintRectangle(double left, double top, double right, double bottom, int penWidth)
        {
            zp_draw_rect(left, top, right, bottom, penWidth);
        }

        /// <summary>
        /// typeCode is marshaled as its integer value, which matches the codes 0, 1 and 2 listed
        /// for TypeCode.
        /// </summary>
        public bool DrawPrintBarcode(double x, double y, string pData, BarcodeType typeCode, double height, int lineWidth, int rotate)
        {
            return zp_draw_barcode(x, y, pData, typeCode, height, lineWidth, rotate);
        }

        /// <summary>
        /// The path and the four corner coordinates are forwarded as given.
        /// </summary>
        public void DrawPrintImage(string relateBitmapFileName, double left, double top, double right, double bottom)
        {
            zp_draw_bitmap(relateBitmapFileName, left, top, right, bottom);
        }

        public void DrawPrintLine(double x0, double y0, double x1, double y1, int penWidth)
        {
            zp_draw_line(x0, y0, x1, y1, penWidth);
        }

        /// <summary>
        /// DrawPrintText has no font arguments, so it draws with whatever font is set here.
        /// </summary>
        public void SetPrintPageFont(string fontName, double fontHeight, int angle, bool bold, bool italic, bool underline)
        {
            zp_page_set_font(fontName, fontHeight, angle, bold, italic, underline);
        }

        public void DrawPrintText(double x, double y, string text)
        {
            zp_draw_text(x, y, text);
        }

        /// <summary>
        /// Unlike DrawPrintText, this takes float coordinates and its own font settings on each
        /// call.
        /// </summary>
        public void DrawPrintTextEx(float x, float y, string text, string fontname, float fontheight, int angle, bool bold, bool italic, bool underline)
        {
            zp_draw_text_ex(x, y, text, fontname, fontheight, angle, bold, italic, underline);
        }

        /// <summary>
        /// Clearing and freeing map to two separate SDK calls, and this class does not combine
        /// them.
        /// </summary>
        public void ClearPrintPage()
        {

            zp_page_clear();
        }

        public void FreePrintPage()
        {
            zp_page_free();

        }

        /// <summary>
        /// Returns the SDK's success flag. The page is not released here, so FreePrintPage is a
        /// separate step afterwards.
        /// </summary>
        public bool PrintPage()
        {
            bool iRtn = zp_page_print();
            return iRtn;
        }

        /// <summary>
        /// The rotate flag is forwarded unchanged; the import's notes describe the meaning of each
        /// value.
        /// </summary>
        public bool CreatePrintPage(double pagewidth, double pageheight, bool rotate)
        {
            bool iRtn = zp_page_create(pagewidth, pageheight, rotate);
            return iRtn;
        }

        /// <summary>
        /// Each GotoMark wrapper forwards maxFeedMm and returns the SDK's found flag without
        /// retrying.
        /// </summary>
        public bool GotoMarkAny(int maxFeedMm)
        {
            bool iRtn = zp_goto_mark_any(maxFeedMm);
            return iRtn;
        }

        public bool GotoMarkLabel(int maxFeedMm)
        {
            bool iRtn = zp_goto_mark_label(maxFeedMm);
            return iRtn;
        }

        public bool GotoMarkRight(int maxFeedMm)
        {
            bool iRtn = zp_goto_mark_right(maxFeedMm);
            return iRtn;
        }

        public bool GotoMarkLeft(int maxFeedMm)
        {
            bool iRtn = zp_goto_mark_left(maxFeedMm);
            return iRtn;
        }

        /// <summary>
        /// Returns the raw int from the SDK rather than a bool; the import notes that 1 means open.
        /// </summary>
        public int CheckCoverOpened()
        {
            int iRtn = zp_check_cover_opened();
            return iRtn;
        }

        /// <summary>
        /// Returns the raw int from the SDK as is.
        /// </summary>
        public int CheckNoPaper()
        {
            int iRtn = zp_check_no_paper();
            return iRtn;
        }

        public bool OpenPort()
        {
            // The parameterless overload gets the port number from Printer.GetBthPrinterCom and
            // opens it at 115200 baud.
            int port = Printer.GetBthPrinterCom();
            return OpenPort(port, 115200);
        }
        public bool OpenPort(int portname, int baudrate)
        {
            // The int baud rate is converted to the UInt64 the SDK takes, e.g. 115200 stays
            // 115200.
            bool iRtn = zp_open(portname, (UInt64)baudrate);
            return iRtn;
        }


        public void ClosePort()
        {
            // No port number is kept in this class; the close acts on whatever zp_open opened.
            zp_close();
        }

        /// <summary>
        /// Members take the values 0, 1 and 2 in declaration order, matching the SDK codes for Code
        /// 128, Code 39 and Code 93.
        /// </summary>
        public enum BarcodeType
        {
            BarcodeCode128,
            BarcodeCode39,
            BarcodeCode93,
        }
    }
}
