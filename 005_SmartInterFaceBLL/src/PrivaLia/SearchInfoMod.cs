/*
 * Carries one part lookup result as strings: stock amount and unit, warehouse and shelf position,
 * check, increase, decrease and change times, the PDA and user, and the limit and exception
 * counts. Each property wraps its private field directly, so values pass through unchanged and
 * read as null until assigned. There are no numeric or date types, so callers comparing wareamount
 * against fitcount, overcount or similar limits must parse the text themselves.
 */
namespace PrivaLia
{
    /// <summary>
    /// 配件查询管理
    /// </summary>
    public class SearchInfoMod
    {
        /// <summary>
        /// Countunite is the only field here that starts with a capital letter, and mapping by
        /// property name, as in JsonDal.GetList, uses that spelling.
        /// </summary>
        private string _Countunite;
        private string _warekey;
        private string _wareamount;
        private string _carmodel;
        private string _checktime;
        private string _decrease;
        private string _fittingscoding;
        private string _fittingsname;
        private string _increase;
        private string _lastchangetime;
        private string _warehouse;
        private string _ind1;
        private string _ind2;
        private string _palmno;
        private string _status;
        private string _loginname;
        private string _regtime;
        private string _wareposition;
        private string _fitcount;
        private string _fitamount;
        private string _overcount;
        private string _execptioncount;

        /// <summary>
        /// 在途仓配件单位
        /// </summary>
        public string Countunite
        {
            get { return _Countunite; }
            set { _Countunite = value; }
        }

        /// <summary>
        /// 配件类型  1：按一般件重量 2：按承重
        /// </summary>
        public string warekey
        {
            // Holds the part type code as text, so compare it with "1" or "2".
            get { return _warekey; }
            set { _warekey = value; }
        }

        /// <summary>
        /// 配件数量
        /// </summary>
        public string wareamount
        {
            get { return _wareamount; }
            set { _wareamount = value; }
        }

        /// <summary>
        /// 车型
        /// </summary>
        public string carmodel
        {
            get { return _carmodel; }
            set { _carmodel = value; }
        }

        /// <summary>
        /// 最后检测时间
        /// </summary>
        public string checktime
        {
            // The time fields store text exactly as given, with no format or time zone applied.
            get { return _checktime; }
            set { _checktime = value; }
        }

        /// <summary>
        /// 最后减库时间
        /// </summary>
        public string decrease
        {
            get { return _decrease; }
            set { _decrease = value; }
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
        /// 最后入库时间
        /// </summary>
        public string increase
        {
            get { return _increase; }
            set { _increase = value; }
        }

        /// <summary>
        /// 最后变更时间
        /// </summary>
        public string lastchangetime
        {
            get { return _lastchangetime; }
            set { _lastchangetime = value; }
        }

        /// <summary>
        /// 仓库名称
        /// </summary>
        public string warehouse
        {
            get { return _warehouse; }
            set { _warehouse = value; }
        }

        /// <summary>
        /// 备用
        /// </summary>
        public string ind1
        {
            // The class gives ind1 and ind2 no fixed meaning; whatever a caller assigns is
            // returned unchanged.
            get { return _ind1; }
            set { _ind1 = value; }
        }

        /// <summary>
        /// 备用
        /// </summary>
        public string ind2
        {
            get { return _ind2; }
            set { _ind2 = value; }
        }

        /// <summary>
        /// PDA序列号
        /// </summary>
        public string palmno
        {
            get { return _palmno; }
            set { _palmno = value; }
        }

        /// <summary>
        /// 任务状态 0：未接受 2：已接受 3：完成
        /// </summary>
        public string status
        {
            // Status text uses 0, 2 and 3, so accepted is 2 here but 1 in CheckWarehouseMod and
            // PutAwayMod. Checks written for one class do not carry over to the other.
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// 登录人
        /// </summary>
        public string loginname
        {
            get { return _loginname; }
            set { _loginname = value; }
        }

        /// <summary>
        /// 登记时间
        /// </summary>
        public string regtime
        {
            get { return _regtime; }
            set { _regtime = value; }
        }

        /// <summary>
        /// 库位
        /// </summary>
        public string wareposition
        {
            get { return _wareposition; }
            set { _wareposition = value; }
        }

        /// <summary>
        /// 申请上限数
        /// </summary>
        public string fitcount
        {
            // fitcount, fitamount, overcount and execptioncount are separate strings. None is
            // derived from the others or from wareamount inside this class.
            get { return _fitcount; }
            set { _fitcount = value; }
        }

        /// <summary>
        /// 超过POS下次限额
        /// </summary>
        public string fitamount
        {
            get { return _fitamount; }
            set { _fitamount = value; }
        }

        /// <summary>
        /// 超过库存数量
        /// </summary>
        public string overcount
        {
            get { return _overcount; }
            set { _overcount = value; }
        }

        /// <summary>
        /// 在POS下次限额异常数量
        /// </summary>
        public string execptioncount
        {
            get { return _execptioncount; }
            set { _execptioncount = value; }
        }
    }
}
