/*
 * Describes one put-away task for a part: the in-transit warehouse, the part code and name, task
 * and feedback counts, the PDA that took the task, creation, acceptance and completion times, and
 * the operators involved. Every value, including times and counts, is a string in a private field
 * behind a plain getter and setter. Nothing is parsed, validated or defaulted here, and unset
 * properties read as null. The last four properties use single-line accessors but behave like the
 * rest. Because the properties are all strings, JsonDal.GetList can fill instances from a
 * DataTable whose column names match the property names, and JsonDal.ToDataTable turns a list back
 * into string columns.
 */
namespace PrivaLia
{
    public class PutAwayMod
    {
        /// <summary>
        /// Renaming a property without renaming the matching data column stops JsonDal.GetList from
        /// filling it, because that method maps columns to properties by property name.
        /// </summary>
        private string _serial;
        private string _warehouse;
        private string _fittingscoding;
        private string _fitcount;
        private string _status;
        private string _fitstatus;
        private string _inserttime;
        private string _accepttime;
        private string _insertype;
        private string _insertloginid;
        private string _palmno;
        private string _overtime;
        private string _fittingsname;
        private string _sumdealcount;
        private string _imperfect;
        private string _onsaleserial;
        private string _dealloginid;
        private string _ifagent;
        private string _agentsellcount;
        private string _dealcount;
        private string _carmodel;
        private string _loginname;
        private string _factoryclass;
        private string _oemcode;

        /// <summary>
        /// 单据序列号
        /// </summary>
        public string serial
        {
            get { return _serial; }
            set { _serial = value; }
        }

        /// <summary>
        /// 在途仓
        /// </summary>
        public string warehouse
        {
            get { return _warehouse; }
            set { _warehouse = value; }
        }

        /// <summary>
        /// 配件编码
        /// </summary>
        public string fittingscoding
        {
            get { return _fittingscoding; }
            set { _fittingscoding = value; }
        }

        /// <summary>
        /// 任务配件数
        /// </summary>
        public string fitcount
        {
            get { return _fitcount; }
            set { _fitcount = value; }
        }

        /// <summary>
        /// 任务状态 0：未接受 1：已接受 2：完成
        /// </summary>
        public string status
        {
            // Status codes are text. Here 2 marks completion, unlike the 3 used by
            // CheckWarehouseMod and SearchInfoMod.
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// 任务内容 1：入在途仓 2：直接上架
        /// </summary>
        public string fitstatus
        {
            // In this class fitstatus carries the task content code, while CheckWarehouseMod uses
            // a property of the same name for a feedback count. Map the value by class, not by
            // name.
            get { return _fitstatus; }
            set { _fitstatus = value; }
        }

        /// <summary>
        /// 任务创建时间
        /// </summary>
        public string inserttime
        {
            // Times are kept as whatever text was assigned, with no format enforced, so ordering
            // or comparing them requires parsing first.
            get { return _inserttime; }
            set { _inserttime = value; }
        }

        /// <summary>
        /// 任务接受时间
        /// </summary>
        public string accepttime
        {
            get { return _accepttime; }
            set { _accepttime = value; }
        }

        /// <summary>
        /// 任务类型 1：按一般件重量 2：按承重
        /// </summary>
        public string insertype
        {
            get { return _insertype; }
            set { _insertype = value; }
        }

        /// <summary>
        /// 任务创建者
        /// </summary>
        public string insertloginid
        {
            get { return _insertloginid; }
            set { _insertloginid = value; }
        }

        /// <summary>
        /// pda序列号
        /// </summary>
        public string palmno
        {
            get { return _palmno; }
            set { _palmno = value; }
        }

        /// <summary>
        /// 完成时间
        /// </summary>
        public string overtime
        {
            get { return _overtime; }
            set { _overtime = value; }
        }

        /// <summary>
        /// 配件名称
        /// </summary>
        public string fittingsname
        {
            get { return _fittingsname; }
            set { _fittingsname = value; }
        }

        /// <summary>
        /// 任务反馈数
        /// </summary>
        public string sumdealcount
        {
            // sumdealcount and dealcount are independent strings, and nothing here keeps the total
            // in step with each deduction.
            get { return _sumdealcount; }
            set { _sumdealcount = value; }
        }

        /// <summary>
        /// 任意不存在标志
        /// </summary>
        public string imperfect
        {
            get { return _imperfect; }
            set { _imperfect = value; }
        }

        /// <summary>
        /// 在售件序列号
        /// </summary>
        public string onsaleserial
        {
            get { return _onsaleserial; }
            set { _onsaleserial = value; }
        }

        /// <summary>
        /// 反馈人
        /// </summary>
        public string dealloginid
        {
            get { return _dealloginid; }
            set { _dealloginid = value; }
        }

        /// <summary>
        /// 代理件标志 1：是 0：管库
        /// </summary>
        public string ifagent
        {
            // The flag is the text "1" or "0". Any other value, including null, matches neither
            // documented case.
            get { return _ifagent; }
            set { _ifagent = value; }
        }

        /// <summary>
        /// 代理件单位
        /// </summary>
        public string agentsellcount
        {
            get { return _agentsellcount; }
            set { _agentsellcount = value; }
        }

        /// <summary>
        /// 本次扣货数
        /// </summary>
        public string dealcount
        {
            get { return _dealcount; }
            set { _dealcount = value; }
        }

        /// <summary>
        /// 车型
        /// </summary>
        public string carmodel { get { return _carmodel; } set { _carmodel = value; } }

        /// <summary>
        /// 操作人名称
        /// </summary>
        public string loginname { get { return _loginname; } set { _loginname = value; } }

        /// <summary>
        /// 厂家名称
        /// </summary>
        public string factoryclass { get { return _factoryclass; } set { _factoryclass = value; } }

        /// <summary>
        /// oem编码
        /// </summary>
        public string oemcode { get { return _oemcode; } set { _oemcode = value; } }
    }
}
