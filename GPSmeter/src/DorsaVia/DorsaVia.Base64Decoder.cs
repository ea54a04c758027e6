using System;

namespace DorsaVia
{
	/// <summary>
	/// Decodes standard base64 (RFC 4648) text into bytes.
	/// </summary>
	public class Base64Decoder
	{
		private char[] mySource;

		/// <summary>
		/// Makes a decoder for the given base64 characters; white space among them is ignored.
		/// </summary>
		public Base64Decoder(char[] source)
		{
			mySource = source;
		}

		/// <summary>
		/// The decoded bytes. Characters that are not valid base64 throw a FormatException.
		/// </summary>
		public byte[] GetDecoded()
		{
			return Convert.FromBase64CharArray(mySource, 0, mySource.Length);
		}
	}
}
