namespace Honeywell.DataCollection.Decoding
{
	/// <summary>
	/// File: ImagerProperties.cs
	/// 
	/// A class for getting the imager properties
	/// </summary>
	/// <remarks>
	/// The imager properties are defined in the following structure in ImagerPropertiesStruct.cs:
	/// <code> 
	/// internal struct ImagerPropertiesStruct
	/// {
	///      public int structSize;			// sizeof(ImagerPropertiesStruct)
	///      public int engineid;				// imager engine id
	///      public int rows;					// number of imager rows
	///      public int cols;					// number of imager columns
	///      public int bitsperpixel;			// number of bits per pixel
	///      public int rotation;				// preferred rotation in degrees
	/// }
	/// </code>
	/// The properties will vary by imager engine ID.  See Imager Engine Driver User Guide for detailed
	/// information on these properties.
	/// </remarks>
	/// <example>
	/// This sample shows the imager properties being loaded into local variables
	/// <code>
	/// int iRows, iCols, iBPP, iRotation , iEngineID;
	/// ImagerProperties ip = new ImagerProperties();
    /// iRows = ip.NumberRows;			// # of rows in the image
    /// iCols = ip.NumberCols;			// # of columns in the image
    /// iBPP = ip.BitsPerPixel;			// Bits per pixel
    /// iRotation = ip.Rotation;		// rotation of image in degrees
    /// iEngineID = ip.EngineID;		// numeric ID of the imager engine in use
    /// </code>
	/// </example>
	public class ImagerProperties
	{
		public readonly int EngineID;
		public readonly int NumberRows;
		public readonly int NumberCols;
		public readonly int BitsPerPixel;
		public readonly int Rotation;
		public ImagerProperties()
		{
			ImagerPropertiesStruct IP = new ImagerPropertiesStruct(0);
			DecodeDefs.decGetImagerProperties(ref IP);
			EngineID = IP.engineid;
			NumberRows = IP.rows;
			NumberCols = IP.cols;
			BitsPerPixel = IP.bitsperpixel;
			Rotation = IP.rotation;
		}
	}
}
