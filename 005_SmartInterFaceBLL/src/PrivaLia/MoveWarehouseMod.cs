/*
 * Holds one stock-count row for a part as string properties with no logic of their own. Each
 * getter and setter only reads or writes its private field, so nothing is checked, converted or
 * defaulted, and every value starts as null. Counts, times and status codes are all text, so
 * callers must parse and format them, and two rows can only be compared by the strings they hold.
 */
namespace PrivaLia
{
    public class MoveWarehouseMod
    {
        private string _serial;
        public string serial
        {
            get { return _serial; }
            set { _serial = value; }
        }
        /// <summary>
        /// 库房号
        /// </summary>
        private string _warehouse;
        public string warehouse
        {
            get { return _warehouse; }
            set { _warehouse = value; }
        }
        /// <summary>
        /// 配件号
        /// </summary>
        private string _fittingscoding;
        public string fittingscoding
        {
            get { return _fittingscoding; }
            set { _fittingscoding = value; }
        }
        private string _fittingsname;
        public string fittingsname
        {
            get { return _fittingsname; }
            set { _fittingsname = value; }
        }
        /// <summary>
        /// 盘单号
        /// </summary>
        private string _palmno;
        public string palmno
        {
            get { return _palmno; }
            set { _palmno = value; }
        }
        /// <summary>
        /// Like every count in this type, this is kept as text. A value such as "12" must be parsed
        /// before any arithmetic, and an empty or non-numeric string is stored without complaint.
        /// </summary>
        private string _fitcount;
        public string fitcount
        {
            get { return _fitcount; }
            set { _fitcount = value; }
        }
        private string _pdcount;
        public string pdcount
        {
            get { return _pdcount; }
            set { _pdcount = value; }
        }
        private string _status;
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
        private string _remark;
        public string remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        private string _remarktype;
        public string remarktype
        {
            get { return _remarktype; }
            set { _remarktype = value; }
        }
        /// <summary>
        /// 0–正常盘点入库-1-取消盘点入库-2-取消盘点出库	
        /// </summary>
        private string _fitstatus;
        /// <summary>
        /// The status codes are held as text, so matching code 0 means comparing with the string
        /// "0". Null or empty is simply another value here.
        /// </summary>
        public string fitstatus
        {
            get { return _fitstatus; }
            set { _fitstatus = value; }
        }
        /// <summary>
        /// 盘点是否新增数据
        /// </summary>
        private string _addnew;
        public string addnew
        {
            get { return _addnew; }
            set { _addnew = value; }
        }
        private string _loginid;
        public string loginid
        {
            get { return _loginid; }
            set { _loginid = value; }
        }
        private string _pdtime;
        public string pdtime
        {
            get { return _pdtime; }
            set { _pdtime = value; }
        }
        private string _pdtype;
        public string pdtype
        {
            get { return _pdtype; }
            set { _pdtype = value; }
        }
        /// <summary>
        /// 拒收理由
        /// </summary>
        private string _refuseremark;
        public string refuseremark
        {
            get { return _refuseremark; }
            set { _refuseremark = value; }
        }
        /// <summary>
        /// 移入库房
        /// </summary>
        private string _movewarehouse;
        public string movewarehouse
        {
            get { return _movewarehouse; }
            set { _movewarehouse = value; }
        }

        /// <summary>
        /// This limit is stored as text, so any check against it needs parsing first, and null
        /// means no value was set.
        /// </summary>
        private string _wareamount;
        /// <summary>
        /// 最大库存
        /// </summary>
        public string wareamount
        {
            get { return _wareamount; }
            set { _wareamount = value; }
        }

        private string _carmodel;
        /// <summary>
        /// 车型
        /// </summary>
        public string carmodel
        {
            get { return _carmodel; }
            set { _carmodel = value; }
        }

        /// <summary>
        /// Comparing this with a tag's time as strings gives the right order only when both use the
        /// same zero-padded, largest-unit-first format, and nothing here enforces that format.
        /// </summary>
        private string _checktime;
        /// <summary>
        /// 盘单盘点时间，用此时间与标签里的盘点时间对比
        /// </summary>
        public string checktime
        {
            get { return _checktime; }
            set { _checktime = value; }
        }

        /// <summary>
        /// Decrease and increase are separate fields, so one row can carry both at once, each as an
        /// unparsed string.
        /// </summary>
        private string _decrease;
        /// <summary>
        /// 减少数量
        /// </summary>
        public string decrease
        {
            get { return _decrease; }
            set { _decrease = value; }
        }

        private string _increase;
        /// <summary>
        /// 增加数量
        /// </summary>
        public string increase
        {
            get { return _increase; }
            set { _increase = value; }
        }

        /// <summary>
        /// No format is enforced here, so whoever sets this fixes the text form that later
        /// comparisons rely on.
        /// </summary>
        private string _lastchangetime;
        /// <summary>
        /// 修改库房后盘点单表中的增加减少数量的最后变动时间
        /// </summary>
        public string lastchangetime
        {
            get { return _lastchangetime; }
            set { _lastchangetime = value; }
        }

        private string _newwarehouse;
        /// <summary>
        /// 新所属库房
        /// </summary>
        public string newwarehouse
        {
            get { return _newwarehouse; }
            set { _newwarehouse = value; }
        }

        /// <summary>
        /// This is a string, not a bool, so any on/off check depends on the exact text the caller
        /// compares it with.
        /// </summary>
        private string _isMovePointShowNum;
        public string isMovePointShowNum
        {
            get { return _isMovePointShowNum; }
            set { _isMovePointShowNum = value; }
        }
    }
}
