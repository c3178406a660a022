/*
 * Defines two string-only data holders. warehouseFitMod is a small record of a part's code, name,
 * car model, in-transit warehouse and the quantity already there. StockUpMod is a wide record for
 * bill lines across stocktaking, transfer, inbound and outbound confirmations. Both wrap every
 * value in a private field behind a plain getter and setter, with no conversion or validation, so
 * counts, flags and times are text and read as null until set.
 * BillStockInfo.GetTakeBillandStockData passes StockUpMod as the type argument to
 * HttpService.GetUrlDataTable for its detail table, and since every property is a public string,
 * JsonDal.GetList can fill either class from a DataTable by column name.
 */
namespace PrivaLia
{
    /// <summary>
    /// 揽收入在途仓
    /// </summary>
    public class warehouseFitMod
    {
        /// <summary>
        /// These five fields carry only identification and a current quantity, so comparing
        /// wareamount with a requested amount requires parsing it first.
        /// </summary>
        private string _fittingscoding;
        private string _fittingsname;
        private string _wareamount;
        private string _carmodel;
        private string _newwarehouse;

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
        /// 此配件在在途仓中已有的总数量
        /// </summary>
        public string wareamount
        {
            // wareamount is text, so "10" sorts before "9" when compared as strings. Convert it to
            // a number before ordering or summing.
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
        /// 配件所配的在途仓
        /// </summary>
        public string newwarehouse
        {
            get { return _newwarehouse; }
            set { _newwarehouse = value; }
        }
    }

    /// <summary>
    /// 1、初盘单详细 2、快速盘点 3、衣柜入库 4、调入单确认 5、调出单确认 6、入库单确认 7、出库单确认(无单据)
    /// </summary>
    public class StockUpMod
    {
        /// <summary>
        /// Each StockUpMod backing field is read and written only by the property of the same name
        /// without the underscore.
        /// </summary>
        private string _billno;
        private string _stocktype;
        private string _fittingscoding;
        private string _sells;
        private string _stockcounts;
        private string _stockedcounts;
        private string _warehouse;
        private string _agent;
        private string _depidw;
        private string _fittingsname;
        private string _carmodel;
        private string _unit;
        private string _carseries;
        private string _wareposition;
        private string _lasttime;
        private string _targetdep;
        private string _targetwarehouse;
        private string _canremark;
        private string _wareremark;
        private string _stocker;
        private string _deliveryer;
        private string _ejectedcount;
        private string _ergent;
        private string _fitstatus;
        private string _finish;
        private string _palmno;
        private string _dealtype;
        private string _loginid;
        private string _dealcount;
        private string _serial;
        private string _biller;
        private string _practicality;
        private string _ergentint;
        private string _pdaaccepttime;
        private string _deliverylocation;
        private string _brandclassname;
        private string _oemcode;
        private string _factoryclass;
        private string _delivermodalityName;
        private string _payplacename;
        private string _accname;
        private string _loginname;
        private string _remark;
        private string _sendware;
        private string _fitImgCount;



        /// <summary>
        /// 出/入库单单号
        /// </summary>
        public string billno
        {
            get { return _billno; }
            set { _billno = value; }
        }

        /// <summary>
        /// 单类型1:入库 2:出库 3:揽收入库 4:预约入库
        /// </summary>
        public string stocktype
        {
            // stocktype and dealtype are separate code sets with overlapping labels (both include
            // collection inbound). Decide which one a feature tests rather than assuming they
            // agree.
            get { return _stocktype; }
            set { _stocktype = value; }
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
        /// 销售件号
        /// </summary>
        public string sells
        {
            // sells is a part number separate from fittingscoding and oemcode, and the class keeps
            // all three without linking them.
            get { return _sells; }
            set { _sells = value; }
        }

        /// <summary>
        /// 需求数量
        /// </summary>
        public string stockcounts
        {
            // Nothing here checks that the feedback in stockedcounts stays within the demand in
            // stockcounts. A caller comparing them must parse both, for example "5" and "3" give 2
            // outstanding.
            get { return _stockcounts; }
            set { _stockcounts = value; }
        }

        /// <summary>
        /// 反馈数量
        /// </summary>
        public string stockedcounts
        {
            get { return _stockedcounts; }
            set { _stockedcounts = value; }
        }

        /// <summary>
        /// 仓库
        /// </summary>
        public string warehouse
        {
            get { return _warehouse; }
            set { _warehouse = value; }
        }

        /// <summary>
        /// 厂家id
        /// </summary>
        public string agent
        {
            // agent is a manufacturer id and factoryclass holds the manufacturer name. Both are
            // independent strings and may disagree.
            get { return _agent; }
            set { _agent = value; }
        }

        /// <summary>
        /// 地区
        /// </summary>
        public string depidw
        {
            get { return _depidw; }
            set { _depidw = value; }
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
        /// 车型
        /// </summary>
        public string carmodel
        {
            get { return _carmodel; }
            set { _carmodel = value; }
        }

        /// <summary>
        /// 单位
        /// </summary>
        public string unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// 车系
        /// </summary>
        public string carseries
        {
            get { return _carseries; }
            set { _carseries = value; }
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
        /// 最后操作时间
        /// </summary>
        public string lasttime
        {
            get { return _lasttime; }
            set { _lasttime = value; }
        }

        /// <summary>
        /// 调入地
        /// </summary>
        public string targetdep
        {
            get { return _targetdep; }
            set { _targetdep = value; }
        }

        /// <summary>
        /// 调入仓
        /// </summary>
        public string targetwarehouse
        {
            get { return _targetwarehouse; }
            set { _targetwarehouse = value; }
        }

        /// <summary>
        /// 配件备注
        /// </summary>
        public string canremark
        {
            get { return _canremark; }
            set { _canremark = value; }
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
        /// 仓管员/库管员
        /// </summary>
        public string stocker
        {
            get { return _stocker; }
            set { _stocker = value; }
        }

        /// <summary>
        /// 物流员/送件员
        /// </summary>
        public string deliveryer
        {
            get { return _deliveryer; }
            set { _deliveryer = value; }
        }

        /// <summary>
        /// 箱数
        /// </summary>
        public string ejectedcount
        {
            // ejectedcount is a box count, not a part quantity, so it is not comparable with
            // stockcounts or dealcount.
            get { return _ejectedcount; }
            set { _ejectedcount = value; }
        }

        /// <summary>
        /// 是否加急
        /// </summary>
        public string ergent
        {
            // ergent and ergentint both hold an urgency value as text. The class does not keep
            // them consistent, so setting one leaves the other unchanged.
            get { return _ergent; }
            set { _ergent = value; }
        }

        /// <summary>
        /// 特殊标识
        /// </summary>
        public string fitstatus
        {
            // fitstatus here is a special marker, which differs from the fitstatus properties of
            // CheckWarehouseMod and PutAwayMod, so map it by class.
            get { return _fitstatus; }
            set { _fitstatus = value; }
        }

        /// <summary>
        /// 完成
        /// </summary>
        public string finish
        {
            // finish has no documented codes and the class assigns no default, so an unset value
            // reads as null.
            get { return _finish; }
            set { _finish = value; }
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
        /// 单据类型 1 外返 2 揽收入库 3 入库（入单后热搜订货) 4 入（出）未质检件入库 5 返调入 6 换货出库 7 在途入库 8 调出（返厂） 9 出未质检件出库
        /// </summary>
        public string dealtype
        {
            // The dealtype codes run from 1 to 9 as text, and a value outside that range is stored
            // without complaint.
            get { return _dealtype; }
            set { _dealtype = value; }
        }

        /// <summary>
        /// 工号
        /// </summary>
        public string loginid
        {
            // loginid holds the operator's work number and loginname a display name; nothing here
            // keeps them matched.
            get { return _loginid; }
            set { _loginid = value; }
        }

        /// <summary>
        /// 反馈数量
        /// </summary>
        public string dealcount
        {
            // dealcount and stockedcounts both describe feedback, but this class treats them as
            // unrelated strings, so updating one does not update the other.
            get { return _dealcount; }
            set { _dealcount = value; }
        }

        /// <summary>
        /// 序列号
        /// </summary>
        public string serial
        {
            // BillStockInfo.UpdataStockCount and SaveStockUp each take a serial string as a query
            // parameter next to the counts.
            get { return _serial; }
            set { _serial = value; }
        }

        /// <summary>
        /// 检品员/审核员/发件单据制作人
        /// </summary>
        public string biller
        {
            get { return _biller; }
            set { _biller = value; }
        }

        /// <summary>
        /// 管道支持辅助单位
        /// </summary>
        public string practicality
        {
            // practicality holds an auxiliary unit as text and is not converted against unit; any
            // conversion between the two happens outside this class.
            get { return _practicality; }
            set { _practicality = value; }
        }

        /// <summary>
        /// 加急
        /// </summary>
        public string ergentint
        {
            get { return _ergentint; }
            set { _ergentint = value; }
        }

        /// <summary>
        /// 接受时间
        /// </summary>
        public string pdaaccepttime
        {
            // Times such as pdaaccepttime and lasttime are plain text, with no format or time zone
            // applied here.
            get { return _pdaaccepttime; }
            set { _pdaaccepttime = value; }
        }

        /// <summary>
        /// 发货地
        /// </summary>
        public string deliverylocation
        {
            get { return _deliverylocation; }
            set { _deliverylocation = value; }
        }

        /// <summary>
        /// 品牌类别
        /// </summary>
        public string brandclassname
        {
            get { return _brandclassname; }
            set { _brandclassname = value; }
        }

        /// <summary>
        /// oem编码
        /// </summary>
        public string oemcode
        {
            get { return _oemcode; }
            set { _oemcode = value; }
        }

        /// <summary>
        /// 厂家名称
        /// </summary>
        public string factoryclass
        {
            get { return _factoryclass; }
            set { _factoryclass = value; }
        }

        /// <summary>
        /// 提货方式名称
        /// </summary>
        public string delivermodalityName
        {
            get { return _delivermodalityName; }
            set { _delivermodalityName = value; }
        }

        /// <summary>
        /// 起运城市
        /// </summary>
        public string payplacename
        {
            get { return _payplacename; }
            set { _payplacename = value; }
        }

        /// <summary>
        /// 发货城市/起运点
        /// </summary>
        public string accname
        {
            get { return _accname; }
            set { _accname = value; }
        }

        /// <summary>
        /// 操作人名称
        /// </summary>
        public string loginname
        {
            get { return _loginname; }
            set { _loginname = value; }
        }

        /// <summary>
        /// 单备注
        /// </summary>
        public string remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// 发送仓
        /// </summary>
        public string sendware
        {
            // sendware sits beside warehouse and targetwarehouse, but the class does not relate
            // the three, so a transfer line needs each set by the caller.
            get { return _sendware; }
            set { _sendware = value; }
        }

        /// <summary>
        /// 图片个数
        /// </summary>
        public string fitImgCount
        {
            // fitImgCount is the only camel-cased name in this class, and mapping by property
            // name, as in JsonDal.GetList, uses this spelling.
            get { return _fitImgCount; }
            set { _fitImgCount = value; }
        }
    }
}
