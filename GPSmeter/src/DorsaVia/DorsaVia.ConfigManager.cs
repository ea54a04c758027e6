using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;

namespace DorsaVia
{
	/// <summary>
	/// A settings store kept in an XML file: a &lt;config&gt; element holding one
	/// &lt;item key="..."&gt;value&lt;/item&gt; element per setting, the value as the invariant
	/// text of its <see cref="ConfigItem"/>. Every member may be called from any thread.
	/// </summary>
	public class ConfigManager
	{
		private string myPath;
		private SortedDictionary<string, ConfigItem> myItems = new SortedDictionary<string, ConfigItem>(StringComparer.Ordinal);
		private object myLock = new object();

		/// <summary>
		/// Makes an empty store for the given file; nothing is read until <see cref="Load"/>.
		/// </summary>
		public ConfigManager(string path)
		{
			myPath = path;
		}

		#region Get and Add

		/// <summary>
		/// The stored setting, or an item holding "" when the key is missing.
		/// </summary>
		public ConfigItem Get(string key)
		{
			return Get(key, "");
		}

		/// <summary>
		/// The stored setting, or an item holding the default when the key is missing. The default
		/// is not stored.
		/// </summary>
		public ConfigItem Get(string key, string defaultValue)
		{
			ConfigItem item = Find(key);
			return item != null ? item : new ConfigItem(key, defaultValue);
		}

		/// <summary>
		/// The stored setting, or an item holding the default when the key is missing. The default
		/// is not stored.
		/// </summary>
		public ConfigItem Get(string key, int defaultValue)
		{
			ConfigItem item = Find(key);
			return item != null ? item : new ConfigItem(key, defaultValue);
		}

		/// <summary>
		/// The stored setting, or an item holding the default when the key is missing. The default
		/// is not stored.
		/// </summary>
		public ConfigItem Get(string key, bool defaultValue)
		{
			ConfigItem item = Find(key);
			return item != null ? item : new ConfigItem(key, defaultValue);
		}

		/// <summary>
		/// The stored setting, or an item holding the default when the key is missing. The default
		/// is not stored.
		/// </summary>
		public ConfigItem Get(string key, double defaultValue)
		{
			ConfigItem item = Find(key);
			return item != null ? item : new ConfigItem(key, defaultValue);
		}

		/// <summary>
		/// The stored setting, or an item holding the default when the key is missing. The default
		/// is not stored.
		/// </summary>
		public ConfigItem Get(string key, Color defaultValue)
		{
			ConfigItem item = Find(key);
			return item != null ? item : new ConfigItem(key, defaultValue);
		}

		/// <summary>
		/// The stored setting, or an item holding the default when the key is missing. The default
		/// is not stored.
		/// </summary>
		public ConfigItem Get(string key, DateTime defaultValue)
		{
			ConfigItem item = Find(key);
			return item != null ? item : new ConfigItem(key, defaultValue);
		}

		/// <summary>
		/// Stores the item, replacing any setting with the same key.
		/// </summary>
		public void Add(ConfigItem item)
		{
			lock (myLock)
			{
				myItems[item.Key] = item;
			}
		}

		private ConfigItem Find(string key)
		{
			ConfigItem item;
			lock (myLock)
			{
				myItems.TryGetValue(key, out item);
			}
			return item;
		}

		#endregion

		#region Load and Save

		/// <summary>
		/// Reads the settings from the file; a missing file reads as no settings. With
		/// <paramref name="clear"/> the settings in memory are dropped first, so the store then
		/// holds exactly the file's settings; otherwise the file's settings replace those with the
		/// same keys. A file that is not well-formed XML throws an XmlException.
		/// </summary>
		public void Load(bool clear)
		{
			lock (myLock)
			{
				if (clear)
					myItems.Clear();
				if (!File.Exists(myPath))
					return;
				using (FileStream fs = new FileStream(myPath, FileMode.Open, FileAccess.Read, FileShare.Read))
				using (XmlReader r = XmlReader.Create(fs))
				{
					while (r.ReadToFollowing("item"))
					{
						string key = r.GetAttribute("key");
						string value = r.ReadElementContentAsString();
						if (key != null)
							myItems[key] = new ConfigItem(key, value);
					}
				}
			}
		}

		/// <summary>
		/// Writes every setting to the file, replacing it. With <paramref name="flush"/> the file
		/// is forced to the storage before this returns, so that a save on exit or on a crash is
		/// not lost when the device is switched off.
		/// </summary>
		public void Save(bool flush)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.IndentChars = "\t";
			settings.Encoding = new UTF8Encoding(false);
			lock (myLock)
			{
				using (FileStream fs = new FileStream(myPath, FileMode.Create, FileAccess.Write, FileShare.None))
				{
					using (XmlWriter w = XmlWriter.Create(fs, settings))
					{
						w.WriteStartElement("config");
						foreach (ConfigItem item in myItems.Values)
						{
							w.WriteStartElement("item");
							w.WriteAttributeString("key", item.Key);
							w.WriteString(item.ValueAsString);
							w.WriteEndElement();
						}
						w.WriteEndElement();
					}
					if (flush)
						fs.Flush(true);
				}
			}
		}

		#endregion
	}
}
