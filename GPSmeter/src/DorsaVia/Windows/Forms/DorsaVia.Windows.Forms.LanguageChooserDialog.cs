using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DorsaVia.Windows.Forms
{
	/// <summary>
	/// Lets the user pick the language of the application from a list of language IDs
	/// ("EN", "DE", ...), each shown under its own name.
	/// </summary>
	public class LanguageChooserDialog : Form
	{
		private string[] ids;
		private ListBox LB_languages;
		private Button BTN_ok;

		/// <summary>
		/// Builds the list from the given IDs; the first one is selected until the user picks another.
		/// </summary>
		public LanguageChooserDialog(string[] langIds)
		{
			ids = langIds;

			this.LB_languages = new ListBox();
			this.BTN_ok = new Button();
			this.SuspendLayout();

			this.LB_languages.Dock = DockStyle.Fill;
			this.LB_languages.IntegralHeight = false;
			foreach (string id in ids)
			{
				this.LB_languages.Items.Add(LanguageName(id));
			}
			if (ids.Length > 0)
			{
				this.LB_languages.SelectedIndex = 0;
			}
			this.LB_languages.DoubleClick += new EventHandler(this.LB_languages_DoubleClick);

			this.BTN_ok.Dock = DockStyle.Bottom;
			this.BTN_ok.Height = 30;
			this.BTN_ok.Text = "OK";
			this.BTN_ok.DialogResult = DialogResult.OK;

			this.Text = "Language";
			this.ClientSize = new Size(240, 200);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.AcceptButton = this.BTN_ok;
			this.Controls.Add(this.LB_languages);
			this.Controls.Add(this.BTN_ok);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The ID of the selected language. It is always one of the given IDs, also when the
		/// dialog was closed without OK.
		/// </summary>
		public string SelectedLanguage
		{
			get
			{
				int i = this.LB_languages.SelectedIndex;
				if (i < 0)
				{
					i = 0;
				}
				return ids[i];
			}
		}

		private void LB_languages_DoubleClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The language's own name ("Deutsch" for "DE"), or the ID when the system knows no such language.
		/// </summary>
		private static string LanguageName(string id)
		{
			try
			{
				string name = CultureInfo.GetCultureInfo(id.ToLowerInvariant()).NativeName;
				return name.Substring(0, 1).ToUpper() + name.Substring(1);
			}
			catch (Exception)
			{
				return id;
			}
		}
	}
}
