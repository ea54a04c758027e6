using System;

namespace DorsaVia
{
	/// <summary>
	/// Encodes bytes as standard base64 (RFC 4648) text.
	/// </summary>
	public class Base64Encoder
	{
		private byte[] mySource;

		/// <summary>
		/// Makes an encoder for the given bytes.
		/// </summary>
		public Base64Encoder(byte[] source)
		{
			mySource = source;
		}

		/// <summary>
		/// The bytes as base64 characters, without line breaks.
		/// </summary>
		public char[] GetEncoded()
		{
			return Convert.ToBase64String(mySource).ToCharArray();
		}
	}
}
