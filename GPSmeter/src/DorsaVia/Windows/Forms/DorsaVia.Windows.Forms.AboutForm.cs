using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorsaVia.Windows.Forms
{
	/// <summary>
	/// Shows the product, its version, icon and owner. For an unregistered copy (an RPN is given)
	/// it also takes an unlock key, which it hands back in <see cref="RegCode"/> unchecked.
	/// </summary>
	public class AboutForm : Form
	{
		private PictureBox PB_icon;
		private Label LBL_product;
		private Label LBL_info;
		private Label LBL_key;
		private TextBox TB_key;
		private Button BTN_ok;
		private bool askKey;

		/// <summary>
		/// Builds the form. versionText is shown as given (the caller's text already names the
		/// version and its custom part, so versionCustom is not shown again); the key field is shown
		/// only when rpn is not null. langId is not used: the form's own texts are English.
		/// </summary>
		public AboutForm(string appName, string versionText, Image icon, string versionCustom, string productId, string rpn, string langId, string ownerName)
		{
			askKey = rpn != null;
			this.PB_icon = new PictureBox();
			this.LBL_product = new Label();
			this.LBL_info = new Label();
			this.LBL_key = new Label();
			this.TB_key = new TextBox();
			this.BTN_ok = new Button();
			this.SuspendLayout();

			this.PB_icon.Location = new Point(8, 8);
			this.PB_icon.Size = new Size(32, 32);
			this.PB_icon.SizeMode = PictureBoxSizeMode.Zoom;
			this.PB_icon.Image = icon;

			this.LBL_product.Location = new Point(48, 8);
			this.LBL_product.Size = new Size(184, 32);
			this.LBL_product.Font = new Font(FontFamily.GenericSansSerif, 12F, FontStyle.Bold);
			this.LBL_product.TextAlign = ContentAlignment.MiddleLeft;
			this.LBL_product.Text = appName;

			string info = versionText + "\r\nProduct ID: " + productId;
			if (!String.IsNullOrEmpty(ownerName))
			{
				info += "\r\nOwner: " + ownerName;
			}
			this.LBL_info.Location = new Point(8, 48);
			this.LBL_info.Size = new Size(224, 60);
			this.LBL_info.Text = info;

			this.LBL_key.Location = new Point(8, 112);
			this.LBL_key.Size = new Size(224, 18);
			this.LBL_key.Text = "Unlock key:";
			this.LBL_key.Visible = askKey;

			this.TB_key.Location = new Point(8, 132);
			this.TB_key.Size = new Size(224, 22);
			this.TB_key.Visible = askKey;

			this.BTN_ok.Location = new Point(80, 166);
			this.BTN_ok.Size = new Size(80, 26);
			this.BTN_ok.Text = "OK";
			this.BTN_ok.DialogResult = DialogResult.OK;

			this.Text = appName;
			this.ClientSize = new Size(240, 200);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.AcceptButton = this.BTN_ok;
			this.Controls.Add(this.PB_icon);
			this.Controls.Add(this.LBL_product);
			this.Controls.Add(this.LBL_info);
			this.Controls.Add(this.LBL_key);
			this.Controls.Add(this.TB_key);
			this.Controls.Add(this.BTN_ok);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The unlock key typed in, trimmed, when the form was closed with OK; otherwise an empty
		/// string. Never null.
		/// </summary>
		public string RegCode
		{
			get
			{
				if (this.DialogResult != DialogResult.OK || !askKey)
				{
					return "";
				}
				return this.TB_key.Text.Trim();
			}
		}
	}
}
