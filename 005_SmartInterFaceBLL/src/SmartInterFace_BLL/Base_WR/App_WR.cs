/*
 * Reads and writes settings under the EsResult node of app.xml in the assembly's directory through
 * XmlHelper, switches the device in and out of unattended power mode through PowerPolicyNotify in
 * coredll.dll, probes whether a URL answers, and plays sound.wav. The calls do not depend on each
 * other. The only shared state is AppPath, which is worked out from the first module's path when
 * each instance is created. StarPower and ClosePower are meant to be called as a pair.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using System.IO;
using System.Net;

namespace SmartInterFace_BLL.Base_WR
{
    /// <summary>
    /// 应用配置及设备相关的操作
    /// </summary>
    public sealed class App_WR
    {
        #region 相关变量
        /// <summary>
        /// 框架的路径
        /// </summary>
        private string AppPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

        #region 准备与睡眠的方法与相关变量
        /// <summary>
        /// These values are passed as the dwMessage argument of PowerPolicyNotify; this class
        /// itself only sends PPN_UNATTENDEDMODE.
        /// </summary>
        public enum PPN_Message                      //以下标志尚未在平台CE中定义，以PPN_开始；用于PowerPolicyNotify函数（参数dwMessage[?]）
        {
            PPN_REEVALUATESTATE = 0x0001,   //当电源即将改变时，发送该信息。可让应用程序在系统睡眠之前释放系统资源 
            PPN_POWERCHANGE = 0x0002,
            PPN_SUSPENDKEYPRESSED = 0x0004,
            PPN_SUSPENDKEYRELEASED = 0x0005,
            PPN_APPBUTTONPRESSED = 0x0006,
            PPN_POWERBUTTONPRESSED = 0x0004,
            PPN_UNATTENDEDMODE = 0x0003,  //系统进入无人管理模式
            PPN_OEMBASE = 0x00010000     //可以自定义的信息
        }

        public enum PowerRequirement                 //以下标志尚未在平台CE中定义，以POWER_开始；用于PowerPolicyNotify函数（参数dwFlags[?]）
        {
            POWER_NAME = 0x00000001,    //仅由Pocket OS识别并使用的标志，在平台CE中没有使用。
            POWER_FORCE = 0x00001000,   //当附加该标志时，SetSystemPowerStatus函数将忽视SPS_WARNING警告信息
            POWER_DUMPDW = 0x00002000   //提交数据
        }

        /// <summary>
        /// 系统电源状态
        /// </summary>
        public enum PowerState                       //以下标志尚未在平台CE中定义，以POWER_STATE_开始，用于SetSystemPowerState函数的参数psState的值  
        {
            POWER_STATE_ON = 0x00010000,    //应用程序并不知道什么是该标志
            POWER_STATE_OFF = 0x00020000,   //系统以这种状态挂起，并不是睡眠状态
            POWER_STATE_CRITICAL = 0x00040000, //系统以这种状态挂起，并不是睡眠状态
            POWER_STATE_BOOT = 0x00080000,  //应用程序并不知道什么是该标志
            POWER_STATE_IDLE = 0x00100000,  //系统以这种状态挂起，并不是睡眠状态
            POWER_STATE_SUSPEND = 0x00200000, //逻辑上关闭，系统以这种状态挂起，并不是睡眠状态
            POWER_STATE_UNATTENDED = 0x00400000,    //用于判断系统是否进入无人管理模式
            POWER_STATE_RESET = 0x00800000,     //应用程序并不知道什么是该标志
            POWER_STATE_USERIDLE = 0x01000000,  //系统以这种状态挂起，并不是睡眠状态
            POWER_STATE_PASSWORD = 0x10000000   //挂起时，返回ERROR_NOT_SUPPORTED
        }

        /// <summary>
        /// переключает текущее состояние питания устройства
        /// </summary>
        /// <param name="psState">Имя состояния, null если текущее состояние</param>
        /// <param name="StateFlags">Флаги указывающие опции состояния</param>
        /// <param name="Options">Дополнительные опции состояния</param>
        [DllImport("coredll.dll", EntryPoint = "SetSystemPowerState", SetLastError = true)]
        private static extern int SetSystemPowerState(String psState, int StateFlags, int Options);

        /// <summary>
        /// Both arguments are passed as plain ints, so enum members are cast at the call site.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "PowerPolicyNotify", CharSet = CharSet.Unicode)]
        private static extern bool PowerPolicyNotify(int dwMessage, int dwData);
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
        public App_WR()
        {
        }
        #endregion

        #region 对XML文件的相关的操作
        /// <summary>
        /// 读取app.xml文件的[EsResult]节里的节点值
        /// </summary>
        /// <param name="Key">节点名</param>
        /// <returns>节点的值</returns>
        public string Read(string Key)
        {
            // The file is always resolved relative to the assembly directory and not the current
            // directory, so settings follow the installed program.
            string fileName = AppPath + @"//app.xml";
            XmlHelper set = new XmlHelper();
            // The XPath is relative to the document, so for Key "A" the lookup is "EsResult/A";
            // Key must be a single valid element name for this to form one path step.
            XmlNode node = set.GetXmlNodeByXpath(fileName, "EsResult/" + Key);
            return node.InnerText;
        }

        /// <summary>
        /// 向app.xml文件的[EsResult]节里添加节点
        /// </summary>
        /// <param name="Key">节点名</param>
        /// <param name="Values">节点的值</param>
        /// <returns>bool类型的值</returns>
        public bool UpdataXml(string Key, string Values)
        {
            string fileName = AppPath + @"//app.xml";

            XmlHelper set = new XmlHelper();
            // The single Key/Values pair is wrapped in a Hashtable because UpdateNode takes a set
            // of pairs; its bool result is returned unchanged.
            Hashtable childNodes = new Hashtable();
            childNodes.Add(Key, Values);
            return set.UpdateNode(fileName, "EsResult", null, childNodes);
        }
        #endregion

        #region 对XML文件的初始化操作，创建app.xml文件的操作

        /// <summary>
        /// 创建app.xml文件的操作
        /// </summary>
        /// <returns>bool类型</returns>
        private bool CreatAppFile()
        {
            // Both streams start as null so the finally block can tell which of them were actually
            // opened.
            FileStream fso = null;
            StreamWriter ssw = null;
            bool ret = true;
            try
            {
                string strDirectory = AppPath;
                if (!(Directory.Exists(strDirectory)))     //检查目录是否存在
                {
                    Directory.CreateDirectory(strDirectory);    //创建目录
                }
                strDirectory = strDirectory + "\\app.xml";
                // The empty file is created first so the Append open below always finds an
                // existing file.
                if (File.Exists(strDirectory) == false)    //检查文件是否存在
                {
                    FileStream f = File.Create(strDirectory);
                    f.Close();
                }
                // FileMode.Append only works with write-only access, and FileShare.None blocks
                // other readers and writers while the stream is open.
                fso = new FileStream(strDirectory, FileMode.Append, FileAccess.Write, FileShare.None);
                fso.Seek(0, SeekOrigin.End);
                ssw = new StreamWriter(fso, System.Text.Encoding.UTF8);

                string strlog = "";
                strlog += "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                strlog += "<root>";
                strlog += "<rights name=\"SYS\">";
                strlog += "<xml name=\"股票行情\" code=\"stockmarket\"></xml>";
                strlog += "</rights>";
                strlog += "</root>";
                ssw.Write(strlog);
                if (ssw != null)
                {
                    // Each stream is set to null after closing so the finally block does not close
                    // it a second time.
                    ssw.Close();
                    ssw = null;
                }

                if (fso != null)
                {
                    fso.Close();
                    fso = null;
                }
            }
            catch (Exception)
            {
                // Any I/O or permission error makes the method return false instead of throwing.
                ret = false;
            }
            finally
            {
                // Errors while closing are swallowed so they cannot replace the result or escape
                // from finally.
                try
                {
                    if (ssw != null)
                    {
                        ssw.Close();
                        ssw = null;
                    }
                    if (fso != null)
                    {
                        fso.Close();
                        fso = null;
                    }
                }
                catch
                { };
            }
            return ret;
        }
        #endregion

        #region 系统为了清理内存而进行设备激活，不进入待机
        /// <summary>
        /// 系统为了清理内存而进行的修改
        /// </summary>
        public void StarPower()
        {
            // Data 1 asks the power manager to enter unattended mode, so the device keeps running
            // instead of suspending; ClosePower sends 0 to release it.
            PowerPolicyNotify((int)PPN_Message.PPN_UNATTENDEDMODE, 1);
        }
        #endregion
        #region 系统清除内存后进入待机状态
        /// <summary>
        /// 系统清除内存后进入待机状态
        /// </summary>
        public void ClosePower()
        {
            // Sending 0 ends the unattended-mode request started by StarPower, letting normal
            // suspend rules apply again.
            PowerPolicyNotify((int)PPN_Message.PPN_UNATTENDEDMODE, 0);
        }
        #endregion

        /// <summary>
        /// 对以下信正的服务器进行检测
        /// </summary>
        /// <returns>bool类型的数据</returns>
        public bool IsWebAccessible(string ServiceUrl)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(ServiceUrl);
                // The timeout is in milliseconds, so a server that has not answered within 3
                // seconds counts as unreachable.
                request.Timeout = 3000;
                WebResponse response = request.GetResponse();
                long length = response.ContentLength;
                // ContentLength is -1 when the response has no length header, which still counts
                // as reachable; only an explicit length of 0 returns false.
                if (length != 0)
                {
                    response.Close();
                    return true;
                }
                else
                {
                    response.Close();
                    return false;
                }
            }
            catch (Exception)
            {
                // DNS failures, timeouts and error status codes (which raise WebException from
                // GetResponse) all end here and report false.
                return false;
            }
        }

        /// <summary>
        /// 播放声音
        /// </summary>
        public void PlaySound()
        {
            // A new Sound object is built on every call, each time from sound.wav in the assembly
            // directory.
            Sound play = new Sound(AppPath + "\\sound.wav");
            play.Play();
        }
    }
}
