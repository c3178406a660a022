namespace Honeywell.DataCollection.Decoding
{
	/// <summary>
	/// Returns the attributes about the last image taken.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public class LastImageAttributes
	{
		/// <summary> The exposure value. </summary>
		public readonly int Exposure;
		/// <summary> The gain value. </summary>
		public readonly int Gain;
		/// <summary> The illumination clip value. </summary>
		public readonly int IllumClip;
		/// <summary> The illumination max value. </summary>
		public readonly int IllumMax;
		/// <summary> The illumination value. </summary>
		public readonly int IllumValue;
		/// <summary> The size of the smart image. </summary>
		public readonly int Size;
	}
}
