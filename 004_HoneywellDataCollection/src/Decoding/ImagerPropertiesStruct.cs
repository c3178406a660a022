namespace Honeywell.DataCollection.Decoding
{
	/// <summary>
	/// ImagerPropertiesStruct.cs
	/// 
	/// This is the managed code representation of a structure that is used to get
	/// imager properties.
	/// </summary>
	internal struct ImagerPropertiesStruct
	{
		//  IMPORTANT - the member variables in this struct are declared in the order they are 
		//  declared in the native Pocket PC_2003 code.  It is important that this order is 
		//  not be changed
		public int size;			// size of structure in bytes		
		public int engineid;		// 0=laser 1=twoD 
		public int rows;			// height in pixels
		public int cols;			// width in pixels
		public int bitsperpixel;	// 8 
		public int rotation;		// 0, 90, 180, 270 degrees clock-wise from normal 
		public int xoffset;			// decoder filled 
		public int yoffset;			// decoder filled 
		public int ydepth;			// decoder filled
		
		public ImagerPropertiesStruct(int n)
		{
			size = -1;
			engineid = 1;
			rows = -1;
			cols = -1;
			bitsperpixel = -1;
			rotation = -1;
			xoffset = -1;
			yoffset = -1;
			ydepth = -1;
		}
	}
}
