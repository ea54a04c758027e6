using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DorsaVia
{
	/// <summary>
	/// Translates the program's texts from the source language into the chosen target language.
	/// A translation is a UTF-8 text with one "source text&lt;TAB&gt;translated text" line per
	/// entry; lines without a tab are ignored. Every member may be called from any thread.
	/// </summary>
	public class LanguageManager
	{
		private string mySourceID;
		private string myTargetID;
		private Dictionary<string, Dictionary<string, string>> myTranslations = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
		private object myLock = new object();

		/// <summary>
		/// Makes a manager translating from <paramref name="sourceID"/> (the language the texts
		/// are written in) into <paramref name="targetID"/>.
		/// </summary>
		public LanguageManager(string sourceID, string targetID)
		{
			mySourceID = sourceID;
			myTargetID = targetID;
		}

		/// <summary>
		/// Reads the translation for one language from the stream, replacing any translation read
		/// for it before. A null stream (a language without a translation) is skipped.
		/// </summary>
		public void AddTranslation(string id, Stream stream)
		{
			if (stream == null)
				return;
			Dictionary<string, string> entries = new Dictionary<string, string>(StringComparer.Ordinal);
			using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					int tab = line.IndexOf('\t');
					if (tab > 0)
						entries[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			}
			lock (myLock)
			{
				myTranslations[id] = entries;
			}
		}

		/// <summary>
		/// Chooses the language that <see cref="Translate"/> translates into.
		/// </summary>
		public void SetTargetID(string id)
		{
			lock (myLock)
			{
				myTargetID = id;
			}
		}

		/// <summary>
		/// The text in the target language, or the text itself where the target language is the
		/// source language or has no translation for it. Never null.
		/// </summary>
		public string Translate(string text)
		{
			if (text == null)
				return "";
			lock (myLock)
			{
				Dictionary<string, string> entries;
				string translated;
				if (myTargetID != null
					&& !string.Equals(myTargetID, mySourceID, StringComparison.OrdinalIgnoreCase)
					&& myTranslations.TryGetValue(myTargetID, out entries)
					&& entries.TryGetValue(text, out translated))
					return translated;
			}
			return text;
		}

		/// <summary>
		/// The maker's website for the target language: the translation's entry for the address,
		/// else the address itself.
		/// </summary>
		public string GetWebsite()
		{
			return Translate("www.dorsavia.com");
		}
	}
}
