/*
 * Holds one name and one value as two string properties that store whatever is set, null included.
 */
namespace PrivaLia
{
	/// <summary>
    /// pub_datacontent 
	/// </summary>
	public  class pub_datacontentMod
	{		
		private string _dataname;
		public  string dataname
		{
 			get { return _dataname; }
			set { _dataname = value; }
		}		
       
        private string _datavalue;
		public  string datavalue
		{
            get { return _datavalue; }
            set { _datavalue = value; }

		}		

	}
}
