/*
 * Carries task counts reported to a PDA for outbound, stocktaking, inbound, agent parts, warehouse
 * transfer, special parts and distribution. For each category it holds one task total and one
 * count of new change requests. All fourteen values are strings behind plain accessors, so a count
 * arrives as whatever text was set, or null if it was not set. GetTaskInfo.GetTaskCount passes
 * this type as the type argument of HttpService.GetUrlDataTable.
 */
namespace PrivaLia
{
    /// <summary>
    /// 查看订单任务
    /// </summary>
    public class TaskCountMod
    {

        /// <summary>
        /// The fields pair up as new-request count and task total for each category. The
        /// distribution pair is declared last.
        /// </summary>
        private string _newddcount;
        private string _newpdcount;
        private string _newstockcount;
        private string _newonsalecount;
        private string _newchangewarecount;
        private string _accheckwarehousenew;
        private string _ddcount;
        private string _pdcount;
        private string _stockcount;
        private string _onsalecount;
        private string _changewarecount;
        private string _accheckwarehouseall;
        private string _assistcount;
        private string _newassitcount;


        /// <summary>
        /// 出库改请求
        /// </summary>
        public string newddcount
        {
            // To total a category, parse the new-request and task strings before adding them.
            // Concatenating the strings gives text such as "23" for "2" and "3".
            get { return _newddcount; }
            set { _newddcount = value; }
        }

        /// <summary>
        /// 订单-盘点改请求(未使用)
        /// </summary>
        public string newpdcount
        {
            // The stocktaking pair is still declared, so removing it would change the set of
            // property names this type exposes.
            get { return _newpdcount; }
            set { _newpdcount = value; }
        }

        /// <summary>
        /// 入库改请求
        /// </summary>
        public string newstockcount
        {
            get { return _newstockcount; }
            set { _newstockcount = value; }
        }

        /// <summary>
        /// 代理件改请求
        /// </summary>
        public string newonsalecount
        {
            get { return _newonsalecount; }
            set { _newonsalecount = value; }
        }

        /// <summary>
        /// 调库改请求
        /// </summary>
        public string newchangewarecount
        {
            get { return _newchangewarecount; }
            set { _newchangewarecount = value; }
        }

        /// <summary>
        /// 特殊件改请求
        /// </summary>
        public string accheckwarehousenew
        {
            get { return _accheckwarehousenew; }
            set { _accheckwarehousenew = value; }
        }

        /// <summary>
        /// 出库任务
        /// </summary>
        public string ddcount
        {
            get { return _ddcount; }
            set { _ddcount = value; }
        }

        /// <summary>
        /// 订单-盘点任务(未使用)
        /// </summary>
        public string pdcount
        {
            get { return _pdcount; }
            set { _pdcount = value; }
        }

        /// <summary>
        ///入库任务
        /// </summary>
        public string stockcount
        {
            get { return _stockcount; }
            set { _stockcount = value; }
        }

        /// <summary>
        /// 代理件任务
        /// </summary>
        public string onsalecount
        {
            get { return _onsalecount; }
            set { _onsalecount = value; }
        }

        /// <summary>
        /// 调库任务
        /// </summary>
        public string changewarecount
        {
            get { return _changewarecount; }
            set { _changewarecount = value; }
        }

        /// <summary>
        /// 特殊件任务
        /// </summary>
        public string accheckwarehouseall
        {
            // The special-part counts break the naming pattern: accheckwarehousenew is the request
            // count and accheckwarehouseall is the task total.
            get { return _accheckwarehouseall; }
            set { _accheckwarehouseall = value; }
        }

        /// <summary>
        /// 配货任务
        /// </summary>
        public string assistcount
        {
            get { return _assistcount; }
            set { _assistcount = value; }
        }

        /// <summary>
        /// 配货改请求
        /// </summary>
        public string newassitcount
        {
            get { return _newassitcount; }
            set { _newassitcount = value; }
        }

    }
}
