using System.Runtime.InteropServices;

namespace Honeywell.DataCollection.Decoding
{
	// symbology masks for individual symbol flags and ranges
	internal struct SymFlagsRangeStruct
	{
		public int structSize ;			// sizeof(SymFlagsRangeStruct)
		public BitMask m_mask ;			// features to configure
		public SymFlags m_flags ;		// flag bits
		public int m_minLength ;			// min symbol length
		public int m_maxLength ;			// max symbol length
		public SymFlagsRangeStruct (int v)
		{
			structSize = Marshal.SizeOf(typeof(SymFlagsRangeStruct)) ;
			m_mask = BitMask.ALL ; 
			m_flags = SymFlags.SYMBOLOGY_ENABLE ;
			m_minLength = -1 ;
			m_maxLength = -1 ;
		}
	}
}
