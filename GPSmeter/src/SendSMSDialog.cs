/*
 * Builds an SMS text from the current GPS position, altitude and bearing and sends it to a number
 * that is either picked from Outlook contacts with a mobile number or typed by the user. The
 * constructor fills the message and the contact list, then calls both radio-button handlers
 * directly so the enabled inputs match the chosen mode. Those handlers uncheck the other button
 * when theirs is checked. The CurrentNumber property reads whichever mode is active, and the Send
 * menu item uses it first to check that a number exists and then to build the prompt and the
 * address. The Outlook session and folder opened during construction stay in fields until Dispose
 * releases them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorsaVia.Windows.Forms;
using OpenNETCF.Phone.Sms;
using DorsaVia;
using OpenNETCF.Phone;
using InTheHand.WindowsMobile.PocketOutlook;
using GPSmeter.Core;

namespace GPSmeter
{
    /// <summary>
    /// Sends the current position, altitude and bearing by SMS to a contact's mobile number or to a
    /// typed number, after the user confirms.
    /// </summary>
    public class SendSMSDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private DorsaVia.Windows.Forms.DialogHeader DH;
        private System.Windows.Forms.MenuItem MI_action1;
        private System.Windows.Forms.MenuItem MI_action2;
        private System.Windows.Forms.ComboBox COB_contacts;
        private System.Windows.Forms.TextBox TB_message;
        private System.Windows.Forms.TextBox TB_phone;
        private System.Windows.Forms.RadioButton RAB_po;
        private System.Windows.Forms.RadioButton RAB_custom;
        private System.Windows.Forms.Label LBL_charcount;
        /// <summary>
        /// The combo box holds Contact objects from this folder, which is why the session and
        /// folder are kept as fields rather than closed after loading.
        /// </summary>
        private OutlookSession contactSession;
        private ContactFolder contactFolder;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Both fields are assigned together at the end of contact loading, so a non-null
            // folder means the session is set as well; the folder is disposed before the session
            // it came from.
            if (disposing && (contactFolder != null))
            {
                contactFolder.Dispose();
                contactSession.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.MI_action1 = new System.Windows.Forms.MenuItem();
            this.MI_action2 = new System.Windows.Forms.MenuItem();
            this.COB_contacts = new System.Windows.Forms.ComboBox();
            this.TB_message = new System.Windows.Forms.TextBox();
            this.TB_phone = new System.Windows.Forms.TextBox();
            this.RAB_po = new System.Windows.Forms.RadioButton();
            this.RAB_custom = new System.Windows.Forms.RadioButton();
            this.LBL_charcount = new System.Windows.Forms.Label();
            this.DH = new DorsaVia.Windows.Forms.DialogHeader();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.MI_action1);
            this.mainMenu1.MenuItems.Add(this.MI_action2);
            // 
            // MI_action1
            // 
            this.MI_action1.Text = "Send";
            this.MI_action1.Click += new System.EventHandler(this.MI_action1_Click);
            // 
            // MI_action2
            // 
            this.MI_action2.Text = "Cancel";
            this.MI_action2.Click += new System.EventHandler(this.MI_action2_Click);
            // 
            // COB_contacts
            // 
            this.COB_contacts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.COB_contacts.Location = new System.Drawing.Point(3, 51);
            this.COB_contacts.Name = "COB_contacts";
            this.COB_contacts.Size = new System.Drawing.Size(234, 22);
            this.COB_contacts.TabIndex = 1;
            // 
            // TB_message
            // 
            this.TB_message.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_message.Location = new System.Drawing.Point(3, 120);
            this.TB_message.Multiline = true;
            this.TB_message.Name = "TB_message";
            this.TB_message.Size = new System.Drawing.Size(234, 125);
            this.TB_message.TabIndex = 2;
            this.TB_message.TextChanged += new System.EventHandler(this.TB_message_TextChanged);
            // 
            // TB_phone
            // 
            this.TB_phone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_phone.Location = new System.Drawing.Point(3, 93);
            this.TB_phone.Name = "TB_phone";
            this.TB_phone.Size = new System.Drawing.Size(234, 21);
            this.TB_phone.TabIndex = 3;
            // 
            // RAB_po
            // 
            this.RAB_po.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.RAB_po.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.RAB_po.Location = new System.Drawing.Point(3, 31);
            this.RAB_po.Name = "RAB_po";
            this.RAB_po.Size = new System.Drawing.Size(234, 20);
            this.RAB_po.TabIndex = 4;
            this.RAB_po.Text = "Choose contact from database";
            this.RAB_po.CheckedChanged += new System.EventHandler(this.RAB_po_CheckedChanged);
            // 
            // RAB_custom
            // 
            this.RAB_custom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.RAB_custom.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.RAB_custom.Location = new System.Drawing.Point(3, 73);
            this.RAB_custom.Name = "RAB_custom";
            this.RAB_custom.Size = new System.Drawing.Size(234, 20);
            this.RAB_custom.TabIndex = 5;
            this.RAB_custom.Text = "Enter custom number";
            this.RAB_custom.CheckedChanged += new System.EventHandler(this.RAB_custom_CheckedChanged);
            // 
            // LBL_charcount
            // 
            this.LBL_charcount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_charcount.Location = new System.Drawing.Point(3, 248);
            this.LBL_charcount.Name = "LBL_charcount";
            this.LBL_charcount.Size = new System.Drawing.Size(234, 20);
            this.LBL_charcount.Text = "label1";
            this.LBL_charcount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DH
            // 
            this.DH.Dock = System.Windows.Forms.DockStyle.Top;
            this.DH.Location = new System.Drawing.Point(0, 0);
            this.DH.Name = "DH";
            this.DH.Size = new System.Drawing.Size(240, 25);
            this.DH.TabIndex = 0;
            // 
            // SendSMSDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.LBL_charcount);
            this.Controls.Add(this.RAB_custom);
            this.Controls.Add(this.RAB_po);
            this.Controls.Add(this.TB_phone);
            this.Controls.Add(this.TB_message);
            this.Controls.Add(this.COB_contacts);
            this.Controls.Add(this.DH);
            this.Menu = this.mainMenu1;
            this.Name = "SendSMSDialog";
            this.Text = "GPSmeter";
            this.ResumeLayout(false);
        }

        public SendSMSDialog()
        {
            // The wait cursor covers the Outlook contact loading below and is reset at the end of
            // the constructor.
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();
            InitializeComponent();
            // Built once when the dialog opens, so later GPS fixes do not update the text. The
            // bearing goes through Math.Round with its default to-even rule, so 122.5 becomes
            // "122°" and 123.5 becomes "124°".
            TB_message.Text = MeasurementsManager.FormatPosition(DorsaVia.GPS.GPSinterface.CurrentPosition)
                + " - " + MeasurementsManager.FormatLength(DorsaVia.GPS.GPSinterface.CurrentAltitude, true, false)
                + " - " + Math.Round(DorsaVia.GPS.GPSinterface.CurrentBearing) + "°";
            // multi-language interface
            MI_action1.Text = ConfigManager.myLanguageManager.Translate("Send");
            MI_action2.Text = ConfigManager.myLanguageManager.Translate("Cancel");
            DH.Text = ConfigManager.myLanguageManager.Translate("Send current position to SMS recipient");
            RAB_custom.Text = ConfigManager.myLanguageManager.Translate("Enter custom phone number:");
            RAB_po.Text = ConfigManager.myLanguageManager.Translate("Choose phone number from database:");
            // take phone numbers from outlook
            COB_contacts.Items.Clear();
            OutlookSession mySession = new OutlookSession();
            ContactFolder myFolder = mySession.Contacts;
            // Only contacts with a non-empty mobile number are listed. CurrentNumber casts items
            // back to Contact, so only Contact objects may be added here.
            for (int i = 0; i < myFolder.Items.Count; i++)
                if (myFolder.Items[i].MobileTelephoneNumber != null && myFolder.Items[i].MobileTelephoneNumber.Length > 0)
                    COB_contacts.Items.Add(myFolder.Items[i]);
            // The folder and session stay open while the stored contacts are in use.
            contactFolder = myFolder;
            contactSession = mySession;
            // choose one for beginning
            if (COB_contacts.Items.Count > 0)
            {
                // Selecting the first entry means CurrentNumber returns a number in contact mode
                // without any user action.
                COB_contacts.SelectedIndex = 0;
                RAB_po.Checked = true;
                RAB_custom.Checked = false;
            }
            else
            {
                RAB_custom.Checked = true;
                RAB_po.Checked = false;
            }
            // show/hide elements
            RAB_po_CheckedChanged(null, EventArgs.Empty);
            RAB_custom_CheckedChanged(null, EventArgs.Empty);
            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }

        private void TB_message_TextChanged(object sender, EventArgs e)
        {
            // This counts the untrimmed text, while the message that is sent is trimmed, so the
            // sent text can be shorter than shown.
            LBL_charcount.Text = this.TB_message.Text.Length + " " + ConfigManager.myLanguageManager.Translate("Characters");
        }

        private void RAB_custom_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking RAB_po here raises its handler, which disables the combo box, so one
            // click switches both inputs.
            if (RAB_custom.Checked)
            {
                RAB_po.Checked = false;
                TB_phone.Enabled = true;
                TB_phone.Focus();
            }
            else
                TB_phone.Enabled = false;
        }

        private void RAB_po_CheckedChanged(object sender, EventArgs e)
        {
            // An empty list is reached only when the user clicks this button, because the
            // constructor picks custom mode in that case. Trace: the message box appears,
            // RAB_custom becomes checked, its handler unchecks RAB_po, and this handler runs again
            // with Checked false and disables the combo box.
            if (RAB_po.Checked)
                if (COB_contacts.Items.Count > 0)
                {
                    RAB_custom.Checked = false;
                    COB_contacts.Enabled = true;
                    COB_contacts.Focus();
                }
                else
                {
                    MessageBox.Show(ConfigManager.myLanguageManager.Translate("No contacts found in pocket outlook database!"),
                        ConfigManager.myLanguageManager.Translate("Error!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button1);
                    // This mode cannot be used with an empty list, so the dialog falls back to
                    // typing a number.
                    RAB_custom.Checked = true;
                }
            else
                COB_contacts.Enabled = false;
        }

        /// <summary>
        /// Returns null when no contact is selected or the typed number is blank. A typed number is
        /// trimmed.
        /// </summary>
        private string CurrentNumber
        {
            get{
                // A contact's number is returned as stored, without trimming. The value is
                // recomputed from the controls on every read.
                if(RAB_po.Checked)
                    if(COB_contacts.SelectedItem!=null)
                        return ((Contact)COB_contacts.SelectedItem).MobileTelephoneNumber;
                    else
                        return null;
                else
                    if(TB_phone.Text.Trim().Length>0)
                        return TB_phone.Text.Trim();
                    else
                        return null;
            }
        }

        private void MI_action1_Click(object sender, EventArgs e)
        {
            // The property is evaluated again for the prompt text and for the address. Nothing in
            // between changes the controls, so all three reads give the same number.
            if (CurrentNumber != null)
            {
                // Button2 ("No") is the default, so an accidental confirm sends nothing.
                DialogResult result = MessageBox.Show(
                    ConfigManager.myLanguageManager.Translate("Your current position will be sent to:") + "\r\n\r\n"
                    + CurrentNumber + "\r\n\r\n" + ConfigManager.myLanguageManager.Translate("Are you sure? (That could cause additional costs!)"),
                    ConfigManager.myLanguageManager.Translate("Send SMS?"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    Cursor.Show();
                    try
                    {
                        // Any exception from creating the Sms object, building the address or
                        // sending is caught below and reported with one generic message; the
                        // exception details are not shown.
                        Sms mysms = new Sms(SmsMode.Send);
                        // The number is always sent as an international address, whichever mode
                        // supplied it.
                        SmsAddress address = new SmsAddress(CurrentNumber, AddressType.International);
                        // Leading and trailing whitespace is removed here, so a message made only
                        // of spaces is sent as empty text.
                        mysms.SendMessage(address, this.TB_message.Text.Trim());
                        mysms.Dispose();
                        MessageBox.Show(ConfigManager.myLanguageManager.Translate("Sending SMS done!"),
                            ConfigManager.myLanguageManager.Translate("Done."), MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(ConfigManager.myLanguageManager.Translate("Sending SMS failed! Please check your configuration."),
                            ConfigManager.myLanguageManager.Translate("Error!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                            MessageBoxDefaultButton.Button1);
                    }
                    // This runs after both the success and the failure message, so the wait cursor
                    // never stays visible.
                    Cursor.Current = Cursors.Default;
                    Cursor.Hide();
                }
                // The dialog closes after a send, a failed send, or a "No" answer. It stays open
                // only when no number is available.
                this.Close();
            }
            else
                MessageBox.Show(ConfigManager.myLanguageManager.Translate("Please enter or choose a valid phone number!"),
                    ConfigManager.myLanguageManager.Translate("Error!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1);
        }

        private void MI_action2_Click(object sender, EventArgs e)
        {
            // Cancel closes the dialog without any confirmation and without sending.
            this.Close();
        }
    }
}
