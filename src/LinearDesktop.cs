/*
 * Builds and runs a borderless full-screen desktop form with four stacked bands: a status bar with
 * an address box and clock, a contents area, a page-indicator strip and a row of program buttons.
 * The contents and indicator bands each hold three left-docked sections: desktop, browser and
 * settings. Switching sections sets one section's width to the full band and the other two to
 * zero. Browser packages are laid side by side in one strip that is scrolled horizontally to show
 * the selected one. Bookmarks, package titles and a visited-sites HTML log are read from and
 * written to files in the working directory.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using LinearDesktop.Model;
using LinearDesktop.View;
using LinearDesktop.Controller;
using LinearDesktop.Controller.PageIndicators;
using LinearDesktop.Controller.DesktopBuilding;


namespace LinearDesktop
{
    /// <summary>
    /// Main desktop form.
    /// </summary>
    public class LinearDesktop : Form
    {

        /// <summary>
        /// Child panels of the form. The address-bar group under pnlCentre is hidden except in
        /// browser mode, and the three DT/BR/BM pairs are the switchable sections.
        /// </summary>
        Panel pnlStatusBase;
        Panel pnlIndicator;
        Panel pnlContents;
        Panel pnlProgramBase;
        Label time_lbl;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer time_update_timer;
        private Panel pnlIndicatorBR;
        private Panel pnlIndicatorBM;
        private Panel pnlIndicatorDT;
        private Panel pnlContentsBR;
        private Panel pnlContentsBM;
        private Panel pnlContentsDT;
        private Panel pnlPropBtn;
        private Panel pnlBkmrkBtn;
        private Panel pnlBrowser;
        private Panel pnlStatus;
        private Panel panel1;
        private Panel pnlBkmrk;
        private Panel pnlNavBk;
        private Panel pnlFavicon;
        private TextBox textBox1;
        private Panel pnlCentre;
        private Panel pnlLeft;
        private Panel pnlVstdLnks;
        private Panel panel2;
        private Panel panel4;
        private Panel panel3;
        private PictureBox pictureBox1;
        private Panel pnlProgramRight;
        private Panel pnlProgram;
        private Panel pnlBrowserPacks;
        private ToolTip toolTip1;
        private Panel pnlCloseBtn;
        private Panel pnlBrAni;


        /// <summary>
        /// Static so that the static setSelectedPackage can move it; InitializeComponent assigns
        /// it, so every instance of this form shares one selector marker.
        /// </summary>
        private static Panel pnlSelector;
        /// <summary>
        /// Number of browser packages created so far. It is also the index the next package takes
        /// in bookmarksHT and browser_pack_title_list, so it must stay below 26.
        /// </summary>
        int br_pack_count;
        /// <summary>
        /// BrowserPack objects in creation order; an entry's index equals its package number and
        /// its slot in pnlBrowserPacks.
        /// </summary>
        ArrayList browser_pack_list;
        /// <summary>
        /// Holds 26 package titles indexed by package number, filled by readBrowserPackageTitles
        /// and written back by saveBrowserPackageTitles.
        /// </summary>
        ArrayList browser_pack_title_list;
        /// <summary>
        /// Index of the package that the address box, back button and history button act on;
        /// setSelectedPackage changes it.
        /// </summary>
        private static int selected_package = 0;
        /// <summary>
        /// A 10x10 box centred on the last mouse-down over the bookmark icon. It is Rectangle.Empty
        /// when no drag is armed.
        /// </summary>
        Rectangle dragBoxFromMouseDown;
        /// <summary>
        /// Maps an int page number from 0 to 25 to an ArrayList of 32 BookmarkData entries, one for
        /// each grid cell.
        /// </summary>
        Hashtable bookmarksHT;
        /// <summary>
        /// Set only when Enter is pressed in the address box and cleared after the next completed
        /// document, so only navigations typed by the user are logged.
        /// </summary>
        bool log_history;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The timer and tooltip were created with this container, so disposing it releases
            // them too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinearDesktop));
            this.pnlContents = new System.Windows.Forms.Panel();
            this.pnlContentsBM = new System.Windows.Forms.Panel();
            this.pnlContentsBR = new System.Windows.Forms.Panel();
            this.pnlBrowserPacks = new System.Windows.Forms.Panel();
            this.pnlContentsDT = new System.Windows.Forms.Panel();
            this.time_update_timer = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlIndicator = new System.Windows.Forms.Panel();
            this.pnlIndicatorBM = new System.Windows.Forms.Panel();
            this.pnlIndicatorBR = new System.Windows.Forms.Panel();
            pnlSelector = new System.Windows.Forms.Panel();
            this.pnlIndicatorDT = new System.Windows.Forms.Panel();
            this.pnlStatusBase = new System.Windows.Forms.Panel();
            this.pnlBrowser = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlCentre = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlBkmrk = new System.Windows.Forms.Panel();
            this.pnlVstdLnks = new System.Windows.Forms.Panel();
            this.pnlFavicon = new System.Windows.Forms.Panel();
            this.pnlNavBk = new System.Windows.Forms.Panel();
            this.pnlBrAni = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.time_lbl = new System.Windows.Forms.Label();
            this.pnlProgramBase = new System.Windows.Forms.Panel();
            this.pnlProgram = new System.Windows.Forms.Panel();
            this.pnlProgramRight = new System.Windows.Forms.Panel();
            this.pnlCloseBtn = new System.Windows.Forms.Panel();
            this.pnlPropBtn = new System.Windows.Forms.Panel();
            this.pnlBkmrkBtn = new System.Windows.Forms.Panel();
            pnlContents.SuspendLayout();
            pnlContentsBR.SuspendLayout();
            pnlIndicator.SuspendLayout();
            pnlIndicatorBR.SuspendLayout();
            pnlStatusBase.SuspendLayout();
            pnlBrowser.SuspendLayout();
            panel1.SuspendLayout();
            pnlCentre.SuspendLayout();
            panel2.SuspendLayout();
            panel4.SuspendLayout();
            panel3.SuspendLayout();
            pnlFavicon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            pnlStatus.SuspendLayout();
            pnlProgramBase.SuspendLayout();
            pnlProgramRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContents
            // 
            pnlContents.AutoScroll = true;
            pnlContents.BackColor = System.Drawing.Color.Gold;
            pnlContents.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            pnlContents.Controls.Add(this.pnlContentsBM);
            pnlContents.Controls.Add(this.pnlContentsBR);
            pnlContents.Controls.Add(this.pnlContentsDT);
            pnlContents.Dock = System.Windows.Forms.DockStyle.Top;
            pnlContents.Font = new System.Drawing.Font("Bookman Old Style", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            pnlContents.ForeColor = System.Drawing.Color.Black;
            pnlContents.Location = new System.Drawing.Point(0, 24);
            pnlContents.Name = "pnlContents";
            pnlContents.Size = new System.Drawing.Size(680, 299);
            pnlContents.TabIndex = 3;
            // 
            // pnlContentsBM
            // 
            this.pnlContentsBM.BackColor = System.Drawing.SystemColors.Window;
            this.pnlContentsBM.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlContentsBM.Location = new System.Drawing.Point(40, 0);
            this.pnlContentsBM.Name = "pnlContentsBM";
            this.pnlContentsBM.Size = new System.Drawing.Size(10, 299);
            this.pnlContentsBM.TabIndex = 1;
            // 
            // pnlContentsBR
            // 
            this.pnlContentsBR.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlContentsBR.Controls.Add(this.pnlBrowserPacks);
            this.pnlContentsBR.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlContentsBR.Location = new System.Drawing.Point(20, 0);
            this.pnlContentsBR.Name = "pnlContentsBR";
            this.pnlContentsBR.Size = new System.Drawing.Size(20, 299);
            this.pnlContentsBR.TabIndex = 2;
            // 
            // pnlBrowserPacks
            // 
            this.pnlBrowserPacks.AutoSize = true;
            this.pnlBrowserPacks.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.pnlBrowserPacks.Location = new System.Drawing.Point(0, 0);
            this.pnlBrowserPacks.Name = "pnlBrowserPacks";
            this.pnlBrowserPacks.Size = new System.Drawing.Size(14, 100);
            this.pnlBrowserPacks.TabIndex = 0;
            // 
            // pnlContentsDT
            // 
            this.pnlContentsDT.AutoScroll = true;
            this.pnlContentsDT.BackColor = System.Drawing.SystemColors.Control;
            this.pnlContentsDT.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlContentsDT.Location = new System.Drawing.Point(0, 0);
            this.pnlContentsDT.Name = "pnlContentsDT";
            this.pnlContentsDT.Size = new System.Drawing.Size(20, 299);
            this.pnlContentsDT.TabIndex = 0;
            // 
            // time_update_timer
            // 
            this.time_update_timer.Interval = 6000;
            this.time_update_timer.Tick += new System.EventHandler(this.time_update_timer_Tick);
            // 
            // pnlIndicator
            // 
            pnlIndicator.BackgroundImage = global::LinearDesktop.Properties.Resources.bg_blue_tmd_dld;
            pnlIndicator.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            pnlIndicator.Controls.Add(this.pnlIndicatorBM);
            pnlIndicator.Controls.Add(this.pnlIndicatorBR);
            pnlIndicator.Controls.Add(this.pnlIndicatorDT);
            pnlIndicator.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlIndicator.Location = new System.Drawing.Point(0, 321);
            pnlIndicator.Name = "pnlIndicator";
            pnlIndicator.Size = new System.Drawing.Size(680, 27);
            pnlIndicator.TabIndex = 2;
            // 
            // pnlIndicatorBM
            // 
            this.pnlIndicatorBM.BackColor = System.Drawing.SystemColors.Control;
            this.pnlIndicatorBM.BackgroundImage = global::LinearDesktop.Properties.Resources.bg_orange_tmd_dld1;
            this.pnlIndicatorBM.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlIndicatorBM.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlIndicatorBM.Location = new System.Drawing.Point(30, 0);
            this.pnlIndicatorBM.Name = "pnlIndicatorBM";
            this.pnlIndicatorBM.Size = new System.Drawing.Size(17, 27);
            this.pnlIndicatorBM.TabIndex = 1;
            // 
            // pnlIndicatorBR
            // 
            this.pnlIndicatorBR.BackColor = System.Drawing.SystemColors.Control;
            this.pnlIndicatorBR.BackgroundImage = global::LinearDesktop.Properties.Resources.bg_green_tmd_dld2;
            this.pnlIndicatorBR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlIndicatorBR.Controls.Add(pnlSelector);
            this.pnlIndicatorBR.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlIndicatorBR.Location = new System.Drawing.Point(14, 0);
            this.pnlIndicatorBR.Name = "pnlIndicatorBR";
            this.pnlIndicatorBR.Size = new System.Drawing.Size(16, 27);
            this.pnlIndicatorBR.TabIndex = 2;
            // 
            // pnlSelector
            // 
            pnlSelector.BackColor = System.Drawing.Color.Transparent;
            pnlSelector.BackgroundImage = global::LinearDesktop.Properties.Resources.selector;
            pnlSelector.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            pnlSelector.Location = new System.Drawing.Point(3, 0);
            pnlSelector.Name = "pnlSelector";
            pnlSelector.Size = new System.Drawing.Size(7, 7);
            pnlSelector.TabIndex = 3;
            // 
            // pnlIndicatorDT
            // 
            this.pnlIndicatorDT.BackColor = System.Drawing.Color.Transparent;
            this.pnlIndicatorDT.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlIndicatorDT.Location = new System.Drawing.Point(0, 0);
            this.pnlIndicatorDT.Name = "pnlIndicatorDT";
            this.pnlIndicatorDT.Size = new System.Drawing.Size(14, 27);
            this.pnlIndicatorDT.TabIndex = 0;
            // 
            // pnlStatusBase
            // 
            this.pnlStatusBase.BackgroundImage = global::LinearDesktop.Properties.Resources.bg_gray_5p2;
            this.pnlStatusBase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlStatusBase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlStatusBase.Controls.Add(this.pnlBrowser);
            this.pnlStatusBase.Controls.Add(this.pnlStatus);
            this.pnlStatusBase.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlStatusBase.Location = new System.Drawing.Point(0, 0);
            this.pnlStatusBase.Name = "pnlStatusBase";
            this.pnlStatusBase.Size = new System.Drawing.Size(680, 24);
            this.pnlStatusBase.TabIndex = 0;
            // 
            // pnlBrowser
            // 
            this.pnlBrowser.BackColor = System.Drawing.Color.Transparent;
            this.pnlBrowser.Controls.Add(this.panel1);
            this.pnlBrowser.Controls.Add(this.pnlLeft);
            this.pnlBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBrowser.Location = new System.Drawing.Point(0, 0);
            this.pnlBrowser.Name = "pnlBrowser";
            this.pnlBrowser.Size = new System.Drawing.Size(564, 22);
            this.pnlBrowser.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.pnlCentre);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(63, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(501, 22);
            this.panel1.TabIndex = 3;
            // 
            // pnlCentre
            // 
            this.pnlCentre.BackColor = System.Drawing.Color.Transparent;
            this.pnlCentre.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCentre.Controls.Add(this.panel2);
            this.pnlCentre.Controls.Add(this.pnlFavicon);
            this.pnlCentre.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCentre.Location = new System.Drawing.Point(0, 0);
            this.pnlCentre.Name = "pnlCentre";
            this.pnlCentre.Size = new System.Drawing.Size(501, 22);
            this.pnlCentre.TabIndex = 7;
            this.pnlCentre.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(70, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(429, 20);
            this.panel2.TabIndex = 2;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.textBox1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.ForeColor = System.Drawing.Color.Black;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(377, 20);
            this.panel4.TabIndex = 1;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.textBox1.Location = new System.Drawing.Point(0, 4);
            this.textBox1.MinimumSize = new System.Drawing.Size(0, 16);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(377, 16);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.pnlBkmrk);
            this.panel3.Controls.Add(this.pnlVstdLnks);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(377, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(52, 20);
            this.panel3.TabIndex = 0;
            // 
            // pnlBkmrk
            // 
            this.pnlBkmrk.BackgroundImage = global::LinearDesktop.Properties.Resources.bookmark_0;
            this.pnlBkmrk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlBkmrk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBkmrk.Location = new System.Drawing.Point(0, 0);
            this.pnlBkmrk.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.pnlBkmrk.Name = "pnlBkmrk";
            this.pnlBkmrk.Size = new System.Drawing.Size(26, 20);
            this.pnlBkmrk.TabIndex = 4;
            this.pnlBkmrk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlBkmrk_MouseDown);
            this.pnlBkmrk.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlBkmrk_MouseMove);
            this.pnlBkmrk.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlBkmrk_MouseUp);
            // 
            // pnlVstdLnks
            // 
            this.pnlVstdLnks.BackColor = System.Drawing.Color.Transparent;
            this.pnlVstdLnks.BackgroundImage = global::LinearDesktop.Properties.Resources.history;
            this.pnlVstdLnks.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlVstdLnks.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlVstdLnks.Location = new System.Drawing.Point(26, 0);
            this.pnlVstdLnks.Margin = new System.Windows.Forms.Padding(0);
            this.pnlVstdLnks.Name = "pnlVstdLnks";
            this.pnlVstdLnks.Size = new System.Drawing.Size(26, 20);
            this.pnlVstdLnks.TabIndex = 2;
            this.pnlVstdLnks.Click += new System.EventHandler(this.pnlVstdLnks_Click);
            this.pnlVstdLnks.MouseEnter += new System.EventHandler(this.pnlVstdLnks_MouseEnter);
            this.pnlVstdLnks.MouseLeave += new System.EventHandler(this.pnlVstdLnks_MouseLeave);
            // 
            // pnlFavicon
            // 
            this.pnlFavicon.BackColor = System.Drawing.Color.White;
            this.pnlFavicon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlFavicon.Controls.Add(this.pnlNavBk);
            this.pnlFavicon.Controls.Add(this.pnlBrAni);
            this.pnlFavicon.Controls.Add(this.pictureBox1);
            this.pnlFavicon.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlFavicon.Location = new System.Drawing.Point(0, 0);
            this.pnlFavicon.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFavicon.Name = "pnlFavicon";
            this.pnlFavicon.Size = new System.Drawing.Size(70, 20);
            this.pnlFavicon.TabIndex = 1;
            // 
            // pnlNavBk
            // 
            this.pnlNavBk.BackColor = System.Drawing.Color.Transparent;
            this.pnlNavBk.BackgroundImage = global::LinearDesktop.Properties.Resources.backward1;
            this.pnlNavBk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlNavBk.Location = new System.Drawing.Point(2, 2);
            this.pnlNavBk.Margin = new System.Windows.Forms.Padding(0);
            this.pnlNavBk.Name = "pnlNavBk";
            this.pnlNavBk.Size = new System.Drawing.Size(16, 16);
            this.pnlNavBk.TabIndex = 2;
            this.pnlNavBk.Click += new System.EventHandler(this.pnlNavBk_Click);
            this.pnlNavBk.MouseHover += new System.EventHandler(this.pnlNavBk_MouseHover);
            // 
            // pnlBrAni
            // 
            this.pnlBrAni.BackColor = System.Drawing.Color.White;
            this.pnlBrAni.BackgroundImage = global::LinearDesktop.Properties.Resources.engine;
            this.pnlBrAni.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlBrAni.Location = new System.Drawing.Point(20, 2);
            this.pnlBrAni.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBrAni.Name = "pnlBrAni";
            this.pnlBrAni.Size = new System.Drawing.Size(24, 16);
            this.pnlBrAni.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.ErrorImage = global::LinearDesktop.Properties.Resources.njb_bmp_16x16;
            this.pictureBox1.Image = global::LinearDesktop.Properties.Resources.njb_bmp_16x16;
            this.pictureBox1.InitialImage = global::LinearDesktop.Properties.Resources.njb_bmp_16x16;
            this.pictureBox1.Location = new System.Drawing.Point(48, 2);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // pnlLeft
            // 
            this.pnlLeft.BackColor = System.Drawing.Color.Transparent;
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Padding = new System.Windows.Forms.Padding(2);
            this.pnlLeft.Size = new System.Drawing.Size(63, 22);
            this.pnlLeft.TabIndex = 5;
            // 
            // pnlStatus
            // 
            this.pnlStatus.BackColor = System.Drawing.Color.Transparent;
            this.pnlStatus.Controls.Add(this.time_lbl);
            this.pnlStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlStatus.Location = new System.Drawing.Point(564, 0);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(114, 22);
            this.pnlStatus.TabIndex = 3;
            // 
            // time_lbl
            // 
            this.time_lbl.BackColor = System.Drawing.Color.Transparent;
            this.time_lbl.Dock = System.Windows.Forms.DockStyle.Right;
            this.time_lbl.ForeColor = System.Drawing.Color.White;
            this.time_lbl.Location = new System.Drawing.Point(50, 0);
            this.time_lbl.Margin = new System.Windows.Forms.Padding(0);
            this.time_lbl.Name = "time_lbl";
            this.time_lbl.Padding = new System.Windows.Forms.Padding(3, 4, 3, 1);
            this.time_lbl.Size = new System.Drawing.Size(64, 22);
            this.time_lbl.TabIndex = 0;
            this.time_lbl.Text = "Time";
            this.time_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlProgramBase
            // 
            this.pnlProgramBase.BackgroundImage = global::LinearDesktop.Properties.Resources.bg_black_tmd_dld;
            this.pnlProgramBase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlProgramBase.Controls.Add(this.pnlProgram);
            this.pnlProgramBase.Controls.Add(this.pnlProgramRight);
            this.pnlProgramBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlProgramBase.Location = new System.Drawing.Point(0, 348);
            this.pnlProgramBase.Margin = new System.Windows.Forms.Padding(0);
            this.pnlProgramBase.Name = "pnlProgramBase";
            this.pnlProgramBase.Size = new System.Drawing.Size(680, 47);
            this.pnlProgramBase.TabIndex = 1;
            // 
            // pnlProgram
            // 
            this.pnlProgram.BackColor = System.Drawing.Color.Transparent;
            this.pnlProgram.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProgram.Location = new System.Drawing.Point(0, 0);
            this.pnlProgram.Name = "pnlProgram";
            this.pnlProgram.Size = new System.Drawing.Size(538, 47);
            this.pnlProgram.TabIndex = 4;
            this.pnlProgram.Click += new System.EventHandler(this.pnlProgram_Click);
            // 
            // pnlProgramRight
            // 
            this.pnlProgramRight.BackColor = System.Drawing.Color.Transparent;
            this.pnlProgramRight.Controls.Add(this.pnlCloseBtn);
            this.pnlProgramRight.Controls.Add(this.pnlPropBtn);
            this.pnlProgramRight.Controls.Add(this.pnlBkmrkBtn);
            this.pnlProgramRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlProgramRight.Location = new System.Drawing.Point(538, 0);
            this.pnlProgramRight.Name = "pnlProgramRight";
            this.pnlProgramRight.Size = new System.Drawing.Size(142, 47);
            this.pnlProgramRight.TabIndex = 3;
            // 
            // pnlCloseBtn
            // 
            this.pnlCloseBtn.BackgroundImage = global::LinearDesktop.Properties.Resources.logoff_open;
            this.pnlCloseBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlCloseBtn.Location = new System.Drawing.Point(94, 8);
            this.pnlCloseBtn.Name = "pnlCloseBtn";
            this.pnlCloseBtn.Size = new System.Drawing.Size(32, 32);
            this.pnlCloseBtn.TabIndex = 3;
            this.pnlCloseBtn.Click += new System.EventHandler(this.pnlCloseBtn_Click);
            this.pnlCloseBtn.MouseEnter += new System.EventHandler(this.pnlCloseBtn_MouseEnter);
            this.pnlCloseBtn.MouseLeave += new System.EventHandler(this.pnlCloseBtn_MouseLeave);
            // 
            // pnlPropBtn
            // 
            this.pnlPropBtn.BackColor = System.Drawing.Color.Transparent;
            this.pnlPropBtn.BackgroundImage = global::LinearDesktop.Properties.Resources.prefs;
            this.pnlPropBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlPropBtn.Location = new System.Drawing.Point(52, 8);
            this.pnlPropBtn.Name = "pnlPropBtn";
            this.pnlPropBtn.Size = new System.Drawing.Size(32, 32);
            this.pnlPropBtn.TabIndex = 1;
            this.pnlPropBtn.Visible = false;
            this.pnlPropBtn.Click += new System.EventHandler(this.pnlPropBtn_Click);
            this.pnlPropBtn.MouseEnter += new System.EventHandler(this.pnlPropBtn_MouseEnter);
            this.pnlPropBtn.MouseLeave += new System.EventHandler(this.pnlPropBtn_MouseLeave);
            // 
            // pnlBkmrkBtn
            // 
            this.pnlBkmrkBtn.BackColor = System.Drawing.Color.Transparent;
            this.pnlBkmrkBtn.BackgroundImage = global::LinearDesktop.Properties.Resources.bookmark_11;
            this.pnlBkmrkBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlBkmrkBtn.Location = new System.Drawing.Point(10, 8);
            this.pnlBkmrkBtn.Name = "pnlBkmrkBtn";
            this.pnlBkmrkBtn.Size = new System.Drawing.Size(32, 32);
            this.pnlBkmrkBtn.TabIndex = 2;
            this.pnlBkmrkBtn.Click += new System.EventHandler(this.pnlBkmrkBtn_Click);
            this.pnlBkmrkBtn.MouseEnter += new System.EventHandler(this.pnlBkmrkBtn_MouseEnter);
            this.pnlBkmrkBtn.MouseLeave += new System.EventHandler(this.pnlBkmrkBtn_MouseLeave);
            // 
            // LinearDesktop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(680, 395);
            this.Controls.Add(pnlIndicator);
            this.Controls.Add(pnlContents);
            this.Controls.Add(this.pnlStatusBase);
            this.Controls.Add(this.pnlProgramBase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "LinearDesktop";
            this.Text = "DalvaVel® Desktop";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LinearDesktop_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LinearDesktop_KeyDown);
            pnlContents.ResumeLayout(false);
            pnlContentsBR.ResumeLayout(false);
            pnlContentsBR.PerformLayout();
            pnlIndicator.ResumeLayout(false);
            pnlIndicatorBR.ResumeLayout(false);
            this.pnlStatusBase.ResumeLayout(false);
            this.pnlBrowser.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlCentre.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.pnlFavicon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            pnlStatus.ResumeLayout(false);
            this.pnlProgramBase.ResumeLayout(false);
            this.pnlProgramRight.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Builds the controls, starts the clock and prepares empty package lists. Bookmarks,
        /// titles and layout come from the public read and set methods, which callers invoke
        /// afterwards.
        /// </summary>
        public LinearDesktop()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            this.InitializeComponent();
            // The interval is 6000 ms, so the label keeps its "Time" placeholder for about six
            // seconds until the first tick.
            time_update_timer.Start();
            // Both lists must exist before readBrowserPackageTitles or any package is added,
            // because those methods call Add and indexing on them.
            browser_pack_list = new ArrayList();
            browser_pack_title_list = new ArrayList();

            // Hands the engine icon panel to the animation helper, which the browser events and
            // status updates then trigger through BrowsingActivity.
            BrowsingActivityAnimation.Initialize(pnlBrAni);

            //  add tooltips
            toolTip1.SetToolTip(this.pnlProgram, "Desktop");
            toolTip1.SetToolTip(this.pnlBkmrkBtn, "Browsing");
            toolTip1.SetToolTip(this.pnlCloseBtn, "Exit");

        }

        //  set desktop dimension
        void setDesktop(int height, int width)
        {
            // Manual start position is needed for the (0,0) location to take effect instead of a
            // system-chosen one.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(0, 0);
            this.Height = height;
            this.Width = width;
        }

        //  set SatusBase dimension
        void setStatusPanel(int x, int y, int height, int width, Color clor)
        {
            pnlStatusBase.Location = new Point(x, y);
            pnlStatusBase.Height = height;
            pnlStatusBase.Width = width;
            pnlStatusBase.BackColor = clor;
            // Splits the status bar 25/75 with integer division, so for a width of 683 the parts
            // are 170 and 512 and one pixel is lost.
            pnlStatus.Width = (width * 25) / 100;
            pnlBrowser.Width = (width * 75) / 100;
        }

        //  set DesktopPanel dimension with Programs
        void setProgramsPanel(int x, int y, int height, int width, Color clor)
        {
            pnlProgramBase.Location = new Point(x, y);
            pnlProgramBase.Height = height;
            pnlProgramBase.Width = width;
            pnlProgramBase.BackColor = clor;
        }


        //  set IndicatorPanel dimension
        void setIndicatorPanel(int x, int y, int height, int width, Color clor)
        {
            pnlIndicator.Location = new Point(x, y);
            pnlIndicator.Height = height;
            pnlIndicator.Width = width;
            pnlIndicator.BackColor = clor;

            // Starts in desktop mode, with the desktop indicator section taking the full width and
            // the other two collapsed to zero.
            pnlIndicatorDT.Width = width;
            pnlIndicatorBM.Width = 0;
            pnlIndicatorBR.Width = 0;
        }

        //  set ContentsPanel dimension
        void setContentsPanel(int x, int y, int height, int width, Color clor)
        {
            pnlContents.Location = new Point(x, y);
            pnlContents.Height = height;
            pnlContents.Width = width;
            pnlContents.BackColor = clor;

            // As with the indicator strip, the desktop contents section is given full width and
            // the browser and settings sections are zeroed.
            pnlContentsDT.Width = width;
            pnlContentsBM.Width = 0;
            pnlContentsBR.Width = 0;
            // The package strip starts zero wide and grows through AutoSize as packages are added.
            // It matches the contents height so each package can fill it.
            pnlBrowserPacks.Width = 0;
            pnlBrowserPacks.Height = height;
        }

        //  set LinearDesktop dimension
        public void setLinearDesktop(PreferenceData pref_data)
        {
            // Takes the screen size from preferences and derives every band's position from it.
            int ldheight = pref_data.getScreenHeight();
            int ldwidth = pref_data.getScreenWidth();
            //  set dimension
            setDesktop(ldheight, ldwidth);

            //  status panel
            int spheight;
            int spwidth;
            Color spcolor;

            spheight = pref_data.getStatusPanelHeight();
            spwidth = pref_data.getStatusPanelWidth();
            spcolor = pref_data.getStatusPanelColour();

            //  program panel
            int ppheight;
            int ppwidth;
            Color ppcolor;

            ppheight = pref_data.getProgramsPanelHeight();
            ppwidth = pref_data.getProgramsPanelWidth();
            ppcolor = pref_data.getProgramsPanelColour();

            //  page indicator panel
            int ipheight;
            int ipwidth;
            Color ipcolor;

            ipheight = pref_data.getIndicatorPanelHeight();
            ipwidth = pref_data.getIndicatorPanelWidth();
            ipcolor = pref_data.getIndicatorPanelColour();

            //  contents panel
            int cpheight;
            int cpwidth;
            Color cpcolor;

            cpheight = pref_data.getContentsPanelHeight();
            cpwidth = pref_data.getContentsPanelWidth();
            cpcolor = pref_data.getContentsPanelColour();

            //  calculate locations
            int pppanel_locat_Y;
            int pipanel_locat_Y;
            int cppanel_locat_Y;

            // Stacks the bands upward from the bottom. With a height of 768, programs 47 high and
            // indicators 27 high, programs start at y=721 and indicators at y=694, and contents
            // start just below the status bar.
            pppanel_locat_Y = ldheight - ppheight;
            pipanel_locat_Y = pppanel_locat_Y - ipheight;
            cppanel_locat_Y = spheight;

            //  initialize each panels
            setStatusPanel(1, 1, spheight, spwidth, spcolor);
            setProgramsPanel(1, pppanel_locat_Y, ppheight, ppwidth, ppcolor);
            setIndicatorPanel(1, pipanel_locat_Y, ipheight, ipwidth, ipcolor);
            setContentsPanel(1, cppanel_locat_Y, cpheight, cpwidth, cpcolor);

        }

        /// <summary>
        /// Exposes the desktop contents section so callers can place desktop pages into it.
        /// </summary>
        public Panel getPanelDTContents()
        {
            return pnlContentsDT;
        }

        /// <summary>
        /// Exposes the horizontal strip holding every browser package, so indicators can scroll it.
        /// </summary>
        public Panel getPanelBRPacks()
        {
            return pnlBrowserPacks;
        }

        //  user defined programs to be loaded
        ArrayList userDefinedPrograms()
        {
            // Returns null both when programs.txt is missing and when it has no usable line, and
            // addProgramContents treats either case as a signal to use the defaults.
            ArrayList userPrograms = null;
            if (File.Exists("programs.txt"))
            {
                //  initialization
                userPrograms = new ArrayList();

                //  read user defined programs from programs.txt
                StreamReader oProgsRd = File.OpenText("programs.txt");

                //  parse each program
                while (!oProgsRd.EndOfStream)
                {
                    String stLine = oProgsRd.ReadLine();

                    stLine = stLine.Trim();

                    // The extension test is case-sensitive and runs after trimming, so "calc.exe "
                    // is kept and "CALC.EXE" is skipped.
                    if (stLine.EndsWith(".exe") || stLine.EndsWith(".cpl") || stLine.EndsWith(".msc"))
                    {
                        userPrograms.Add(stLine);
                    }
                }
                // The reader is closed only after a full read; an exception while reading leaves
                // it to be finalized.
                oProgsRd.Close();

                // return null if user defined programs is empty
                if (userPrograms.Count == 0)
                {
                    //  array list is now empty
                    userPrograms = null;
                }
            }
            return userPrograms;
        }

        //  add default contents to the program panel
        public void addProgramContents()
        {
            // A user list, when present, replaces the built-in programs entirely rather than
            // adding to them.
            ArrayList UserDefinedProgArr = userDefinedPrograms();

            if (UserDefinedProgArr != null)
            {
                // count how many user defined programs to insert
                int progCount = UserDefinedProgArr.Count;

                // include not more than fifteen programs
                if (progCount > 15)
                {
                    // Lines beyond the fifteenth are ignored; they are read but never get a
                    // button.
                    progCount = 15;
                }

                //  add user defined programs from the program array
                for (int a = 0; a < progCount; a++)
                {
                    //  insert a program into the program panel
                    this.addProgramButton((String)UserDefinedProgArr[a]);
                }
            }
            else
            {
                //  add default programs to the program panel
                this.addProgramButton("c:\\windows\\system32\\cmd.exe");
                // Fixed system paths are used; a missing file still gets a FileInfo, and what the
                // button then shows is decided by ZPProgramPack.
                this.addProgramButton("c:\\windows\\system32\\notepad.exe");
                this.addProgramButton("c:\\windows\\system32\\write.exe");
                this.addProgramButton("c:\\windows\\system32\\mspaint.exe");
                this.addProgramButton("c:\\windows\\system32\\calc.exe");
                this.addProgramButton("c:\\windows\\system32\\taskmgr.exe");
                this.addProgramButton("c:\\windows\\system32\\control.exe");
                this.addProgramButton("c:\\windows\\explorer.exe");
            }
        }


        //  here is where we create program contents for zero point
        private void addProgramButton(string progname)
        {
            // Buttons are added in call order, and the program panel's layout decides where each
            // one appears.
            FileInfo fleInfo = new FileInfo(progname);
            Panel pnlProgPack = this.getZPProgramPack(fleInfo);
            pnlProgram.Controls.Add(pnlProgPack);
        }

        //  zero point program button program
        private Panel getZPProgramPack(FileInfo file)
        {
            // Uses the programs band height for both sides, so each button is square and as tall
            // as the band.
            int prgHeight = pnlProgramBase.Height;

            // Initialize must run before getBasePanel so the panel holds the file's content.
            ZPProgramPack zpProgPack = new ZPProgramPack(prgHeight,prgHeight);
            zpProgPack.Initialize(file);

            return zpProgPack.getBasePanel();
        }

        //  insert Desktop Page Indicator
        public void insertDTPageIndicator(PageIndicator a_pge_indktr)
        {
            // Refresh forces an immediate repaint so a new indicator shows up at once.
            pnlIndicatorDT.Controls.Add(a_pge_indktr.getPageIndicatorBase());
            pnlIndicatorDT.Refresh();
        }

        //  insert Settings Page Indicator
        public void insertBMPageIndicator(PageIndicator a_pge_indktr)
        {
            // Settings indicators go into the section that only becomes visible when
            // bringSettingsElementsAtFront widens it.
            pnlIndicatorBM.Controls.Add(a_pge_indktr.getPageIndicatorBase());
        }

        //  insert Browser Page Indicator
        public void insertBRPageIndicator(BrowserPackageIndicator a_pge_indktr)
        {
            // Browser indicators go after pnlSelector, which is always child 0 here. Indicator n
            // therefore sits at control index n+1, which pnlClose_Click relies on.
            pnlIndicatorBR.Controls.Add(a_pge_indktr.getPageIndicatorBase());
        }

        //  insert Desktop Page
        public Panel insertDTContentPage(PageIndicator a_pge_indktr)
        {
            // The indicator's position is the page number and places the page horizontally. With a
            // contents width of 680, page 2 goes to x=1360 inside the scrolling desktop section.
            int base_address = a_pge_indktr.getPageIndicatorPosition();
            Panel contentpanel = getNewContentPanel();
            contentpanel.Location = new Point(contentpanel.Width * base_address, 0);
            pnlContentsDT.Controls.Add(contentpanel);
            pnlContentsDT.Refresh();
            return contentpanel;
        }

        //  insert system contents into a content panel
        public void addSystemContents(Panel ctntpnl,string base_address)
        {
            // Both overloads size the pack to the whole contents band and add its base panel into
            // the given page. They differ only in the arguments passed to
            // ZeroPointPack.Initialize.
            ZeroPointPack zero_point_pack = new ZeroPointPack(this.pnlContents.Height,this.pnlContents.Width);
            zero_point_pack.Initialize(base_address,true);
             Panel pnl = zero_point_pack.getBasePanel();
             ctntpnl.Controls.Add(pnl);
        }

        //  insert system contents into a content panel
        public void addSystemContents(Panel ctntpnl, string base_address1, string base_address2)
        {
            ZeroPointPack zero_point_pack = new ZeroPointPack(this.pnlContents.Height, this.pnlContents.Width);
            zero_point_pack.Initialize(base_address1, base_address2);
            Panel pnl = zero_point_pack.getBasePanel();
            ctntpnl.Controls.Add(pnl);
        }

        //  creates a new content page
        Panel getNewContentPanel()
        {
            Panel newpanel = new Panel();
            newpanel.BackColor = System.Drawing.Color.White;
            // Leaves 17 pixels of the band's height free, so a page does not fill the contents
            // band.
            newpanel.Height = pnlContents.Height - 17;
            newpanel.Width = pnlContents.Width;

            return newpanel;
        }


        void time_update_timer_Tick(object sender, System.EventArgs e)
        {
            // Shows only hours and minutes, so a six-second tick keeps the clock at most that far
            // behind.
            time_lbl.Text = DateTime.Now.ToShortTimeString();
        }

        /// <summary>
        /// Switches to browser mode, which also keeps the address bar visible.
        /// </summary>
        void pnlBkmrkBtn_Click(object sender, System.EventArgs e)
        {
            this.bringBrowserElementsAtFront();
        }

        void bringBrowserElementsAtFront()
        {
            // The three sections are left-docked in one band, so setting their widths decides
            // which one shows; the indicator strip is switched in step with the contents.
            pnlContentsDT.Width = 0;
            pnlContentsBR.Width = pnlContents.Width;
            pnlContentsBM.Width = 0;

            pnlIndicatorDT.Width = 0;
            pnlIndicatorBR.Width = pnlIndicator.Width;
            pnlIndicatorBM.Width = 0;

            // The address bar shows only in browser mode; the other two mode switches hide it.
            pnlCentre.Show();
        }

        void bringDesktopElementsAtFront()
        {
            pnlContentsDT.Width = pnlContents.Width;
            pnlContentsBR.Width = 0;
            pnlContentsBM.Width = 0;

            pnlIndicatorDT.Width = pnlIndicator.Width;
            pnlIndicatorBR.Width = 0;
            pnlIndicatorBM.Width = 0;

            pnlCentre.Hide();
        }

        void bringSettingsElementsAtFront()
        {
            pnlContentsDT.Width = 0;
            pnlContentsBR.Width = 0;
            pnlContentsBM.Width = pnlContents.Width;

            pnlIndicatorDT.Width = 0;
            pnlIndicatorBR.Width = 0;
            pnlIndicatorBM.Width = pnlIndicator.Width;

            pnlCentre.Hide();
        }


        void pnlPropBtn_Click(object sender, System.EventArgs e)
        {
            this.bringSettingsElementsAtFront();
        }

        void pnlProgram_Click(object sender, System.EventArgs e)
        {
            this.bringDesktopElementsAtFront();
        }

        private void loadFirstBookmarkedSite(BrowserPack bpk, int pos)
        {
            // The scroll offset is based on the primary screen's width, not the package panel's
            // width. With a 1366-pixel screen, package 2 moves the strip to x=-2732.
            int pnlBrWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            int spos = pos * pnlBrWidth;
            pnlBrowserPacks.Location = new Point(0 - spos, 0);
            // The bpk argument is not used, which is why pnlClose_Click can pass null.
            setSelectedPackage(pos);
        }

        /// <summary>
        /// Handler for each package's own "new" button, wired in setBrowserPackageButtonsEvents.
        /// </summary>
        void pnlNew_Click(object sender, System.EventArgs e)
        {
            // Limited to 26 because bookmarksHT and the title list each hold exactly 26 entries
            // that InitializeBrowserApplication indexes by the current count.
            if (br_pack_count < 26)
            {
                BrowserPack bpk = this.InitializeBrowserApplication();

                Panel pnlbrpck = bpk.getBasePanel();

                Image bkgd_img = global::LinearDesktop.Properties.Resources.bg_marker_23;

                BrowserPackageIndicator pge_indctr = this.newPageIndicator(br_pack_count, pnlBrowserPacks, bkgd_img);

                this.insertBRPageIndicator(pge_indctr);

                // The count rises before scrolling, so br_pack_count - 1 on the next call is the
                // index of the package just added.
                br_pack_count++;

                toolTip1.SetToolTip(pge_indctr.getPageIndicatorLabel(), bpk.getPackageTitle());

                // Stores the indicator on the package panel so updateIndicatorToolTip can find it
                // from the package later.
                pnlbrpck.Tag = pge_indctr;

                this.loadFirstBookmarkedSite(bpk, br_pack_count - 1);
            }
            else
            {
                // Shows a message and adds nothing once all 26 slots are used.
                MessageBox.Show("Visit http://community.example/forum and let us know.");
            }
        }

        /// <summary>
        /// Adds a package and selects it without scrolling. Unlike pnlNew_Click it does not check
        /// the 26 limit, so callers must keep the count below 26.
        /// </summary>
        public void addBrowserPackage()
        {
            BrowserPack bpk = this.InitializeBrowserApplication();

            Panel pnlbrpck = bpk.getBasePanel();

            Image bkgd_img = global::LinearDesktop.Properties.Resources.bg_marker_23;

            BrowserPackageIndicator pge_indctr = this.newPageIndicator(br_pack_count, pnlBrowserPacks, bkgd_img);

            this.insertBRPageIndicator(pge_indctr);

            // Selecting before incrementing gives the selector the new package's index.
            setSelectedPackage(br_pack_count);
            br_pack_count++;

            toolTip1.SetToolTip(pge_indctr.getPageIndicatorLabel(), bpk.getPackageTitle());
            pnlbrpck.Tag = pge_indctr;
        }



        //  create a new browser package
        public BrowserPack InitializeBrowserApplication()
        {
            int packageHeight = pnlContents.Height;
            int packageWidth = pnlContents.Width;

            // The Hashtable keys are boxed ints, so a boxed int of the same value finds the page.
            // readBookmarks and readBrowserPackageTitles must have run, or this lookup and the
            // next one fail.
            ArrayList bookmarks_lst = (ArrayList)bookmarksHT[br_pack_count];

            String brzrPackageTitle = (String)browser_pack_title_list[br_pack_count];

            //  create new browser package
            BrowserPack browserPack = new BrowserPack(packageHeight, packageWidth, br_pack_count, brzrPackageTitle, bookmarks_lst,this,this.toolTip1);

            Panel pnlnew = browserPack.getNewPanel();
            Panel pnlclose = browserPack.getClosePanel();

            // Every package's new and close buttons go to the same form handlers, which always act
            // on the last package rather than the one clicked.
            this.setBrowserPackageButtonsEvents(pnlnew, pnlclose);

            WebBrowser wbbroser = browserPack.getWebBrowser();
            this.setBrowserEvents(wbbroser);

            Panel pnlnewbrpack = browserPack.getBasePanel();

            // The number of packages already in the strip gives the slot, so the new panel sits
            // right after the last one.
            int pnlSize = pnlBrowserPacks.Controls.Count;
            pnlnewbrpack.Location = new Point(pnlnewbrpack.Width * pnlSize, 0);
            pnlBrowserPacks.Controls.Add(pnlnewbrpack);

            // Added last, so this list, the strip's controls and the package numbers keep the same
            // order.
            browser_pack_list.Add(browserPack);

            return browserPack;
        }

        BrowserPackageIndicator newPageIndicator(int position, Panel content_panel, Image bkgd_img)
        {
            BrowserPackageIndicator page_indicator = new BrowserPackageIndicator(position, content_panel, bkgd_img);
            int pgeWd = page_indicator.getPageIndicatorBase().Width;
            // Spaces indicators 10 pixels apart after a 30-pixel margin. With a 25-pixel
            // indicator, position 3 lands at x=135.
            page_indicator.setPageIndicatorLocation((position * (pgeWd + 10)) + 30, 4);
            return page_indicator;
        }

        void setBrowserPackageButtonsEvents(Panel pnlnew, Panel pnlclose)
        {
            pnlnew.Click += new System.EventHandler(this.pnlNew_Click);
            pnlnew.MouseEnter += new System.EventHandler(this.pnlnew_MouseEnter);
            pnlnew.MouseLeave += new System.EventHandler(this.pnlnew_MouseLeave);

            pnlclose.Click += new EventHandler(pnlClose_Click);
            pnlclose.MouseEnter += new System.EventHandler(this.pnlclose_MouseEnter);
            pnlclose.MouseLeave += new System.EventHandler(this.pnlclose_MouseLeave);
        }

        void pnlnew_MouseLeave(object sender, EventArgs e)
        {
            // The same handlers serve every package's buttons, so the panel to restyle is taken
            // from sender.
            Panel pnlAnimnew = (Panel)sender;
            pnlAnimnew.BackgroundImage = global::LinearDesktop.Properties.Resources.gonew_0;
        }

        void pnlnew_MouseEnter(object sender, EventArgs e)
        {
            Panel pnlAnimnew = (Panel)sender;
            pnlAnimnew.BackgroundImage = global::LinearDesktop.Properties.Resources.gonew_1;
        }

        void pnlclose_MouseLeave(object sender, EventArgs e)
        {
            Panel pnlAnimclose = (Panel)sender;
            pnlAnimclose.BackgroundImage = global::LinearDesktop.Properties.Resources.close_5;
        }

        void pnlclose_MouseEnter(object sender, EventArgs e)
        {
            Panel pnlAnimclose = (Panel)sender;
            pnlAnimclose.BackgroundImage = global::LinearDesktop.Properties.Resources.close_7;
        }

        void pnlClose_Click(object sender, EventArgs e)
        {
            // Always keeps at least one package, and only the last one is removed.
            if (br_pack_count > 1)
            {
                // Index br_pack_count, not br_pack_count - 1, because pnlSelector occupies index 0
                // of this panel.
                pnlIndicatorBR.Controls.RemoveAt(br_pack_count);
                pnlBrowserPacks.Controls.RemoveAt(br_pack_count - 1);
                browser_pack_list.RemoveAt(br_pack_count - 1);
                br_pack_count--;
                // If the selected package was the one removed, the view scrolls to the new last
                // package and selects it.
                if (selected_package >= br_pack_count)
                    this.loadFirstBookmarkedSite(null, br_pack_count - 1);
            }
        }

        void setBrowserEvents(WebBrowser wbbrowsr)
        {
            // Every package's browser reports to the same form handlers, so the address bar shows
            // whichever browser finished last.
            wbbrowsr.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.wbbrowsr_DocumentCompleted);
            wbbrowsr.StatusTextChanged += new System.EventHandler(this.wbbrowsr_StatusTextChanged);
        }

        void wbbrowsr_StatusTextChanged(object sender, EventArgs e)
        {
            BrowsingActivityAnimation.BrowsingActivity();
        }

        void wbbrowsr_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            WebBrowser webBrowser = (WebBrowser)sender;
            String brwsrTitle = webBrowser.DocumentTitle;
            // Url must be set when a document completes, since it is read without a null check.
            String linkToWebsite = webBrowser.Url.AbsoluteUri;
            String imageName = Guid.NewGuid().ToString();
            // The first 13 characters of a GUID string are 8 hex digits, a hyphen and 4 hex
            // digits, giving a name that is hard to repeat for the thumbnail path.
            String imageNameFormat = "data//images//" + imageName.Substring(0, 13) + ".png";
            // Page and grid position are -1 because the bookmark has no slot yet; a drop target
            // must set them before updateBookmarks can use this data.
            BookmarkData bkmrkdta = new BookmarkData(brwsrTitle, linkToWebsite, imageNameFormat, -1, -1);
            // The icon URL is built from the host alone, so every page on a site shares one icon.
            String faviconLink = @"http://" + webBrowser.Url.Host + @"/favicon.ico";
            pictureBox1.ImageLocation = faviconLink;
            pictureBox1.Refresh();
            // The bookmark icon's Tag carries the latest page, which pnlBkmrk_MouseMove hands to
            // drag and drop.
            pnlBkmrk.Tag = bkmrkdta;
            this.updateStatusElements(linkToWebsite, true);
            if (this.log_history)
            {
                addInHistory(faviconLink, brwsrTitle, linkToWebsite);
            }
            // Cleared after each completed document, so later loads such as link clicks are not
            // logged until Enter is pressed again.
            this.log_history = false;
        }
        /// <summary>
        /// Writes each visit as one self-contained line of HTML, with title, URL and icon link
        /// HTML-encoded, so removeRepeatedLines can compare whole lines.
        /// </summary>
        void addInHistory(String link2favicon, String title, String url)
        {
            const String part1 = "<div id=\"website\">";
            const String part11 = "<div id=\"website_image\" style=\"background-image: url('";

            const String part12 = "')\";>";

            const String part13 = "</div>";
            const String part2 = "<div id=\"website_detail\">";
            String part3 = "<div id=\"website_title\">" + System.Net.WebUtility.HtmlEncode(title) + "</div>";
            const String part4 = "<div id=\"website_link\">";

            String encodedUrl = System.Net.WebUtility.HtmlEncode(url);
            String part5 = "<a href=\"" + encodedUrl + "\" style=\"text-decoration: none\">" + encodedUrl + "</a>";
            const String part6 = "</div>";
            const String part7 = "</div>";
            const String part8 = "</div>";
            // Joins the pieces into nested div blocks with no line breaks.
            String part9 = part1 + part11 + System.Net.WebUtility.HtmlEncode(link2favicon) + part12 + part13 + part2 + part3 + part4 + part5 + part6 + part7 + part8;
            String HistoryPath = Environment.CurrentDirectory + "\\VisitedSites.html";
            // AppendText creates the file on first use, and later visits add to its end.
            StreamWriter strWr = File.AppendText(HistoryPath);
            strWr.WriteLine(part9);
            strWr.Close();
        }
        /// <summary>
        /// Deletes later copies of any line and all blank lines, then rewrites the file. A, B, A,
        /// blank becomes A, B.
        /// </summary>
        void removeRepeatedLines()
        {
            String HistoryPath = Environment.CurrentDirectory + "\\VisitedSites.html";
            if (!File.Exists(HistoryPath))
                return;
            String[] carr = File.ReadAllLines(HistoryPath);
            int c, d;
            String txt;
            for (c = 0; c < carr.Length; c++)
            {
                txt = carr[c];
                // Lines already blanked as duplicates are skipped, so each kept line is the first
                // copy of its text.
                if (!txt.Equals(""))
                {
                    for (d = 0; d < carr.Length; d++)
                    {
                        if (c != d)
                        {
                            if (txt.Equals(carr[d]))
                                carr[d] = "";
                        }
                    }
                }
            }

            // CreateText truncates the file, so only the surviving lines remain.
            StreamWriter strWr = File.CreateText(HistoryPath);
            for (int lineIndex = 0; lineIndex < carr.Length; lineIndex++)
            {
                if (!carr[lineIndex].Equals(""))
                    strWr.WriteLine(carr[lineIndex]);
            }
            strWr.Close();
        }

        //  sets the current active packet
        public static void setSelectedPackage(int nr)
        {
            // Moves the selector dot 35 pixels per package after a 40-pixel offset, so package 3
            // puts it at x=145.
            LinearDesktop.selected_package = nr;

            int newLctn = (selected_package * 35) + 40;
            pnlSelector.Location = new Point(newLctn, 0);
        }

        /// <summary>
        /// Any edit, whether typed or set by code, marks the page as not yet bookmarkable.
        /// </summary>
        void textBox1_TextChanged(object sender, EventArgs e)
        {
            pnlBkmrk.BackgroundImage = global::LinearDesktop.Properties.Resources.bookmark_0;
        }

        void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            int cp = 0;

            if (e.KeyChar == (char)Keys.Enter)
            {
                // Walks the list to the selected index, so nothing happens if selected_package is
                // past the end.
                foreach (BrowserPack bpack in browser_pack_list)
                {
                    if (cp == selected_package)
                    {
                        // Set before Navigate so the DocumentCompleted that follows logs this
                        // visit.
                        this.log_history = true;
                        WebBrowser wbbrowser = bpack.getWebBrowser();
                        wbbrowser.Navigate(textBox1.Text);
                        BrowsingActivityAnimation.BrowsingActivity();
                        break;
                    }
                    cp++;
                }
            }
        }

        void pnlBkmrk_MouseDown(object sender, MouseEventArgs e)
        {
            Size dragSize = SystemInformation.DragSize;
            // The system drag size is replaced by a fixed 10x10 box.
            dragSize.Width = 10; dragSize.Height = 10;
            // Remember the location of the mouse.
            dragBoxFromMouseDown =
                new Rectangle(new Point(e.X - (dragSize.Width / 2),
                e.Y - (dragSize.Height / 2)), dragSize);
        }

        void pnlBkmrk_MouseMove(object sender, MouseEventArgs e)
        {
            Panel item = (Panel)sender;
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                item.Cursor = Cursors.Hand;
                // If the mouse has moved outside the rectangle, start the drag
                // and drop operation.
                if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    // The Tag holds the BookmarkData set by the last completed document, or null
                    // if no page has loaded yet.
                    BookmarkData bkmrkdta = (BookmarkData)item.Tag;
                    item.DoDragDrop(bkmrkdta, DragDropEffects.All);
                }
            }
        }

        void pnlBkmrk_MouseUp(object sender, MouseEventArgs e)
        {
            // Disarms the drag so a later move cannot start one without a new mouse-down.
            this.dragBoxFromMouseDown = Rectangle.Empty;
        }

        void saveBookmarksData()
        {
            try
            {
                // File.Create truncates the old file first, so a failed write leaves the copy made
                // by readBookmarks as the only good one.
                FileStream fs = File.Create("bookmarks.data");
                StreamWriter sr = new StreamWriter(fs);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(sr.BaseStream, bookmarksHT);
                sr.Close();
            }
            catch (Exception)
            {
                MessageBox.Show("Bookmarks are not saved, you may need to rename bookmarks.bak to bookmarks.data");
            }
        }

        //  Save browser package titles at the closing time
        void saveBrowserPackageTitles()
        {
            try
            {
                StreamWriter sr = File.CreateText("njbdesktop.data");
                // Exactly 26 lines are written, one per title slot. An index error inside the try
                // is reported by the same message.
                for (int a = 0; a < 26; a++)
                {
                    sr.WriteLine(browser_pack_title_list[a]);
                }
                sr.Close();
            }
            catch (Exception)
            {
                MessageBox.Show("Bookmark collection titles are not saved.");
            }
        }

        void pnlCloseBtn_Click(object sender, System.EventArgs e)
        {
            // Saves state and removes duplicate history lines before closing, because the close
            // handler does nothing.
            this.saveBookmarksData();
            this.saveBrowserPackageTitles();
            removeRepeatedLines();
            Close(); // normal way to close the form
            // Exits the whole message loop, not only this form.
            System.Windows.Forms.Application.Exit();
        }

        void LinearDesktop_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        //  read browser package titles
        public bool readBrowserPackageTitles()
        {
            bool init_mrkd = true;
            try
            {
                String ln;
                StreamReader sr = File.OpenText("njbdesktop.data");
                // A shorter file makes ReadLine return null, and that null is stored as a title.
                for (int a = 0; a < 26; a++)
                {
                    ln = sr.ReadLine();
                    browser_pack_title_list.Add(ln);
                }
                sr.Close();
            }
            catch (FileNotFoundException)
            {
                // Without the file, titles default to "Page 0" through "Page 25".
                for (int a = 0; a < 26; a++)
                {
                    String ind = "Page " + Convert.ToString(a);
                    browser_pack_title_list.Add(ind);
                }
            }
            catch (Exception)
            {
                // Other errors return false and can leave the list partly filled.
                init_mrkd = false;
            }
            return init_mrkd;
        }

        public bool readBookmarks()
        {
            bool init_mrkd = true;
            try
            {
                // Copying first makes a missing data file raise FileNotFoundException here, which
                // leads to defaults while still returning true.
                File.Copy("bookmarks.data", "bookmarks.bak", true); //just in case anything goes wrong
                FileStream fs = File.OpenRead("bookmarks.data");
                StreamReader sr = new StreamReader(fs);
                BinaryFormatter bf = new BinaryFormatter();
                // The binder is built from the three types a saved bookmark table holds.
                bf.Binder = new SavedDataBinder(typeof(Hashtable), typeof(ArrayList), typeof(BookmarkData));
                using (sr)
                    bookmarksHT = (Hashtable)bf.Deserialize(sr.BaseStream);
            }
            catch (FileNotFoundException)
            {
                InitializeBookmarks();
            }
            catch (Exception)
            {
                // A corrupt or unreadable file gives false, yet the table is still reset to
                // defaults so packages can be created.
                init_mrkd = false;
                InitializeBookmarks();
            }
            return init_mrkd;
        }

        private void InitializeBookmarks()
        {
            this.bookmarksHT = new Hashtable();
            // Builds 26 pages of 8 rows by 4 columns, so each page has 32 placeholders with grid
            // positions 1 to 32.
            for (int a = 0; a < 26; a++)
            {
                int p = 1;
                ArrayList page = new ArrayList();
                for (int y = 0; y < 8; y++)
                {
                    for (int x = 0; x < 4; x++)
                    {
                        BookmarkData b = new BookmarkData("Empty", "about:blank", "", a, p);
                        page.Add(b);
                        p++;
                    }
                }
                // Keys are boxed int page numbers, matching the lookups in
                // InitializeBrowserApplication and updateBookmarks.
                bookmarksHT.Add(a, page);
            }
        }

        public void updateStatusElements(string url, bool bkmrk_ready)
        {
            System.Drawing.Bitmap bkmark_img;
            // Chooses the full icon when the page can be bookmarked and the empty one otherwise.
            if (bkmrk_ready)
            {
                bkmark_img = global::LinearDesktop.Properties.Resources.bookmark;
            }
            else
            {
                bkmark_img = global::LinearDesktop.Properties.Resources.bookmark_0;
            }
            //  after the text, whose change handler sets the not-ready icon
            textBox1.Text = url;
            pnlBkmrk.BackgroundImage = bkmark_img;
            BrowsingActivityAnimation.BrowsingActivity();
        }

        public void updateBookmarks(BookmarkData newbkmrk)
        {
            // The page must be a key from 0 to 25 and the position from 1 to 32; the grid position
            // is 1-based.
            int pgNr = newbkmrk.getPageNr();
            int pos = newbkmrk.getGridPosition();

            ArrayList ptr2content = (ArrayList)bookmarksHT[pgNr];

            // Replaces one cell in place; with position 1 the entry at index 0 is swapped and the
            // list length stays 32.
            ptr2content.RemoveAt(pos - 1);
            ptr2content.Insert(pos - 1, newbkmrk);

            // The same list instance is stored again, so this remove and re-add leaves the table's
            // contents unchanged.
            bookmarksHT.Remove(pgNr);
            bookmarksHT.Add(pgNr, ptr2content);
        }

        public void updateIndicatorToolTip()
        {
            // Assumes a package exists at selected_package.
            BrowserPack selctedPack = (BrowserPack)browser_pack_list[selected_package];
            BrowserPackageIndicator ind = (BrowserPackageIndicator)selctedPack.getBasePanel().Tag;
            toolTip1.SetToolTip(ind.getPageIndicatorLabel(), selctedPack.getPackageTitle());
            // Copies the package's current title into the list that saveBrowserPackageTitles
            // writes on exit.
            browser_pack_title_list.RemoveAt(selected_package);
            browser_pack_title_list.Insert(selected_package, selctedPack.getPackageTitle());
        }

        void pnlVstdLnks_Click(object sender, EventArgs e)
        {
            BrowserPack selctedPack = (BrowserPack)browser_pack_list[selected_package];
            String HistoryPath = Environment.CurrentDirectory + "\\VisitedSites.html";
            // Opens the local history log in the selected package's browser.
            selctedPack.getWebBrowser().Navigate(HistoryPath);
        }

        void pnlVstdLnks_MouseLeave(object sender, EventArgs e)
        {
            this.pnlVstdLnks.BackgroundImage = global::LinearDesktop.Properties.Resources.history;
        }

        void pnlVstdLnks_MouseEnter(object sender, EventArgs e)
        {
            this.pnlVstdLnks.BackgroundImage = global::LinearDesktop.Properties.Resources.history_sel;
        }

        void pnlPropBtn_MouseEnter(object sender, EventArgs e)
        {
            this.pnlPropBtn.BackgroundImage = global::LinearDesktop.Properties.Resources.prefs_sel_1;
        }

        void pnlPropBtn_MouseLeave(object sender, EventArgs e)
        {
            this.pnlPropBtn.BackgroundImage = global::LinearDesktop.Properties.Resources.prefs;
        }

        void pnlBkmrkBtn_MouseEnter(object sender, EventArgs e)
        {
            this.pnlBkmrkBtn.BackgroundImage = global::LinearDesktop.Properties.Resources.bookmark_111;
            pnlCentre.Show();
        }
        void pnlBkmrkBtn_MouseLeave(object sender, EventArgs e)
        {
            this.pnlBkmrkBtn.BackgroundImage = global::LinearDesktop.Properties.Resources.bookmark_11;
            // The address bar stays up after the hover ends only when the browser section is the
            // one showing.
            if (this.pnlContentsBR.Width == 0)
                pnlCentre.Hide();
        }
        void pnlCloseBtn_MouseEnter(object sender, EventArgs e)
        {
            this.pnlCloseBtn.BackgroundImage = global::LinearDesktop.Properties.Resources.logoff_close;
        }

        void pnlCloseBtn_MouseLeave(object sender, EventArgs e)
        {
            this.pnlCloseBtn.BackgroundImage = global::LinearDesktop.Properties.Resources.logoff_open;
        }

        void pnlNavBk_Click(object sender, EventArgs e)
        {
            BrowserPack selctedPack = (BrowserPack)browser_pack_list[selected_package];
            // Going back is attempted only when the browser reports there is history to return to.
            if (selctedPack.getWebBrowser().CanGoBack) { selctedPack.getWebBrowser().GoBack(); }
        }


        void pnlNavBk_MouseHover(object sender, EventArgs e)
        {
            // The tooltip text depends on whether the selected browser can go back at the moment
            // of hovering.
            BrowserPack selctedPack = (BrowserPack)browser_pack_list[selected_package];
            if (selctedPack.getWebBrowser().CanGoBack)
                toolTip1.SetToolTip(this.pnlNavBk, "You can go back");
            else
                toolTip1.SetToolTip(this.pnlNavBk, "There is nothing to go back to.");
        }

        /// <summary>
        /// Wired to KeyDown with KeyPreview on, but it has no body, so key presses pass through
        /// unchanged.
        /// </summary>
        private void LinearDesktop_KeyDown(object sender, KeyEventArgs e)
        {

        }

    }
}
