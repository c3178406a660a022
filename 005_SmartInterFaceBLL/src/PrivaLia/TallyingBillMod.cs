/*
 * Holds one row of bill data for counting as plain string properties that only store and return
 * their values, with no validation or defaults, so each starts as null. CheckStockInfo's
 * CheckStockBill and CheckStockBillPro pass this type to HttpService.GetUrlDataTable as the type
 * argument.
 */
namespace PrivaLia
{
    public class TallyingBillMod
    {
        /// <summary>
        /// This has the same name as the buyno argument of CheckStockInfo.BillDetial and inventory.
        /// </summary>
        private string _buyno;
        public string buyno
        {
            get { return _buyno; }
            set { _buyno = value; }
        }
        private string _accid;
        public string accid
        {
            get { return _accid; }
            set { _accid = value; }
        }
        private string _accname;
        public string accname
        {
            get { return _accname; }
            set { _accname = value; }
        }
        /// <summary>
        /// Because this is a string, any date handling or sorting depends on the text format the
        /// producer used.
        /// </summary>
        private string _inserttime;
        public string inserttime
        {
            get { return _inserttime; }
            set { _inserttime = value; }
        }
        private string _sendway;
        public string sendway
        {
            get { return _sendway; }
            set { _sendway = value; }
        }
        private string _buytype;
        public string buytype
        {
            get { return _buytype; }
            set { _buytype = value; }
        }
        /// <summary>
        /// The status is text, so comparisons must match its exact string form.
        /// </summary>
        private string _status;
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
        private string _inceptserial;
        public string inceptserial
        {
            get { return _inceptserial; }
            set { _inceptserial = value; }
        }
        /// <summary>
        /// Amounts such as longcarriage, shortcarriage, forklifting and manpowercost are all text.
        /// Summing them needs each one parsed, and the caller must handle null or empty values.
        /// </summary>
        private string _longcarriage;
        public string longcarriage
        {
            get { return _longcarriage; }
            set { _longcarriage = value; }
        }
        private string _shortcarriage;
        public string shortcarriage
        {
            get { return _shortcarriage; }
            set { _shortcarriage = value; }
        }
        private string _forklifting;
        public string forklifting
        {
            get { return _forklifting; }
            set { _forklifting = value; }
        }
        private string _manpowercost;
        public string manpowercost
        {
            get { return _manpowercost; }
            set { _manpowercost = value; }
        }
        private string _shsm;
        public string shsm
        {
            get { return _shsm; }
            set { _shsm = value; }
        }
        private string _includecarriage;
        public string includecarriage
        {
            get { return _includecarriage; }
            set { _includecarriage = value; }
        }
        /// <summary>
        /// CheckStockInfo.inventory takes checkedcount as a string and only escapes it, so a value
        /// read from here needs no conversion for that call.
        /// </summary>
        private string _checkedcount;
        public string checkedcount
        {
            get { return _checkedcount; }
            set { _checkedcount = value; }
        }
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
        private string _notarraivedcount;
        public string notarraivedcount
        {
            get { return _notarraivedcount; }
            set { _notarraivedcount = value; }
        }
        private string _warehouse;
        public string warehouse
        {
            get { return _warehouse; }
            set { _warehouse = value; }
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
        /// This matches the buyserial argument of CheckStockInfo.inventory, which also takes it as
        /// a string.
        /// </summary>
        private string _buyserial;
        public string buyserial
        {
            get { return _buyserial; }
            set { _buyserial = value; }
        }
    }
}
