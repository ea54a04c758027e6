/*
 * Builds a message from the current GPS position, altitude, bearing and a map link, then sends it
 * through a Pocket Outlook e-mail account. The recipient address comes either from a contact or
 * from a text box. The constructor fills the account list with names and the contact list with
 * Contact objects, and keeps the contacts' session and folder open until Dispose. Two radio
 * buttons pick the address source, and their handlers uncheck each other and enable only the
 * matching input. Send resolves the address through CurrenteMail and asks for confirmation, then
 * opens a second session to look the account up by name and send.
 */
using System;
using System.Windows.Forms;
using GPSmeter.Core;
using DorsaVia.GPS;

namespace GPSmeter
{
    /// <summary>
    /// Prefills a message with the current position and mails it, through a Pocket Outlook account
    /// picked by name, to a contact or a typed address.
    /// </summary>
    public class SendMailDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private MenuItem MI_action1;
        private MenuItem MI_action2;
        private RadioButton RAB_custom;
        private RadioButton RAB_po;
        private TextBox TB_phone;
        private TextBox TB_message;
        private ComboBox COB_contacts;
        private DorsaVia.Windows.Forms.DialogHeader DH;
        private ComboBox COB_eaccount;
        /// <summary>
        /// The session and folder are opened in the constructor and kept in fields because the
        /// contact list holds Contact objects from this folder; they are released in Dispose.
        /// </summary>
        private InTheHand.WindowsMobile.PocketOutlook.OutlookSession contactSession;
        private InTheHand.WindowsMobile.PocketOutlook.ContactFolder contactFolder;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((this.components != null))
                {
                    this.components.Dispose();
                }
                // The folder is disposed before the session it came from, and both fields are set
                // to null so a repeated Dispose skips them.
                if (contactFolder != null)
                {
                    contactFolder.Dispose();
                    contactFolder = null;
                }
                if (contactSession != null)
                {
                    contactSession.Dispose();
                    contactSession = null;
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.MI_action1 = new System.Windows.Forms.MenuItem();
            this.MI_action2 = new System.Windows.Forms.MenuItem();
            this.RAB_custom = new System.Windows.Forms.RadioButton();
            this.RAB_po = new System.Windows.Forms.RadioButton();
            this.TB_phone = new System.Windows.Forms.TextBox();
            this.TB_message = new System.Windows.Forms.TextBox();
            this.COB_contacts = new System.Windows.Forms.ComboBox();
            this.COB_eaccount = new System.Windows.Forms.ComboBox();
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
            // RAB_custom
            // 
            this.RAB_custom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.RAB_custom.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.RAB_custom.Location = new System.Drawing.Point(3, 101);
            this.RAB_custom.Name = "RAB_custom";
            this.RAB_custom.Size = new System.Drawing.Size(234, 20);
            this.RAB_custom.TabIndex = 10;
            this.RAB_custom.Text = "Enter custom number";
            this.RAB_custom.CheckedChanged += new System.EventHandler(this.RAB_custom_CheckedChanged);
            // 
            // RAB_po
            // 
            this.RAB_po.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.RAB_po.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.RAB_po.Location = new System.Drawing.Point(3, 59);
            this.RAB_po.Name = "RAB_po";
            this.RAB_po.Size = new System.Drawing.Size(234, 20);
            this.RAB_po.TabIndex = 9;
            this.RAB_po.Text = "Choose contact from database";
            this.RAB_po.CheckedChanged += new System.EventHandler(this.RAB_po_CheckedChanged);
            // 
            // TB_phone
            // 
            this.TB_phone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.TB_phone.Location = new System.Drawing.Point(3, 121);
            this.TB_phone.Name = "TB_phone";
            this.TB_phone.Size = new System.Drawing.Size(234, 21);
            this.TB_phone.TabIndex = 8;
            // 
            // TB_message
            // 
            this.TB_message.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.TB_message.Location = new System.Drawing.Point(3, 148);
            this.TB_message.Multiline = true;
            this.TB_message.Name = "TB_message";
            this.TB_message.Size = new System.Drawing.Size(234, 105);
            this.TB_message.TabIndex = 7;
            // 
            // COB_contacts
            // 
            this.COB_contacts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.COB_contacts.Location = new System.Drawing.Point(3, 79);
            this.COB_contacts.Name = "COB_contacts";
            this.COB_contacts.Size = new System.Drawing.Size(234, 22);
            this.COB_contacts.TabIndex = 6;
            // 
            // COB_eaccount
            // 
            this.COB_eaccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.COB_eaccount.Location = new System.Drawing.Point(3, 31);
            this.COB_eaccount.Name = "COB_eaccount";
            this.COB_eaccount.Size = new System.Drawing.Size(234, 22);
            this.COB_eaccount.TabIndex = 12;
            // 
            // DH
            // 
            this.DH.Dock = System.Windows.Forms.DockStyle.Top;
            this.DH.Location = new System.Drawing.Point(0, 0);
            this.DH.Name = "DH";
            this.DH.Size = new System.Drawing.Size(240, 25);
            this.DH.TabIndex = 11;
            // 
            // SendMailDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.COB_eaccount);
            this.Controls.Add(this.DH);
            this.Controls.Add(this.RAB_custom);
            this.Controls.Add(this.RAB_po);
            this.Controls.Add(this.TB_phone);
            this.Controls.Add(this.TB_message);
            this.Controls.Add(this.COB_contacts);
            this.Menu = this.mainMenu1;
            this.Name = "SendMailDialog";
            this.Text = "GPSmeter";
            this.ResumeLayout(false);

        }

        public SendMailDialog()
        {
            // The wait cursor stays up while accounts and contacts are read below.
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();
            InitializeComponent();
            // The text is built once here, so it shows the fix at the time the dialog is created,
            // not when Send is pressed. Math.Round rounds halves to even by default, so a bearing
            // of 122.5 appears as 122° and 123.6 as 124°.
            TB_message.Text = MeasurementsManager.FormatPosition(GPSinterface.CurrentPosition) + " - " + MeasurementsManager.FormatLength(GPSinterface.CurrentAltitude, true, false) + " - " + Math.Round(GPSinterface.CurrentBearing) + "°";
            string lat = GPSinterface.CurrentPosition.Latitude.DecimalDegrees.ToString();
            string lng = GPSinterface.CurrentPosition.Longitude.DecimalDegrees.ToString();
            // The culture's decimal separator may be a comma, which would clash with the comma
            // between latitude and longitude in q=; 48,137 becomes 48.137.
            TB_message.Text += "\r\nGoogle Maps: http://maps.google.com/maps?q=" + lat.Replace(",",".") + "," + lng.Replace(",",".");
            MI_action1.Text = ConfigManager.myLanguageManager.Translate("Send");
            MI_action2.Text = ConfigManager.myLanguageManager.Translate("Cancel");
            // The translated texts replace the designer labels, which speak of numbers, with
            // e-mail wording.
            DH.Text = ConfigManager.myLanguageManager.Translate("Send current position to email recipient");
            RAB_custom.Text = ConfigManager.myLanguageManager.Translate("Enter custom email address:");
            RAB_po.Text = ConfigManager.myLanguageManager.Translate("Choose email address from database:");
            InTheHand.WindowsMobile.PocketOutlook.OutlookSession session = new InTheHand.WindowsMobile.PocketOutlook.OutlookSession();
            COB_eaccount.Items.Clear();
            InTheHand.WindowsMobile.PocketOutlook.EmailAccountCollection accounts = session.EmailAccounts;
            // Only account names are kept; sending looks the account up again by this name in a
            // fresh session.
            for (int i = 0; i < accounts.Count; i++)
            {
                COB_eaccount.Items.Add(accounts[i].Name);
            }
            // Only the account collection is released here; the session stays open and is stored
            // in contactSession below.
            accounts.Dispose();
            if (COB_eaccount.Items.Count > 0)
            {
                // The first account is preselected. With no accounts nothing is selected, and Send
                // then shows the missing-account message.
                COB_eaccount.SelectedIndex = 0;
            }
            COB_contacts.Items.Clear();
            InTheHand.WindowsMobile.PocketOutlook.ContactFolder contacts = session.Contacts;
            for (int i = 0; i < contacts.Items.Count; i++)
            {
                // Contacts without a primary address are left out. The Contact object itself is
                // stored, because CurrenteMail casts SelectedItem back to read Email1Address.
                if ((contacts.Items[i].Email1Address != null) && (contacts.Items[i].Email1Address.Length > 0))
                {
                    COB_contacts.Items.Add(contacts.Items[i]);
                }
            }
            // The folder and session stay open while the stored contacts are in use.
            contactFolder = contacts;
            contactSession = session;
            // With at least one contact, database mode is preselected on the first one; otherwise
            // the dialog starts in custom mode.
            if (COB_contacts.Items.Count > 0)
            {
                COB_contacts.SelectedIndex = 0;
                // Setting RAB_po.Checked already runs its handler, which enables the contact list.
                // The custom handler runs only through the explicit call below, which disables the
                // text box.
                RAB_po.Checked = true;
                RAB_custom.Checked = false;
            }
            else
            {
                // Setting RAB_custom.Checked runs its handler, which enables the text box. The
                // later direct call to RAB_po_CheckedChanged finds RAB_po unchecked, so an empty
                // contact list shows no error at startup.
                RAB_custom.Checked = true;
                RAB_po.Checked = false;
            }
            // Setting Checked raises CheckedChanged only when the value changes, so both handlers
            // are run here to make the enabled state of both inputs match the chosen mode.
            RAB_po_CheckedChanged(null, EventArgs.Empty);
            RAB_custom_CheckedChanged(null, EventArgs.Empty);
            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }

        private void RAB_custom_CheckedChanged(object sender, EventArgs e)
        {
            // Each handler unchecks the other button, and that change runs the other handler's
            // unchecked branch. For example, checking RAB_custom sets RAB_po.Checked to false, and
            // RAB_po's handler then disables COB_contacts, so only the input of the checked mode
            // stays enabled.
            if (RAB_custom.Checked)
            {
                RAB_po.Checked = false;
                TB_phone.Enabled = true;
                TB_phone.Focus();
            }
            else
            {
                TB_phone.Enabled = false;
            }
        }

        private void RAB_po_CheckedChanged(object sender, EventArgs e)
        {
            if (RAB_po.Checked)
            {
                // Database mode with an empty list reports the problem and falls back to custom
                // mode.
                if (COB_contacts.Items.Count > 0)
                {
                    RAB_custom.Checked = false;
                    COB_contacts.Enabled = true;
                    COB_contacts.Focus();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(ConfigManager.myLanguageManager.Translate("No contacts found in pocket outlook database!"), ConfigManager.myLanguageManager.Translate("Error!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    // This re-enters RAB_custom_CheckedChanged, which clears RAB_po and enables
                    // the text box. Clearing RAB_po runs this handler again through its else
                    // branch, which disables the combo box.
                    RAB_custom.Checked = true;
                }
            }
            else
            {
                COB_contacts.Enabled = false;
            }
        }

        /// <summary>
        /// Returns null when there is no usable address: no contact selected in database mode, or
        /// blank text in custom mode. Any non-blank text is returned trimmed.
        /// </summary>
        private String CurrenteMail
        {
            get
            {
                if (this.RAB_po.Checked)
                {
                    if (COB_contacts.SelectedItem != null)
                    {
                        // The cast holds because the constructor adds only Contact objects. The
                        // address is non-empty because of the filter there, and it is returned as
                        // stored, without trimming.
                        return ((InTheHand.WindowsMobile.PocketOutlook.Contact)COB_contacts.SelectedItem).Email1Address;
                    }
                    else
                    {
                        return null;
                    }

                }
                else
                {
                    if (this.TB_phone.Text.Trim().Length > 0)
                    {
                        return this.TB_phone.Text.Trim();
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        private void MI_action1_Click(object sender, System.EventArgs e)
        {
            // CurrenteMail is read again for the prompt and the recipient; both come from the same
            // control state.
            if (CurrenteMail != null)
            {
                // No (Button2) is the default, so the send must be confirmed deliberately.
                DialogResult result = System.Windows.Forms.MessageBox.Show(ConfigManager.myLanguageManager.Translate("Your current position will be sent to:") + "\r\n\r\n" + CurrenteMail + "\r\n\r\n" + ConfigManager.myLanguageManager.Translate("Are you sure? (That could cause additional costs!)"), ConfigManager.myLanguageManager.Translate("Send mail?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    Cursor.Show();
                    // The account is checked only after confirmation.
                    if (COB_eaccount.SelectedItem == null)
                    {
                        System.Windows.Forms.MessageBox.Show(ConfigManager.myLanguageManager.Translate("No configured email accounts found!"), ConfigManager.myLanguageManager.Translate("Error!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    }
                    else 
                    {
                        // Any exception while building or sending the message leads to the same
                        // generic failure message.
                        try
                        {
                            // The body is the trimmed message text, which may have been edited by
                            // the user. The subject adds a fixed prefix to the translated title.
                            InTheHand.WindowsMobile.PocketOutlook.EmailMessage email = new InTheHand.WindowsMobile.PocketOutlook.EmailMessage();
                            email.BodyText = this.TB_message.Text.Trim();
                            email.Subject = "[DorsaVia GPSmeterPE] " + ConfigManager.myLanguageManager.Translate("My current position");
                            email.To.Add(new InTheHand.WindowsMobile.PocketOutlook.Recipient(CurrenteMail));
                            // A separate session is opened for sending, and the account is found
                            // by the name stored at construction through the collection's string
                            // indexer.
                            InTheHand.WindowsMobile.PocketOutlook.OutlookSession session = new InTheHand.WindowsMobile.PocketOutlook.OutlookSession();
                            InTheHand.WindowsMobile.PocketOutlook.EmailAccountCollection accounts = session.EmailAccounts;
                            accounts[(String)COB_eaccount.SelectedItem].Send(email);
                            accounts.Dispose();
                            session.Dispose();
                            // The success message is shown only after Send returns without an
                            // exception.
                            System.Windows.Forms.MessageBox.Show(ConfigManager.myLanguageManager.Translate("Sending email done!"), ConfigManager.myLanguageManager.Translate("Done."), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        }
                        catch (Exception)
                        {
                            System.Windows.Forms.MessageBox.Show(ConfigManager.myLanguageManager.Translate("Sending email failed! Please check your configuration."), ConfigManager.myLanguageManager.Translate("Error!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        }
                    }
                    // The cursor is restored on the missing-account, success and failure paths
                    // alike.
                    Cursor.Current = Cursors.Default;
                    Cursor.Hide();
                }
                // The dialog closes after the prompt whatever the answer or send outcome. Only a
                // missing address keeps it open.
                this.Close();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(ConfigManager.myLanguageManager.Translate("Please enter or choose a valid email address!"), ConfigManager.myLanguageManager.Translate("Error!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        private void MI_action2_Click(object sender, System.EventArgs e)
        {
            // Cancel only closes the form: no message is built or sent and DialogResult is not
            // set.
            this.Close();
        }
    }
}
