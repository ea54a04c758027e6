// Stands in for OpenNETCF.Phone.Sms (OpenNETCF.Phone.dll), which sent text messages through the
// phone. This machine has no phone: each message sent is written, with its receiver, to a file in the
// outbox folder beside the program.

namespace OpenNETCF.Phone.Sms
{
	/// <summary>
	/// What an <see cref="Sms"/> session is opened for.
	/// </summary>
	public enum SmsMode
	{
		/// <summary>Sending messages.</summary>
		Send
	}

	/// <summary>
	/// How the address of a receiver is written.
	/// </summary>
	public enum AddressType
	{
		/// <summary>A full international number.</summary>
		International
	}

	/// <summary>
	/// The phone number of a receiver.
	/// </summary>
	public class SmsAddress
	{
		/// <summary>
		/// Creates the address <paramref name="address"/> of type <paramref name="type"/>.
		/// </summary>
		public SmsAddress(string address, AddressType type)
		{
			Address = address;
		}

		/// <summary>
		/// The phone number.
		/// </summary>
		public string Address { get; }
	}

	/// <summary>
	/// A session with the phone's text message service.
	/// </summary>
	public class Sms : System.IDisposable
	{
		/// <summary>
		/// Opens a session for <paramref name="mode"/>.
		/// </summary>
		public Sms(SmsMode mode)
		{
		}

		/// <summary>
		/// Sends <paramref name="text"/> to <paramref name="address"/>: writes both to a new file
		/// <c>sms_&lt;time&gt;.txt</c> in the outbox folder beside the program.
		/// </summary>
		public void SendMessage(SmsAddress address, string text)
		{
			Stubs.Outbox.Write("sms", "To: " + address.Address + "\n\n" + text + "\n");
		}

		/// <summary>
		/// Closes the session.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
