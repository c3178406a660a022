using System;
using Honeywell.DataCollection.WinCE.Common;

namespace Honeywell.DataCollection.Decoding
{
	/// <summary>
	/// This class supports the internal exception mechanism of the DecodingLibrary.
	/// This class is derived from the Exception class; arguments
	/// of class Result are passed to this class instances to provide error messages regarding
	/// decoding.
	/// </summary>
	public class DecodeException : Exception
	{
		private Result m_result = Result.RESULT_INITIALIZE;

		// constructor with string from the dll
		internal DecodeException(Result decResult) : base (DecResultToString(decResult))
		{
			m_result = decResult;
		}

		internal DecodeException(Result decResult, string message) : base(message)
		{
			m_result = decResult;
		}

		private static string DecResultToString(Result res)
		{
			char[] buff = new char[128];
			string strRes = "RESULT_INITIALIZE";
			DecodeDefs.decGetErrorMessage(buff, res);
			strRes = new string(buff);
			return(strRes.Substring(0, strRes.IndexOf('\0')));
		}

		//This property makes it possible to access the Result code of the exception.
		//(read-only)
		public Result ResultCode
		{
			get{
				return m_result;
			}
		}
	}
}
