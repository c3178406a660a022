/*
 * Holds one line of a weight-based task that moves parts into an in-transit warehouse. Each value
 * is a string in a private field behind a plain getter and setter, with no validation or
 * conversion. Quantities such as amount, ontheway and waremaxcount are text, so comparing a
 * feedback count with the maximum means parsing both first, and that parse fails on empty or
 * non-numeric text. Each field reads as null until it is set.
 */
namespace PrivaLia
{
    /// <summary>
    /// 揽收入在途仓(按重量)
    /// </summary>
    public class CheckWarehouseMod
    {
        /// <summary>
        /// Each backing field is read and written only by the property of the same name without the
        /// underscore.
        /// </summary>
        private string _serial;
        private string _warehouse;
        private string _newwarehouse;
        private string _fittingscoding;
        private string _fittingsname;
        private string _amount;
        private string _ontheway;
        private string _checktype;
        private string _status;
        private string _palmno;
        private string _fitstatus;
        private string _cfitstatus;
        private string _wareremark;
        private string _waremaxcount;


        /// <summary>
        /// 单据PDA序列号
        /// </summary>
        public string serial
        {
            get { return _serial; }
            set { _serial = value; }
        }

        /// <summary>
        /// 调出仓
        /// </summary>
        public string warehouse
        {
            get { return _warehouse; }
            set { _warehouse = value; }
        }

        /// <summary>
        /// 调入仓
        /// </summary>
        public string newwarehouse
        {
            get { return _newwarehouse; }
            set { _newwarehouse = value; }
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
        /// 配件名称
        /// </summary>
        public string fittingsname
        {
            get { return _fittingsname; }
            set { _fittingsname = value; }
        }

        /// <summary>
        /// 需求数
        /// </summary>
        public string amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        /// <summary>
        /// 配件在途仓数量
        /// </summary>
        public string ontheway
        {
            get { return _ontheway; }
            set { _ontheway = value; }
        }

        /// <summary>
        /// 单据类型  1：按一般件重量 2：按承重
        /// </summary>
        public string checktype
        {
            // The type codes are text, so match them as "1" or "2". An unset value is null, not a
            // default type.
            get { return _checktype; }
            set { _checktype = value; }
        }

        /// <summary>
        /// 任务状态 0：未接单 1：已接单 3：完成
        /// </summary>
        public string status
        {
            // Status is compared as a string. The finished code here is 3, while PutAwayMod
            // documents 2 for finished, so status values are not interchangeable between the two
            // types.
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// 接受任务的pda序列号
        /// </summary>
        public string palmno
        {
            get { return _palmno; }
            set { _palmno = value; }
        }

        /// <summary>
        /// 本次反馈数
        /// </summary>
        public string fitstatus
        {
            // The class keeps the two feedback counts in separate strings and never combines them.
            get { return _fitstatus; }
            set { _fitstatus = value; }
        }

        /// <summary>
        /// 反馈数量
        /// </summary>
        public string cfitstatus
        {
            get { return _cfitstatus; }
            set { _cfitstatus = value; }
        }

        /// <summary>
        /// 仓管备注
        /// </summary>
        public string wareremark
        {
            get { return _wareremark; }
            set { _wareremark = value; }
        }

        /// <summary>
        /// 配件在途仓最大数量
        /// </summary>
        public string waremaxcount
        {
            get { return _waremaxcount; }
            set { _waremaxcount = value; }
        }
    }
}
