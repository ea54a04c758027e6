// Stands in for InTheHand.WindowsMobile.PocketOutlook (InTheHand.WindowsMobile.PocketOutlook.dll), the
// device's Pocket Outlook: its contacts and e-mail accounts. This machine has no Outlook data and no
// mail server: there are no contacts and one e-mail account, "Outbox", whose Send writes the account,
// the receivers, the subject and the body to a file in the outbox folder beside the program.
using System;
using System.Collections.Generic;

namespace InTheHand.WindowsMobile.PocketOutlook
{
	/// <summary>
	/// A session with Pocket Outlook.
	/// </summary>
	public class OutlookSession : IDisposable
	{
		/// <summary>
		/// The contacts folder.
		/// </summary>
		public ContactFolder Contacts
		{
			get { return new ContactFolder(); }
		}

		/// <summary>
		/// The configured e-mail accounts.
		/// </summary>
		public EmailAccountCollection EmailAccounts
		{
			get { return new EmailAccountCollection(); }
		}

		/// <summary>
		/// Closes the session.
		/// </summary>
		public void Dispose()
		{
		}
	}

	/// <summary>
	/// The contacts folder: empty here.
	/// </summary>
	public class ContactFolder : IDisposable
	{
		/// <summary>
		/// The contacts in the folder.
		/// </summary>
		public ContactCollection Items { get; } = new ContactCollection();

		/// <summary>
		/// Closes the folder.
		/// </summary>
		public void Dispose()
		{
		}
	}

	/// <summary>
	/// A list of contacts.
	/// </summary>
	public class ContactCollection
	{
		private readonly List<Contact> contacts = new List<Contact>();

		/// <summary>
		/// The number of contacts.
		/// </summary>
		public int Count
		{
			get { return contacts.Count; }
		}

		/// <summary>
		/// The contact at <paramref name="index"/>.
		/// </summary>
		public Contact this[int index]
		{
			get { return contacts[index]; }
		}
	}

	/// <summary>
	/// A contact.
	/// </summary>
	public class Contact
	{
		/// <summary>
		/// The mobile phone number.
		/// </summary>
		public string MobileTelephoneNumber { get; }

		/// <summary>
		/// The first e-mail address.
		/// </summary>
		public string Email1Address { get; }
	}

	/// <summary>
	/// The e-mail accounts: the one account "Outbox".
	/// </summary>
	public class EmailAccountCollection : IDisposable
	{
		private readonly EmailAccount[] accounts = { new EmailAccount("Outbox") };

		/// <summary>
		/// The number of accounts.
		/// </summary>
		public int Count
		{
			get { return accounts.Length; }
		}

		/// <summary>
		/// The account at <paramref name="index"/>.
		/// </summary>
		public EmailAccount this[int index]
		{
			get { return accounts[index]; }
		}

		/// <summary>
		/// The account called <paramref name="name"/>, or null if none is.
		/// </summary>
		public EmailAccount this[string name]
		{
			get { return Array.Find(accounts, a => a.Name == name); }
		}

		/// <summary>
		/// Releases the list.
		/// </summary>
		public void Dispose()
		{
		}
	}

	/// <summary>
	/// An e-mail account that sends messages.
	/// </summary>
	public class EmailAccount
	{
		internal EmailAccount(string name)
		{
			Name = name;
		}

		/// <summary>
		/// The name of the account.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// Sends <paramref name="message"/>: writes the account, the receivers, the subject and the body
		/// to a new file <c>mail_&lt;time&gt;.txt</c> in the outbox folder beside the program.
		/// </summary>
		public void Send(EmailMessage message)
		{
			List<string> to = message.To.ConvertAll(r => r.Address);
			Stubs.Outbox.Write("mail", "Account: " + Name + "\nTo: " + string.Join(", ", to)
				+ "\nSubject: " + message.Subject + "\n\n" + message.BodyText + "\n");
		}
	}

	/// <summary>
	/// An e-mail message.
	/// </summary>
	public class EmailMessage
	{
		/// <summary>
		/// The receivers.
		/// </summary>
		public RecipientCollection To { get; } = new RecipientCollection();

		/// <summary>
		/// The subject line.
		/// </summary>
		public string Subject { get; set; }

		/// <summary>
		/// The text of the message.
		/// </summary>
		public string BodyText { get; set; }
	}

	/// <summary>
	/// The receivers of a message.
	/// </summary>
	public class RecipientCollection : List<Recipient>
	{
	}

	/// <summary>
	/// A receiver of a message.
	/// </summary>
	public class Recipient
	{
		/// <summary>
		/// Creates a receiver at e-mail address <paramref name="address"/>.
		/// </summary>
		public Recipient(string address)
		{
			Address = address;
		}

		/// <summary>
		/// The e-mail address.
		/// </summary>
		public string Address { get; }
	}
}
