/*
 * Dialog that either creates a new measurement or edits one held by MeasurementsManager, depending
 * on which constructor is used. Both constructors build the controls, translate their captions,
 * and fill the name, description and millisecond-interval check box. They wrap all of this in the
 * constru flag so the check box warning stays silent while values are loaded. On save, myIndex
 * decides between adding a new Measurement and writing the fields back into the object returned by
 * MeasurementsManager.Get; both save and cancel then close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorsaVia.Windows.Forms;
using GPSmeter.Core;


namespace GPSmeter
{
    /// <summary>
    /// Form for adding or editing a measurement.
    /// </summary>
    public class AddEditMeasurementForm : System.Windows.Forms.Form
    {
        #region Private Variables
        /// <summary>
        /// True only while a constructor is filling the controls; CHB_miliseconds_CheckStateChanged
        /// reads it to skip the warning box for changes made by code.
        /// </summary>
        private bool constru = false;
        /// <summary>
        /// -1 means add mode; any other value is the index passed to the edit constructor, stored
        /// only when MeasurementsManager.Get found a measurement there.
        /// </summary>
        private int myIndex = -1;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Controls
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.TextBox TB_name;
        private System.Windows.Forms.TextBox TB_description;
        private System.Windows.Forms.MenuItem MI_save;
        private System.Windows.Forms.MenuItem MI_cancel;
        private System.Windows.Forms.Label LBL_name;
        private System.Windows.Forms.Label LBL_description;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private DorsaVia.Windows.Forms.DialogHeader DH;
        private System.Windows.Forms.CheckBox CHB_miliseconds;
        #endregion

        #region Constructor / Destructor
        /// <summary>
        /// Add mode: the name defaults to the current date and time in the current culture's
        /// format, and myIndex stays -1.
        /// </summary>
        public AddEditMeasurementForm()
        {
            constru = true;

            // InitializeComponent must run before LocalizeForm and the field assignments, since it
            // creates every control they touch.
            InitializeComponent();
            LocalizeForm();

            DH.Text = ConfigManager.myLanguageManager.Translate("Add measurement");
            TB_name.Text = DateTime.Now.ToString();
            TB_description.Text = "";

            CHB_miliseconds.Text = ConfigManager.myLanguageManager.Translate("Milliseconds metering interval");
            CHB_miliseconds.Checked = false;
            
            constru = false;
        }

        public AddEditMeasurementForm(int index)
        {
            constru = true;

            InitializeComponent();
            LocalizeForm();

            // An index with no measurement behind it falls back to add mode, so saving later
            // creates a new entry instead of touching that index.
            if (MeasurementsManager.Get(index) != null)
            {
                DH.Text = ConfigManager.myLanguageManager.Translate("Edit measurement");
                myIndex = index;
                TB_name.Text = MeasurementsManager.Get(index).Name;
                TB_description.Text = MeasurementsManager.Get(index).Description;
                // Setting Checked to true here raises CheckStateChanged; constru is still true, so
                // no warning is shown while loading.
                CHB_miliseconds.Checked = MeasurementsManager.Get(index).UseMilisecondsInterval;
            }
            else
            {
                DH.Text = ConfigManager.myLanguageManager.Translate("Add measurement");
                TB_name.Text = DateTime.Now.ToString();
                TB_description.Text = "";
                CHB_miliseconds.Checked = false;
            }
            CHB_miliseconds.Text = ConfigManager.myLanguageManager.Translate("Milliseconds metering interval");
            constru = false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Replaces the designer's placeholder captions, such as label1 and label2, with translated
        /// text, so it has to be called after InitializeComponent.
        /// </summary>
        private void LocalizeForm()
        {
            LBL_description.Text = ConfigManager.myLanguageManager.Translate("Description");
            LBL_name.Text = ConfigManager.myLanguageManager.Translate("Name");
            MI_cancel.Text = ConfigManager.myLanguageManager.Translate("Cancel");
            MI_save.Text = ConfigManager.myLanguageManager.Translate("Save");
        }


        #endregion

        #region Events

        private void MI_cancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void MI_save_Click(object sender, System.EventArgs e)
        {
            // A blank or whitespace-only name is replaced with the current date and time, so a
            // measurement never gets an empty name; a name of three spaces, for example, becomes
            // the timestamp.
            if (TB_name.Text.Trim().Length == 0) TB_name.Text = DateTime.Now.ToString();

            if (myIndex == -1) // create new
            {
                Measurement m = new Measurement();
                m.Name = TB_name.Text.Trim();
                m.Description = TB_description.Text.Trim();
                m.UseMilisecondsInterval = CHB_miliseconds.Checked;
                
                MeasurementsManager.Add(m);

            }
            else // update
            {
                // Edit mode changes the object returned by Get in place; each field is written
                // through a fresh Get call with the same index.
                MeasurementsManager.Get(myIndex).Name = TB_name.Text.Trim();
                MeasurementsManager.Get(myIndex).Description = TB_description.Text.Trim();
                MeasurementsManager.Get(myIndex).UseMilisecondsInterval = CHB_miliseconds.Checked;
            }

            this.Close();
        }

        private void CHB_miliseconds_CheckStateChanged(object sender, EventArgs e)
        {
            // Warns only when the user turns the option on after construction; unchecking it, or
            // any change made while constru is true, shows nothing.
            if (!constru && CHB_miliseconds.Checked)
            {
                MessageBox.Show(ConfigManager.myLanguageManager.Translate("This mode is for fast devices only! Please be aware using this mode can slow down your device."), ConfigManager.myLanguageManager.Translate("Important hint!"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        #endregion

        #region Designer Generated Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is released only on explicit disposal; base.Dispose runs in either case.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.MI_save = new System.Windows.Forms.MenuItem();
            this.MI_cancel = new System.Windows.Forms.MenuItem();
            this.TB_name = new System.Windows.Forms.TextBox();
            this.TB_description = new System.Windows.Forms.TextBox();
            this.LBL_name = new System.Windows.Forms.Label();
            this.LBL_description = new System.Windows.Forms.Label();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.DH = new DorsaVia.Windows.Forms.DialogHeader();
            this.CHB_miliseconds = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.MI_save);
            this.mainMenu1.MenuItems.Add(this.MI_cancel);
            // 
            // MI_save
            // 
            this.MI_save.Text = "Save";
            this.MI_save.Click += new System.EventHandler(this.MI_save_Click);
            // 
            // MI_cancel
            // 
            this.MI_cancel.Text = "Cancel";
            this.MI_cancel.Click += new System.EventHandler(this.MI_cancel_Click);
            // 
            // TB_name
            // 
            this.TB_name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_name.Location = new System.Drawing.Point(5, 45);
            this.TB_name.Name = "TB_name";
            this.TB_name.Size = new System.Drawing.Size(298, 21);
            this.TB_name.TabIndex = 0;
            // 
            // TB_description
            // 
            this.TB_description.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_description.Location = new System.Drawing.Point(5, 108);
            this.TB_description.Multiline = true;
            this.TB_description.Name = "TB_description";
            this.TB_description.Size = new System.Drawing.Size(298, 145);
            this.TB_description.TabIndex = 1;
            // 
            // LBL_name
            // 
            this.LBL_name.Location = new System.Drawing.Point(5, 29);
            this.LBL_name.Name = "LBL_name";
            this.LBL_name.Size = new System.Drawing.Size(230, 20);
            this.LBL_name.Text = "label1";
            // 
            // LBL_description
            // 
            this.LBL_description.Location = new System.Drawing.Point(5, 91);
            this.LBL_description.Name = "LBL_description";
            this.LBL_description.Size = new System.Drawing.Size(230, 20);
            this.LBL_description.Text = "label2";
            // 
            // DH
            // 
            this.DH.Dock = System.Windows.Forms.DockStyle.Top;
            this.DH.Location = new System.Drawing.Point(0, 0);
            this.DH.Name = "DH";
            this.DH.Size = new System.Drawing.Size(240, 25);
            this.DH.TabIndex = 4;
            // 
            // CHB_miliseconds
            // 
            this.CHB_miliseconds.Location = new System.Drawing.Point(5, 68);
            this.CHB_miliseconds.Name = "CHB_miliseconds";
            this.CHB_miliseconds.Size = new System.Drawing.Size(230, 21);
            this.CHB_miliseconds.TabIndex = 7;
            this.CHB_miliseconds.Text = "checkBox1";
            this.CHB_miliseconds.CheckStateChanged += new System.EventHandler(this.CHB_miliseconds_CheckStateChanged);
            // 
            // AddEditMeasurementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.CHB_miliseconds);
            this.Controls.Add(this.DH);
            this.Controls.Add(this.TB_description);
            this.Controls.Add(this.TB_name);
            this.Controls.Add(this.LBL_description);
            this.Controls.Add(this.LBL_name);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "AddEditMeasurementForm";
            this.Text = "GPSmeter";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
