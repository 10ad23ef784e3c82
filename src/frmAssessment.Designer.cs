namespace BRANELOR
{
    partial class frmAssessment
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssessment));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuUpdateContent = new System.Windows.Forms.MenuItem();
            this.menuOptions = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.panelPopup = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.treeViewNav = new System.Windows.Forms.TreeView();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.labelQuestionNumber = new System.Windows.Forms.Label();
            this.labelSection = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.sip = new Microsoft.WindowsCE.Forms.InputPanel();
            this.panelNav = new System.Windows.Forms.Panel();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonPrev = new System.Windows.Forms.Button();
            this.panelQuestion = new System.Windows.Forms.Panel();
            this.labelQuestion = new System.Windows.Forms.Label();
            this.panelAnswer = new System.Windows.Forms.Panel();
            this.panelWelcome = new System.Windows.Forms.Panel();
            this.buttonStart = new System.Windows.Forms.Button();
            this.labelWelcome = new System.Windows.Forms.Label();
            this.panelThanks = new System.Windows.Forms.Panel();
            this.labelThanks = new System.Windows.Forms.Label();
            this.panelPopup.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panelNav.SuspendLayout();
            this.panelQuestion.SuspendLayout();
            this.panelWelcome.SuspendLayout();
            this.panelThanks.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.menuUpdateContent);
            this.menuItem1.MenuItems.Add(this.menuOptions);
            this.menuItem1.MenuItems.Add(this.menuAbout);
            this.menuItem1.Text = "Menu";
            // 
            // menuUpdateContent
            // 
            this.menuUpdateContent.Text = "Update Content...";
            this.menuUpdateContent.Click += new System.EventHandler(this.menuUpdateContent_Click);
            // 
            // menuOptions
            // 
            this.menuOptions.Text = "Options...";
            this.menuOptions.Click += new System.EventHandler(this.menuOptions_Click);
            // 
            // menuAbout
            // 
            this.menuAbout.Text = "About...";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // toolBar1
            // 
            this.toolBar1.Buttons.Add(this.toolBarButton1);
            this.toolBar1.Buttons.Add(this.toolBarButton2);
            this.toolBar1.Buttons.Add(this.toolBarButton3);
            this.toolBar1.Buttons.Add(this.toolBarButton4);
            this.toolBar1.Buttons.Add(this.toolBarButton5);
            this.toolBar1.Buttons.Add(this.toolBarButton6);
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.ImageIndex = 1;
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.ImageIndex = 3;
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.ImageIndex = 4;
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.ImageIndex = 14;
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.ImageIndex = 12;
            // 
            // toolBarButton6
            // 
            this.toolBarButton6.ImageIndex = 10;
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource1"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource2"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource3"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource4"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource5"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource6"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource7"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource8"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource9"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource10"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource11"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource12"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource13"));
            this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject("resource14"));
            // 
            // panelPopup
            // 
            this.panelPopup.BackColor = System.Drawing.SystemColors.Control;
            this.panelPopup.Controls.Add(this.panel1);
            this.panelPopup.Controls.Add(this.treeViewNav);
            this.panelPopup.Location = new System.Drawing.Point(124, 97);
            this.panelPopup.Name = "panelPopup";
            this.panelPopup.Size = new System.Drawing.Size(116, 171);
            this.panelPopup.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlText;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(116, 18);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(1, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 16);
            this.label1.Text = "Contents";
            // 
            // treeViewNav
            // 
            this.treeViewNav.Location = new System.Drawing.Point(0, 17);
            this.treeViewNav.Name = "treeViewNav";
            this.treeViewNav.Size = new System.Drawing.Size(116, 154);
            this.treeViewNav.TabIndex = 0;
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.Control;
            this.panelHeader.Controls.Add(this.labelQuestionNumber);
            this.panelHeader.Controls.Add(this.labelSection);
            this.panelHeader.Controls.Add(this.labelTitle);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(240, 48);
            // 
            // labelQuestionNumber
            // 
            this.labelQuestionNumber.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelQuestionNumber.ForeColor = System.Drawing.SystemColors.MenuText;
            this.labelQuestionNumber.Location = new System.Drawing.Point(180, 28);
            this.labelQuestionNumber.Name = "labelQuestionNumber";
            this.labelQuestionNumber.Size = new System.Drawing.Size(56, 20);
            this.labelQuestionNumber.Text = "0/0";
            this.labelQuestionNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSection
            // 
            this.labelSection.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.labelSection.ForeColor = System.Drawing.SystemColors.MenuText;
            this.labelSection.Location = new System.Drawing.Point(4, 28);
            this.labelSection.Name = "labelSection";
            this.labelSection.Size = new System.Drawing.Size(191, 20);
            this.labelSection.Text = "Section Name";
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelTitle.ForeColor = System.Drawing.SystemColors.MenuText;
            this.labelTitle.Location = new System.Drawing.Point(4, 4);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(233, 20);
            this.labelTitle.Text = "Assessment Title";
            // 
            // sip
            // 
            this.sip.EnabledChanged += new System.EventHandler(this.sip_EnabledChanged);
            // 
            // panelNav
            // 
            this.panelNav.Controls.Add(this.buttonSave);
            this.panelNav.Controls.Add(this.buttonNext);
            this.panelNav.Controls.Add(this.buttonPrev);
            this.panelNav.Location = new System.Drawing.Point(0, 238);
            this.panelNav.Name = "panelNav";
            this.panelNav.Size = new System.Drawing.Size(240, 30);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(139, 4);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(72, 20);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "Save";
            this.buttonSave.Visible = false;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(139, 4);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(72, 20);
            this.buttonNext.TabIndex = 0;
            this.buttonNext.Text = "Next";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrev
            // 
            this.buttonPrev.Location = new System.Drawing.Point(29, 4);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new System.Drawing.Size(72, 20);
            this.buttonPrev.TabIndex = 0;
            this.buttonPrev.Text = "Previous";
            this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
            // 
            // panelQuestion
            // 
            this.panelQuestion.AutoScroll = true;
            this.panelQuestion.Controls.Add(this.labelQuestion);
            this.panelQuestion.Location = new System.Drawing.Point(0, 48);
            this.panelQuestion.Name = "panelQuestion";
            this.panelQuestion.Size = new System.Drawing.Size(240, 60);
            // 
            // labelQuestion
            // 
            this.labelQuestion.Location = new System.Drawing.Point(4, 4);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Size = new System.Drawing.Size(210, 54);
            this.labelQuestion.Text = "Question";
            // 
            // panelAnswer
            // 
            this.panelAnswer.AutoScroll = true;
            this.panelAnswer.Location = new System.Drawing.Point(0, 109);
            this.panelAnswer.Name = "panelAnswer";
            this.panelAnswer.Size = new System.Drawing.Size(240, 127);
            // 
            // panelWelcome
            // 
            this.panelWelcome.Controls.Add(this.buttonStart);
            this.panelWelcome.Controls.Add(this.labelWelcome);
            this.panelWelcome.Location = new System.Drawing.Point(0, 27);
            this.panelWelcome.Name = "panelWelcome";
            this.panelWelcome.Size = new System.Drawing.Size(240, 240);
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new System.Drawing.Point(86, 109);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(72, 20);
            this.buttonStart.TabIndex = 1;
            this.buttonStart.Text = "Start";
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // labelWelcome
            // 
            this.labelWelcome.Location = new System.Drawing.Point(29, 25);
            this.labelWelcome.Name = "labelWelcome";
            this.labelWelcome.Size = new System.Drawing.Size(185, 59);
            this.labelWelcome.Text = "Press start to begin the assessment";
            this.labelWelcome.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panelThanks
            // 
            this.panelThanks.Controls.Add(this.labelThanks);
            this.panelThanks.Location = new System.Drawing.Point(0, 27);
            this.panelThanks.Name = "panelThanks";
            this.panelThanks.Size = new System.Drawing.Size(240, 240);
            this.panelThanks.Visible = false;
            // 
            // labelThanks
            // 
            this.labelThanks.Location = new System.Drawing.Point(29, 25);
            this.labelThanks.Name = "labelThanks";
            this.labelThanks.Size = new System.Drawing.Size(185, 59);
            this.labelThanks.Text = "Assessment answers saved";
            this.labelThanks.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // frmAssessment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelPopup);
            this.Controls.Add(this.panelThanks);
            this.Controls.Add(this.panelWelcome);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.panelNav);
            this.Controls.Add(this.panelAnswer);
            this.Controls.Add(this.panelQuestion);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Menu = this.mainMenu1;
            this.Name = "frmAssessment";
            this.Text = "BRANELOR ";
            this.Deactivate += new System.EventHandler(this.frmAssessment_Deactivate);
            this.Closed += new System.EventHandler(this.Assessment_Closed);
            this.Activated += new System.EventHandler(this.frmAssessment_Activated);
            this.panelPopup.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelHeader.ResumeLayout(false);
            this.panelNav.ResumeLayout(false);
            this.panelQuestion.ResumeLayout(false);
            this.panelWelcome.ResumeLayout(false);
            this.panelThanks.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuOptions;
        private System.Windows.Forms.MenuItem menuAbout;
        private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton toolBarButton3;
        private System.Windows.Forms.MenuItem menuUpdateContent;
        private System.Windows.Forms.ToolBarButton toolBarButton6;
        private System.Windows.Forms.Panel panelPopup;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TreeView treeViewNav;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panelHeader;
        public System.Windows.Forms.Label labelTitle;
        public System.Windows.Forms.Label labelQuestionNumber;
        private Microsoft.WindowsCE.Forms.InputPanel sip;
        public System.Windows.Forms.Label labelSection;
        private System.Windows.Forms.Panel panelNav;
        private System.Windows.Forms.Panel panelQuestion;
        private System.Windows.Forms.Label labelQuestion;
        public System.Windows.Forms.Panel panelAnswer;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonPrev;
        private System.Windows.Forms.Panel panelWelcome;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.Label labelWelcome;
        private System.Windows.Forms.Panel panelThanks;
        private System.Windows.Forms.Label labelThanks;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
    }
}
