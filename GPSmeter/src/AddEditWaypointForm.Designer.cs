namespace GPSmeter
{
    partial class AddEditWaypointForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage TP_general;
        private System.Windows.Forms.TabPage TP_position;
        private System.Windows.Forms.TextBox TB_name;
        private System.Windows.Forms.TextBox TB_description;
        private System.Windows.Forms.MenuItem MI_save;
        private System.Windows.Forms.MenuItem MI_cancel;
        private System.Windows.Forms.Label LBL_description;
        private System.Windows.Forms.Label LBL_name;
        private System.Windows.Forms.TabPage TP_image;
        private System.Windows.Forms.Button BTN_search;
        private System.Windows.Forms.Button BTN_clear;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button BTN_cur;
        private DorsaVia.Windows.Forms.DialogHeader DH;
        private GPSmeter.Controls.CoordsEnterControl coordsEnterControl1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel PNL_left;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel PNL_top;
        private System.Windows.Forms.Panel panel2;
        
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.TP_general = new System.Windows.Forms.TabPage();
            this.TB_description = new System.Windows.Forms.TextBox();
            this.TB_name = new System.Windows.Forms.TextBox();
            this.LBL_description = new System.Windows.Forms.Label();
            this.LBL_name = new System.Windows.Forms.Label();
            this.TP_position = new System.Windows.Forms.TabPage();
            this.BTN_cur = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.coordsEnterControl1 = new GPSmeter.Controls.CoordsEnterControl();
            this.PNL_left = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.PNL_top = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.TP_image = new System.Windows.Forms.TabPage();
            this.BTN_search = new System.Windows.Forms.Button();
            this.BTN_clear = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.DH = new DorsaVia.Windows.Forms.DialogHeader();
            this.tabControl1.SuspendLayout();
            this.TP_general.SuspendLayout();
            this.TP_position.SuspendLayout();
            this.TP_image.SuspendLayout();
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
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.TP_general);
            this.tabControl1.Controls.Add(this.TP_position);
            this.tabControl1.Controls.Add(this.TP_image);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(240, 243);
            this.tabControl1.TabIndex = 0;
            // 
            // TP_general
            // 
            this.TP_general.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.TP_general.Controls.Add(this.TB_description);
            this.TP_general.Controls.Add(this.TB_name);
            this.TP_general.Controls.Add(this.LBL_description);
            this.TP_general.Controls.Add(this.LBL_name);
            this.TP_general.Location = new System.Drawing.Point(0, 0);
            this.TP_general.Name = "TP_general";
            this.TP_general.Size = new System.Drawing.Size(240, 220);
            this.TP_general.Text = "General";
            // 
            // TB_description
            // 
            this.TB_description.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.TB_description.Location = new System.Drawing.Point(5, 62);
            this.TB_description.Multiline = true;
            this.TB_description.Name = "TB_description";
            this.TB_description.Size = new System.Drawing.Size(230, 150);
            this.TB_description.TabIndex = 1;
            // 
            // TB_name
            // 
            this.TB_name.Location = new System.Drawing.Point(5, 21);
            this.TB_name.Name = "TB_name";
            this.TB_name.Size = new System.Drawing.Size(230, 21);
            this.TB_name.TabIndex = 0;
            // 
            // LBL_description
            // 
            this.LBL_description.Location = new System.Drawing.Point(5, 46);
            this.LBL_description.Name = "LBL_description";
            this.LBL_description.Size = new System.Drawing.Size(230, 20);
            this.LBL_description.Text = "Description";
            // 
            // LBL_name
            // 
            this.LBL_name.Location = new System.Drawing.Point(5, 5);
            this.LBL_name.Name = "LBL_name";
            this.LBL_name.Size = new System.Drawing.Size(230, 20);
            this.LBL_name.Text = "Name";
            // 
            // TP_position
            // 
            this.TP_position.AutoScroll = true;
            this.TP_position.Controls.Add(this.BTN_cur);
            this.TP_position.Controls.Add(this.panel3);
            this.TP_position.Controls.Add(this.coordsEnterControl1);
            this.TP_position.Controls.Add(this.PNL_left);
            this.TP_position.Controls.Add(this.panel1);
            this.TP_position.Controls.Add(this.PNL_top);
            this.TP_position.Controls.Add(this.panel2);
            this.TP_position.Location = new System.Drawing.Point(0, 0);
            this.TP_position.Name = "TP_position";
            this.TP_position.Size = new System.Drawing.Size(240, 220);
            this.TP_position.Text = "Position";
            // 
            // BTN_cur
            // 
            this.BTN_cur.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(175)))), ((int)(((byte)(175)))));
            this.BTN_cur.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_cur.Location = new System.Drawing.Point(5, 170);
            this.BTN_cur.Name = "BTN_cur";
            this.BTN_cur.Size = new System.Drawing.Size(230, 45);
            this.BTN_cur.TabIndex = 6;
            this.BTN_cur.Text = "Use current GPS position";
            this.BTN_cur.Click += new System.EventHandler(this.BTN_cur_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(5, 165);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(230, 5);
            // 
            // coordsEnterControl1
            // 
            this.coordsEnterControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.coordsEnterControl1.Location = new System.Drawing.Point(5, 5);
            this.coordsEnterControl1.Name = "coordsEnterControl1";
            this.coordsEnterControl1.Size = new System.Drawing.Size(230, 160);
            this.coordsEnterControl1.TabIndex = 9;
            // 
            // PNL_left
            // 
            this.PNL_left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.PNL_left.Dock = System.Windows.Forms.DockStyle.Left;
            this.PNL_left.Location = new System.Drawing.Point(0, 5);
            this.PNL_left.Name = "PNL_left";
            this.PNL_left.Size = new System.Drawing.Size(5, 210);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(235, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(5, 210);
            // 
            // PNL_top
            // 
            this.PNL_top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.PNL_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.PNL_top.Location = new System.Drawing.Point(0, 0);
            this.PNL_top.Name = "PNL_top";
            this.PNL_top.Size = new System.Drawing.Size(240, 5);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 215);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 5);
            // 
            // TP_image
            // 
            this.TP_image.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.TP_image.Controls.Add(this.BTN_search);
            this.TP_image.Controls.Add(this.BTN_clear);
            this.TP_image.Controls.Add(this.pictureBox1);
            this.TP_image.Location = new System.Drawing.Point(0, 0);
            this.TP_image.Name = "TP_image";
            this.TP_image.Size = new System.Drawing.Size(232, 217);
            this.TP_image.Text = "TP_image";
            // 
            // BTN_search
            // 
            // BTN_search and BTN_clear are 24 high: Mono draws no caption on a button lower than
            // its font's line plus 10 px.
            this.BTN_search.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BTN_search.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(175)))), ((int)(((byte)(175)))));
            this.BTN_search.Location = new System.Drawing.Point(107, 189);
            this.BTN_search.Name = "BTN_search";
            this.BTN_search.Size = new System.Drawing.Size(128, 24);
            this.BTN_search.TabIndex = 2;
            this.BTN_search.Text = "Search";
            this.BTN_search.Click += new System.EventHandler(this.BTN_search_Click);
            // 
            // BTN_clear
            // 
            this.BTN_clear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BTN_clear.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(175)))), ((int)(((byte)(175)))));
            this.BTN_clear.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.BTN_clear.Location = new System.Drawing.Point(5, 189);
            this.BTN_clear.Name = "BTN_clear";
            this.BTN_clear.Size = new System.Drawing.Size(98, 24);
            this.BTN_clear.TabIndex = 1;
            this.BTN_clear.Text = "Clear";
            this.BTN_clear.Click += new System.EventHandler(this.BTN_clear_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.pictureBox1.Location = new System.Drawing.Point(1, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(230, 183);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // DH
            // 
            this.DH.Dock = System.Windows.Forms.DockStyle.Top;
            this.DH.Location = new System.Drawing.Point(0, 0);
            this.DH.Name = "DH";
            this.DH.Size = new System.Drawing.Size(240, 25);
            this.DH.TabIndex = 1;
            // 
            // AddEditWaypointForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.DH);
            this.Menu = this.mainMenu1;
            this.Name = "AddEditWaypointForm";
            this.Text = "GPSmeter";
            this.Load += new System.EventHandler(this.AddEditWaypointForm_Load);
            this.Resize += new System.EventHandler(this.AddEditWaypointForm_Resize);
            this.tabControl1.ResumeLayout(false);
            this.TP_general.ResumeLayout(false);
            this.TP_position.ResumeLayout(false);
            this.TP_image.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
