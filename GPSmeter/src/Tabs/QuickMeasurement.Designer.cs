namespace GPSmeter.Tabs
{
    partial class QuickMeasurement
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.myTimer = new System.Windows.Forms.Timer();
            this.LBL_track_text = new System.Windows.Forms.Label();
            this.LBL_strecke = new System.Windows.Forms.Label();
            this.LBL_beeline = new System.Windows.Forms.Label();
            this.LBL_beeline_text = new System.Windows.Forms.Label();
            this.LBL_diffh = new System.Windows.Forms.Label();
            this.LBL_diffh_text = new System.Windows.Forms.Label();
            this.LBL_maxalt = new System.Windows.Forms.Label();
            this.LBL_curpos = new System.Windows.Forms.Label();
            this.LBL_curpos_text = new System.Windows.Forms.Label();
            this.LBL_startpos = new System.Windows.Forms.Label();
            this.LBL_startpos_text = new System.Windows.Forms.Label();
            this.BTN_action = new GPSmeter.Core.MyButton();
            this.BTN_pause = new GPSmeter.Core.MyButton();
            this.PNL_status = new System.Windows.Forms.Panel();
            this.PNL_sepa = new System.Windows.Forms.Panel();
            this.LBL_status = new System.Windows.Forms.Label();
            this.BTN_reset = new GPSmeter.Core.MyButton();
            this.LBL_curpos_alt = new System.Windows.Forms.Label();
            this.LBL_startpos_alt = new System.Windows.Forms.Label();
            this.LBL_minalt = new System.Windows.Forms.Label();
            this.LBL_topspeed = new System.Windows.Forms.Label();
            this.LBL_messzeit = new System.Windows.Forms.Label();
            this.LBL_messpunkte = new System.Windows.Forms.Label();
            this.PNL_status.SuspendLayout();
            this.SuspendLayout();
            // 
            // myTimer
            // 
            this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
            // 
            // LBL_track_text
            // 
            this.LBL_track_text.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_track_text.ForeColor = System.Drawing.Color.Black;
            this.LBL_track_text.Location = new System.Drawing.Point(5, 66);
            this.LBL_track_text.Name = "LBL_track_text";
            this.LBL_track_text.Size = new System.Drawing.Size(115, 20);
            this.LBL_track_text.Text = "Strecke [km]";
            // 
            // LBL_strecke
            // 
            this.LBL_strecke.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_strecke.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.LBL_strecke.ForeColor = System.Drawing.Color.Black;
            this.LBL_strecke.Location = new System.Drawing.Point(5, 82);
            this.LBL_strecke.Name = "LBL_strecke";
            this.LBL_strecke.Size = new System.Drawing.Size(115, 35);
            this.LBL_strecke.Text = "999,99";
            // 
            // LBL_beeline
            // 
            this.LBL_beeline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.LBL_beeline.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_beeline.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.LBL_beeline.ForeColor = System.Drawing.Color.Black;
            this.LBL_beeline.Location = new System.Drawing.Point(121, 82);
            this.LBL_beeline.Name = "LBL_beeline";
            this.LBL_beeline.Size = new System.Drawing.Size(115, 35);
            this.LBL_beeline.Text = "999,99";
            this.LBL_beeline.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_beeline_text
            // 
            this.LBL_beeline_text.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.LBL_beeline_text.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_beeline_text.ForeColor = System.Drawing.Color.Black;
            this.LBL_beeline_text.Location = new System.Drawing.Point(120, 66);
            this.LBL_beeline_text.Name = "LBL_beeline_text";
            this.LBL_beeline_text.Size = new System.Drawing.Size(116, 20);
            this.LBL_beeline_text.Text = "Luftlinie [m]";
            this.LBL_beeline_text.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_diffh
            // 
            this.LBL_diffh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_diffh.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.LBL_diffh.ForeColor = System.Drawing.Color.Black;
            this.LBL_diffh.Location = new System.Drawing.Point(5, 134);
            this.LBL_diffh.Name = "LBL_diffh";
            this.LBL_diffh.Size = new System.Drawing.Size(115, 35);
            this.LBL_diffh.Text = "999,99";
            // 
            // LBL_diffh_text
            // 
            this.LBL_diffh_text.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_diffh_text.ForeColor = System.Drawing.Color.Black;
            this.LBL_diffh_text.Location = new System.Drawing.Point(5, 121);
            this.LBL_diffh_text.Name = "LBL_diffh_text";
            this.LBL_diffh_text.Size = new System.Drawing.Size(115, 20);
            this.LBL_diffh_text.Text = "diff. Höhe [km]";
            // 
            // LBL_maxalt
            // 
            this.LBL_maxalt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.LBL_maxalt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_maxalt.ForeColor = System.Drawing.Color.Black;
            this.LBL_maxalt.Location = new System.Drawing.Point(121, 116);
            this.LBL_maxalt.Name = "LBL_maxalt";
            this.LBL_maxalt.Size = new System.Drawing.Size(115, 20);
            this.LBL_maxalt.Text = "Höhenmeter [km]";
            this.LBL_maxalt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_curpos
            // 
            this.LBL_curpos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.LBL_curpos.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_curpos.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LBL_curpos.ForeColor = System.Drawing.Color.Black;
            this.LBL_curpos.Location = new System.Drawing.Point(121, 199);
            this.LBL_curpos.Name = "LBL_curpos";
            this.LBL_curpos.Size = new System.Drawing.Size(115, 35);
            this.LBL_curpos.Text = "999,99";
            this.LBL_curpos.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_curpos_text
            // 
            this.LBL_curpos_text.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.LBL_curpos_text.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_curpos_text.ForeColor = System.Drawing.Color.Black;
            this.LBL_curpos_text.Location = new System.Drawing.Point(103, 179);
            this.LBL_curpos_text.Name = "LBL_curpos_text";
            this.LBL_curpos_text.Size = new System.Drawing.Size(133, 20);
            this.LBL_curpos_text.Text = "Höhenmeter [km]";
            this.LBL_curpos_text.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_startpos
            // 
            this.LBL_startpos.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_startpos.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LBL_startpos.ForeColor = System.Drawing.Color.Black;
            this.LBL_startpos.Location = new System.Drawing.Point(5, 199);
            this.LBL_startpos.Name = "LBL_startpos";
            this.LBL_startpos.Size = new System.Drawing.Size(115, 35);
            this.LBL_startpos.Text = "999,99";
            // 
            // LBL_startpos_text
            // 
            this.LBL_startpos_text.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_startpos_text.ForeColor = System.Drawing.Color.Black;
            this.LBL_startpos_text.Location = new System.Drawing.Point(5, 179);
            this.LBL_startpos_text.Name = "LBL_startpos_text";
            this.LBL_startpos_text.Size = new System.Drawing.Size(115, 20);
            this.LBL_startpos_text.Text = "diff. Höhe [km]";
            // 
            // BTN_action
            // 
            this.BTN_action.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_action.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_action.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_action.BackgroundImage = null;
            this.BTN_action.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_action.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_action.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_action.ImageIndex = -1;
            this.BTN_action.ImageList = null;
            this.BTN_action.Location = new System.Drawing.Point(3, 19);
            this.BTN_action.Name = "BTN_action";
            this.BTN_action.Size = new System.Drawing.Size(32, 32);
            this.BTN_action.TabIndex = 32;
            this.BTN_action.Click += new System.EventHandler(this.BTN_action_Click);
            // 
            // BTN_pause
            // 
            this.BTN_pause.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_pause.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_pause.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_pause.BackgroundImage = null;
            this.BTN_pause.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_pause.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_pause.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_pause.ImageIndex = -1;
            this.BTN_pause.ImageList = null;
            this.BTN_pause.Location = new System.Drawing.Point(37, 19);
            this.BTN_pause.Name = "BTN_pause";
            this.BTN_pause.Size = new System.Drawing.Size(32, 32);
            this.BTN_pause.TabIndex = 33;
            this.BTN_pause.Click += new System.EventHandler(this.BTN_pause_Click);
            // 
            // PNL_status
            // 
            this.PNL_status.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(175)))), ((int)(((byte)(175)))));
            this.PNL_status.Controls.Add(this.PNL_sepa);
            this.PNL_status.Controls.Add(this.LBL_status);
            this.PNL_status.Dock = System.Windows.Forms.DockStyle.Top;
            this.PNL_status.Location = new System.Drawing.Point(0, 0);
            this.PNL_status.Name = "PNL_status";
            this.PNL_status.Size = new System.Drawing.Size(240, 16);
            // 
            // PNL_sepa
            // 
            this.PNL_sepa.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.PNL_sepa.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PNL_sepa.Location = new System.Drawing.Point(0, 15);
            this.PNL_sepa.Name = "PNL_sepa";
            this.PNL_sepa.Size = new System.Drawing.Size(240, 1);
            // 
            // LBL_status
            // 
            this.LBL_status.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.LBL_status.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_status.ForeColor = System.Drawing.Color.White;
            this.LBL_status.Location = new System.Drawing.Point(0, 0);
            this.LBL_status.Name = "LBL_status";
            this.LBL_status.Size = new System.Drawing.Size(240, 16);
            this.LBL_status.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BTN_reset
            // 
            this.BTN_reset.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_reset.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_reset.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_reset.BackgroundImage = null;
            this.BTN_reset.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_reset.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_reset.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_reset.ImageIndex = -1;
            this.BTN_reset.ImageList = null;
            this.BTN_reset.Location = new System.Drawing.Point(71, 19);
            this.BTN_reset.Name = "BTN_reset";
            this.BTN_reset.Size = new System.Drawing.Size(32, 32);
            this.BTN_reset.TabIndex = 48;
            this.BTN_reset.Click += new System.EventHandler(this.BTN_reset_Click);
            // 
            // LBL_curpos_alt
            // 
            this.LBL_curpos_alt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.LBL_curpos_alt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_curpos_alt.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LBL_curpos_alt.ForeColor = System.Drawing.Color.Black;
            this.LBL_curpos_alt.Location = new System.Drawing.Point(121, 234);
            this.LBL_curpos_alt.Name = "LBL_curpos_alt";
            this.LBL_curpos_alt.Size = new System.Drawing.Size(115, 18);
            this.LBL_curpos_alt.Text = "999,99";
            this.LBL_curpos_alt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_startpos_alt
            // 
            this.LBL_startpos_alt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_startpos_alt.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LBL_startpos_alt.ForeColor = System.Drawing.Color.Black;
            this.LBL_startpos_alt.Location = new System.Drawing.Point(5, 234);
            this.LBL_startpos_alt.Name = "LBL_startpos_alt";
            this.LBL_startpos_alt.Size = new System.Drawing.Size(115, 18);
            this.LBL_startpos_alt.Text = "999,99";
            // 
            // LBL_minalt
            // 
            this.LBL_minalt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.LBL_minalt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_minalt.ForeColor = System.Drawing.Color.Black;
            this.LBL_minalt.Location = new System.Drawing.Point(121, 136);
            this.LBL_minalt.Name = "LBL_minalt";
            this.LBL_minalt.Size = new System.Drawing.Size(115, 20);
            this.LBL_minalt.Text = "Höhenmeter [km]";
            this.LBL_minalt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_topspeed
            // 
            this.LBL_topspeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.LBL_topspeed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_topspeed.ForeColor = System.Drawing.Color.Black;
            this.LBL_topspeed.Location = new System.Drawing.Point(121, 156);
            this.LBL_topspeed.Name = "LBL_topspeed";
            this.LBL_topspeed.Size = new System.Drawing.Size(115, 20);
            this.LBL_topspeed.Text = "Höhenmeter [km]";
            this.LBL_topspeed.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_messzeit
            // 
            this.LBL_messzeit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.LBL_messzeit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_messzeit.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.LBL_messzeit.ForeColor = System.Drawing.Color.Black;
            this.LBL_messzeit.Location = new System.Drawing.Point(120, 16);
            this.LBL_messzeit.Name = "LBL_messzeit";
            this.LBL_messzeit.Size = new System.Drawing.Size(116, 24);
            this.LBL_messzeit.Text = "00:12:11.3s";
            this.LBL_messzeit.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.LBL_messzeit.ParentChanged += new System.EventHandler(this.LBL_messzeit_ParentChanged);
            // 
            // LBL_messpunkte
            // 
            this.LBL_messpunkte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.LBL_messpunkte.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.LBL_messpunkte.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LBL_messpunkte.ForeColor = System.Drawing.Color.Black;
            this.LBL_messpunkte.Location = new System.Drawing.Point(120, 37);
            this.LBL_messpunkte.Name = "LBL_messpunkte";
            this.LBL_messpunkte.Size = new System.Drawing.Size(116, 14);
            this.LBL_messpunkte.Text = "1231212312 Messpunkte";
            this.LBL_messpunkte.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // QuickMeasurement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.Controls.Add(this.LBL_curpos_text);
            this.Controls.Add(this.LBL_messpunkte);
            this.Controls.Add(this.LBL_diffh);
            this.Controls.Add(this.LBL_diffh_text);
            this.Controls.Add(this.LBL_topspeed);
            this.Controls.Add(this.LBL_minalt);
            this.Controls.Add(this.LBL_curpos_alt);
            this.Controls.Add(this.LBL_startpos_alt);
            this.Controls.Add(this.BTN_reset);
            this.Controls.Add(this.PNL_status);
            this.Controls.Add(this.BTN_action);
            this.Controls.Add(this.BTN_pause);
            this.Controls.Add(this.LBL_curpos);
            this.Controls.Add(this.LBL_startpos);
            this.Controls.Add(this.LBL_startpos_text);
            this.Controls.Add(this.LBL_maxalt);
            this.Controls.Add(this.LBL_messzeit);
            this.Controls.Add(this.LBL_beeline);
            this.Controls.Add(this.LBL_beeline_text);
            this.Controls.Add(this.LBL_strecke);
            this.Controls.Add(this.LBL_track_text);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "QuickMeasurement";
            this.Size = new System.Drawing.Size(240, 282);
            this.EnabledChanged += new System.EventHandler(this.QuickMeasurement_EnabledChanged);
            this.PNL_status.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer myTimer;
        private System.Windows.Forms.Label LBL_track_text;
        private System.Windows.Forms.Label LBL_strecke;
        private System.Windows.Forms.Label LBL_beeline;
        private System.Windows.Forms.Label LBL_beeline_text;
        private System.Windows.Forms.Label LBL_diffh;
        private System.Windows.Forms.Label LBL_diffh_text;
        private System.Windows.Forms.Label LBL_maxalt;
        private System.Windows.Forms.Label LBL_curpos;
        private System.Windows.Forms.Label LBL_curpos_text;
        private System.Windows.Forms.Label LBL_startpos;
        private System.Windows.Forms.Label LBL_startpos_text;
        private GPSmeter.Core.MyButton BTN_action;
        private GPSmeter.Core.MyButton BTN_pause;
        private System.Windows.Forms.Panel PNL_status;
        private System.Windows.Forms.Panel PNL_sepa;
        private System.Windows.Forms.Label LBL_status;
        private GPSmeter.Core.MyButton BTN_reset;
        private System.Windows.Forms.Label LBL_curpos_alt;
        private System.Windows.Forms.Label LBL_startpos_alt;
        private System.Windows.Forms.Label LBL_minalt;
        private System.Windows.Forms.Label LBL_topspeed;
        private System.Windows.Forms.Label LBL_messzeit;
        private System.Windows.Forms.Label LBL_messpunkte;
    }
}
