/*
 * Carries one dispatch check record as eighteen string properties, each a straight pass-through to
 * its private field. No property validates or converts a value, and none relates one value to
 * another. Any rule about batches, boxes, vehicles or counts must therefore be kept by the code
 * that fills or reads the object.
 */
namespace PrivaLia
{
    /// <summary>
    /// 复核信息
    /// </summary>
    public class CheckPudInfoMod
    {

        #region 属性
        /// <summary>
        /// All fields default to null. Even values that read as flags or counts, such as
        /// isaddbatch, packages and scancount, are strings, so callers comparing them must agree on
        /// the exact text and parse any numbers themselves.
        /// </summary>
        private string _sendbatchno;
        private string _sender2;
        private string _loginname;
        private string _vehicleNum;
        private string _sendtime;
        private string _sendmodel;
        private string _dataname;
        private string _carmodel;
        /// <summary>
        /// unitesendboxserial and sendboxserial are stored independently; setting one never changes
        /// or checks the other.
        /// </summary>
        private string _unitesendboxserial;
        private string _sendboxserial;
        private string _packages;
        private string _isaddbatch;
        /// <summary>
        /// transerial and transportserial are likewise two separate fields, and nothing keeps them
        /// in step.
        /// </summary>
        private string _transerial;
        private string _transportserial;
        private string _delivermodality;
        private string _packboxno;
        private string _scancount;
        private string _accname;

        public string sendbatchno
        {
            get { return _sendbatchno; }
            set { _sendbatchno = value; }
        }
        public string sender2
        {
            get { return _sender2; }
            set { _sender2 = value; }
        }
        public string loginname
        {
            get { return _loginname; }
            set { _loginname = value; }
        }
        public string vehicleNum
        {
            get { return _vehicleNum; }
            set { _vehicleNum = value; }
        }
        public string sendtime
        {
            get { return _sendtime; }
            set { _sendtime = value; }
        }
        public string sendmodel
        {
            get { return _sendmodel; }
            set { _sendmodel = value; }
        }
        public string dataname
        {
            get { return _dataname; }
            set { _dataname = value; }
        }
        public string carmodel
        {
            get { return _carmodel; }
            set { _carmodel = value; }
        }
        public string unitesendboxserial
        {
            get { return _unitesendboxserial; }
            set { _unitesendboxserial = value; }
        }
        public string sendboxserial
        {
            get { return _sendboxserial; }
            set { _sendboxserial = value; }
        }
        public string packages
        {
            get { return _packages; }
            set { _packages = value; }
        }
        /// <summary>
        /// isaddbatch is text rather than bool, so values such as "true", "1" or an empty string
        /// all pass through unchanged, and their meaning is left to the caller.
        /// </summary>
        public string isaddbatch
        {
            get { return _isaddbatch; }
            set { _isaddbatch = value; }
        }
        public string transerial
        {
            get { return _transerial; }
            set { _transerial = value; }
        }
        public string transportserial
        {
            get { return _transportserial; }
            set { _transportserial = value; }
        }
        public string delivermodality
        {
            get { return _delivermodality; }
            set { _delivermodality = value; }
        }
        public string packboxno
        {
            get { return _packboxno; }
            set { _packboxno = value; }
        }
        /// <summary>
        /// scancount holds whatever text was assigned; nothing here increments it per scan or
        /// compares it with packages.
        /// </summary>
        public string scancount
        {
            get { return _scancount; }
            set { _scancount = value; }
        }
        public string accname
        {
            get { return _accname; }
            set { _accname = value; }
        }
        #endregion
    }
}
