namespace PrivaLia
{
	/// <summary>
	/// 入库扫描明细
	/// </summary>
	public class TallyingBillDetailMod
	{
		private string _checkedcount;
		private string _fittingscoding;
		private string _fittingsname;
		private string _notarraivedcount;
		private string _warehouse;
		private string _carmodel;
		private string _buyno;
		private string _buyserial;

		/// <summary>
		/// 已点收数量
		/// </summary>
		public string checkedcount
		{
			get{ return _checkedcount;}
			set{ _checkedcount = value;}
		}

		/// <summary>
		/// 配件编号
		/// </summary>
		public string fittingscoding
		{
			get{ return _fittingscoding;}
			set{ _fittingscoding = value;}
		}

		/// <summary>
		/// 配件名称
		/// </summary>
		public string fittingsname
		{
			get{ return _fittingsname;}
			set{ _fittingsname = value;}
		}

		/// <summary>
		/// 未点收数量
		/// </summary>
		public string notarraivedcount
		{
			get{ return _notarraivedcount;}
			set{ _notarraivedcount = value;}
		}

		/// <summary>
		/// 仓库
		/// </summary>
		public string warehouse
		{
			get{ return _warehouse;}
			set{ _warehouse = value;}
		}

		/// <summary>
		/// 车型
		/// </summary>
		public string carmodel
		{
			get{ return _carmodel;}
			set{ _carmodel = value;}
		}

		/// <summary>
		/// 最小订单号
		/// </summary>
		public string buyno
		{
			get{ return _buyno;}
			set{ _buyno = value;}
		}

		/// <summary>
		/// 订单序列
		/// </summary>
		public string buyserial
		{
			get{ return _buyserial;}
			set{ _buyserial = value;}
		}

	}
}
