/*
 * Holds one shelving bill as a flat set of string properties. Each property reads and writes its
 * private field directly, with no checks or conversion, so other code fills and reads the object
 * as a plain data carrier.
 */
namespace PrivaLia
{
    /// <summary>
    /// 上架单号
    /// </summary>
    public class StockUpBillnoMod
    {
        #region 属性
        /// <summary>
        /// Every field is a string and starts as null until it is set, counts and times included.
        /// Nothing here parses or formats billcount, billsum or inserttime, so callers convert them
        /// and handle null themselves.
        /// </summary>
        private string _billno;
        private string _dealloginid;
        private string _stocktype;
        private string _inserttime;
        private string _billcount;
        private string _ejecting;
        private string _accname;
        private string _delivermodality;
        private string _billsum;
        private string _remark;
        private string _ergent;
        private string _allocation;

        /// <summary>
        /// Setting a property stores exactly what is given, including null or an empty string.
        /// </summary>
        public string billno
        {
            get {return _billno;}
            set { _billno = value;}
        }
        public string dealloginid
        {
            get { return _dealloginid; }
            set { _dealloginid = value; }
        }
        public string stocktype
        {
            get { return _stocktype; }
            set { _stocktype = value; }
        }
        public string inserttime
        {
            get { return _inserttime; }
            set { _inserttime = value; }
        }
        public string billcount
        {
            get { return _billcount; }
            set { _billcount = value; }
        }
        public string ejecting
        {
            get { return _ejecting; }
            set { _ejecting = value; }
        }
        public string accname
        {
            get { return _accname; }
            set { _accname = value; }
        }
        public string delivermodality
        {
            get { return _delivermodality; }
            set { _delivermodality = value; }
        }


        /// <summary>
        /// billsum and billcount are separate free-text fields; nothing computes one from the other
        /// or checks that they agree.
        /// </summary>
        public string billsum
        {
            get { return _billsum; }
            set { _billsum = value; }
        }
        public string remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        public string ergent
        {
            get { return _ergent; }
            set { _ergent = value; }
        }
        public string allocation
        {
            get { return _allocation; }
            set { _allocation = value; }
        }
        #endregion
    }
}
