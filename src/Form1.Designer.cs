namespace Visual_components
{
    partial class Form1
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelTop = new System.Windows.Forms.Panel();
            this.cmbPartType = new System.Windows.Forms.ComboBox();
            this.btnSnap = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnCalibrate = new System.Windows.Forms.Button();
            this.lblPickYmm = new System.Windows.Forms.Label();
            this.lblPickXmm = new System.Windows.Forms.Label();
            this.lblAngle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numThreshold = new System.Windows.Forms.NumericUpDown();
            this.numMinArea = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.numMaxArea = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numMaxSize = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numMinSize = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.chkCrosshair = new System.Windows.Forms.CheckBox();
            this.chkGrayCompareEnable = new System.Windows.Forms.CheckBox();
            this.chk_angle = new System.Windows.Forms.CheckBox();
            this.chkSideBySideEnable = new System.Windows.Forms.CheckBox();
            this.prt_method1 = new System.Windows.Forms.RadioButton();
            this.prt_method2 = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkInvert = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.numMaxCandidates = new System.Windows.Forms.NumericUpDown();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkFiducialInvert = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.numFiducialThreshold = new System.Windows.Forms.NumericUpDown();
            this.numFiducialRoiX = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.numFiducialRoiY = new System.Windows.Forms.NumericUpDown();
            this.numFiducialMaxSize = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numFiducialMinSize = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblCannyLow = new System.Windows.Forms.Label();
            this.numCannyLow = new System.Windows.Forms.NumericUpDown();
            this.numCannyHigh = new System.Windows.Forms.NumericUpDown();
            this.lblCannyHigh = new System.Windows.Forms.Label();
            this.lblHoughThresh = new System.Windows.Forms.Label();
            this.numHoughThresh = new System.Windows.Forms.NumericUpDown();
            this.numHoughMaxGap = new System.Windows.Forms.NumericUpDown();
            this.lblHoughMinLen = new System.Windows.Forms.Label();
            this.numHoughMinLen = new System.Windows.Forms.NumericUpDown();
            this.lblHoughMaxGap = new System.Windows.Forms.Label();
            this.roixc = new System.Windows.Forms.Label();
            this.roicornerX = new System.Windows.Forms.NumericUpDown();
            this.roiyc = new System.Windows.Forms.Label();
            this.roicornerY = new System.Windows.Forms.NumericUpDown();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnMeasureDistance = new System.Windows.Forms.Button();
            this.radioEdgeHorizontal = new System.Windows.Forms.RadioButton();
            this.radioEdgeVertical = new System.Windows.Forms.RadioButton();
            this.chkGrayRangeEnable = new System.Windows.Forms.CheckBox();
            this.btnMeasureBrightness = new System.Windows.Forms.Button();
            this.numericGrayscaleMax = new System.Windows.Forms.NumericUpDown();
            this.numericGrayscaleMin = new System.Windows.Forms.NumericUpDown();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioBOT = new System.Windows.Forms.RadioButton();
            this.radioTOP = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.numFiducialGrayMin = new System.Windows.Forms.NumericUpDown();
            this.chkFiducialGrayEnable = new System.Windows.Forms.CheckBox();
            this.numFiducialGrayMax = new System.Windows.Forms.NumericUpDown();
            this.lblOkNok = new System.Windows.Forms.Label();
            this.btnSaveParams = new System.Windows.Forms.Button();
            this.btnLoadParams = new System.Windows.Forms.Button();
            this.btnCommSettings = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtParams = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtReceived = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.lblStatusCon = new System.Windows.Forms.Label();
            this.btnDefaultParams = new System.Windows.Forms.Button();
            this.numericUpDownCameraIndex = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.btnCameraProfiles = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.chkHideControls = new System.Windows.Forms.CheckBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnLicensing = new System.Windows.Forms.Button();
            this.lblLicenceInfo = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.btnSnapOnly = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinSize)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxCandidates)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialRoiX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialRoiY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialMaxSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialMinSize)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCannyLow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCannyHigh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHoughThresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHoughMaxGap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHoughMinLen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.roicornerX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.roicornerY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericGrayscaleMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericGrayscaleMin)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialGrayMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialGrayMax)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCameraIndex)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.DimGray;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(890, 515);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.btnSnapOnly);
            this.panelTop.Controls.Add(this.btnSnap);
            this.panelTop.Controls.Add(this.btnCalibrate);
            this.panelTop.Controls.Add(this.btnMeasureDistance);
            this.panelTop.Controls.Add(this.btnMeasureBrightness);
            this.panelTop.Controls.Add(this.chkCrosshair);
            this.panelTop.Controls.Add(this.label17);
            this.panelTop.Controls.Add(this.numericUpDownCameraIndex);
            this.panelTop.Controls.Add(this.btnCameraProfiles);
            this.panelTop.Controls.Add(this.chkHideControls);
            this.panelTop.Controls.Add(this.lblStatus);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1400, 45);
            this.panelTop.TabIndex = 3;
            // 
            // cmbPartType
            // 
            this.cmbPartType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPartType.Location = new System.Drawing.Point(5, 5);
            this.cmbPartType.Name = "cmbPartType";
            this.cmbPartType.Size = new System.Drawing.Size(250, 23);
            this.cmbPartType.TabIndex = 0;
            this.cmbPartType.SelectedIndexChanged += new System.EventHandler(this.cmbPartType_SelectedIndexChanged);
            // 
            // btnSnap
            // 
            this.btnSnap.Location = new System.Drawing.Point(89, 8);
            this.btnSnap.Name = "btnSnap";
            this.btnSnap.Size = new System.Drawing.Size(110, 30);
            this.btnSnap.TabIndex = 1;
            this.btnSnap.Text = "Snap && detect";
            this.btnSnap.Click += new System.EventHandler(this.btnSnap_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(1075, 15);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(39, 15);
            this.lblStatus.TabIndex = 10;
            this.lblStatus.Text = "Status";
            // 
            // btnCalibrate
            // 
            this.btnCalibrate.Location = new System.Drawing.Point(205, 8);
            this.btnCalibrate.Name = "btnCalibrate";
            this.btnCalibrate.Size = new System.Drawing.Size(90, 30);
            this.btnCalibrate.TabIndex = 2;
            this.btnCalibrate.Text = "Calibrate";
            this.btnCalibrate.Click += new System.EventHandler(this.btnCalibrate_Click);
            // 
            // lblPickYmm
            // 
            this.lblPickYmm.Location = new System.Drawing.Point(10, 390);
            this.lblPickYmm.Name = "lblPickYmm";
            this.lblPickYmm.Size = new System.Drawing.Size(240, 20);
            this.lblPickYmm.TabIndex = 5;
            this.lblPickYmm.Text = "Y: -";
            // 
            // lblPickXmm
            // 
            this.lblPickXmm.Location = new System.Drawing.Point(10, 365);
            this.lblPickXmm.Name = "lblPickXmm";
            this.lblPickXmm.Size = new System.Drawing.Size(240, 20);
            this.lblPickXmm.TabIndex = 4;
            this.lblPickXmm.Text = "X: -";
            // 
            // lblAngle
            // 
            this.lblAngle.Location = new System.Drawing.Point(10, 415);
            this.lblAngle.Name = "lblAngle";
            this.lblAngle.Size = new System.Drawing.Size(240, 20);
            this.lblAngle.TabIndex = 6;
            this.lblAngle.Text = "Angle: -";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Threshold:";
            // 
            // numThreshold
            // 
            this.numThreshold.Location = new System.Drawing.Point(135, 25);
            this.numThreshold.Maximum = new decimal(new int[] { 254, 0, 0, 0});
            this.numThreshold.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numThreshold.Name = "numThreshold";
            this.numThreshold.Size = new System.Drawing.Size(90, 23);
            this.numThreshold.TabIndex = 1;
            this.numThreshold.Value = new decimal(new int[] { 140, 0, 0, 0});
            this.numThreshold.ValueChanged += new System.EventHandler(this.numThreshold_ValueChanged);
            // 
            // numMinArea
            // 
            this.numMinArea.DecimalPlaces = 1;
            this.numMinArea.Location = new System.Drawing.Point(135, 55);
            this.numMinArea.Maximum = new decimal(new int[] { 10000, 0, 0, 0});
            this.numMinArea.Minimum = new decimal(new int[] { 1, 0, 0, 65536});
            this.numMinArea.Name = "numMinArea";
            this.numMinArea.Size = new System.Drawing.Size(90, 23);
            this.numMinArea.TabIndex = 3;
            this.numMinArea.Value = new decimal(new int[] { 20, 0, 0, 0});
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "Min area (mm²):";
            // 
            // numMaxArea
            // 
            this.numMaxArea.DecimalPlaces = 1;
            this.numMaxArea.Location = new System.Drawing.Point(135, 85);
            this.numMaxArea.Maximum = new decimal(new int[] { 10000, 0, 0, 0});
            this.numMaxArea.Minimum = new decimal(new int[] { 1, 0, 0, 65536});
            this.numMaxArea.Name = "numMaxArea";
            this.numMaxArea.Size = new System.Drawing.Size(90, 23);
            this.numMaxArea.TabIndex = 5;
            this.numMaxArea.Value = new decimal(new int[] { 90, 0, 0, 0});
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 20);
            this.label3.TabIndex = 4;
            this.label3.Text = "Max area (mm²):";
            // 
            // numMaxSize
            // 
            this.numMaxSize.DecimalPlaces = 1;
            this.numMaxSize.Location = new System.Drawing.Point(135, 145);
            this.numMaxSize.Maximum = new decimal(new int[] { 50000, 0, 0, 0});
            this.numMaxSize.Minimum = new decimal(new int[] { 1, 0, 0, 65536});
            this.numMaxSize.Name = "numMaxSize";
            this.numMaxSize.Size = new System.Drawing.Size(90, 23);
            this.numMaxSize.TabIndex = 9;
            this.numMaxSize.Value = new decimal(new int[] { 20, 0, 0, 0});
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 148);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 20);
            this.label4.TabIndex = 8;
            this.label4.Text = "Max size (mm):";
            // 
            // numMinSize
            // 
            this.numMinSize.DecimalPlaces = 1;
            this.numMinSize.Location = new System.Drawing.Point(135, 115);
            this.numMinSize.Maximum = new decimal(new int[] { 1000, 0, 0, 0});
            this.numMinSize.Minimum = new decimal(new int[] { 1, 0, 0, 65536});
            this.numMinSize.Name = "numMinSize";
            this.numMinSize.Size = new System.Drawing.Size(90, 23);
            this.numMinSize.TabIndex = 7;
            this.numMinSize.Value = new decimal(new int[] { 5, 0, 0, 0});
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(10, 118);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(120, 20);
            this.label5.TabIndex = 6;
            this.label5.Text = "Min size (mm):";
            // 
            // chkCrosshair
            // 
            this.chkCrosshair.Location = new System.Drawing.Point(580, 11);
            this.chkCrosshair.Name = "chkCrosshair";
            this.chkCrosshair.Size = new System.Drawing.Size(90, 24);
            this.chkCrosshair.TabIndex = 5;
            this.chkCrosshair.Text = "Crosshair";
            this.chkCrosshair.CheckedChanged += new System.EventHandler(this.chkCrosshair_CheckedChanged);
            // 
            // chkGrayCompareEnable
            // 
            this.chkGrayCompareEnable.Location = new System.Drawing.Point(260, 25);
            this.chkGrayCompareEnable.Name = "chkGrayCompareEnable";
            this.chkGrayCompareEnable.Size = new System.Drawing.Size(220, 24);
            this.chkGrayCompareEnable.TabIndex = 14;
            this.chkGrayCompareEnable.Text = "Compare top/bottom gray";
            this.chkGrayCompareEnable.CheckedChanged += new System.EventHandler(this.chkGrayCompareEnable_CheckedChanged);
            // 
            // chk_angle
            // 
            this.chk_angle.Checked = true;
            this.chk_angle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_angle.Location = new System.Drawing.Point(135, 205);
            this.chk_angle.Name = "chk_angle";
            this.chk_angle.Size = new System.Drawing.Size(110, 24);
            this.chk_angle.TabIndex = 13;
            this.chk_angle.Text = "Show angles";
            // 
            // chkSideBySideEnable
            // 
            this.chkSideBySideEnable.Location = new System.Drawing.Point(260, 85);
            this.chkSideBySideEnable.Name = "chkSideBySideEnable";
            this.chkSideBySideEnable.Size = new System.Drawing.Size(220, 24);
            this.chkSideBySideEnable.TabIndex = 16;
            this.chkSideBySideEnable.Text = "Polarity check";
            this.chkSideBySideEnable.CheckedChanged += new System.EventHandler(this.chkSideBySideEnable_CheckedChanged);
            // 
            // prt_method1
            // 
            this.prt_method1.Enabled = false;
            this.prt_method1.Location = new System.Drawing.Point(0, 2);
            this.prt_method1.Name = "prt_method1";
            this.prt_method1.Size = new System.Drawing.Size(80, 24);
            this.prt_method1.TabIndex = 0;
            this.prt_method1.Text = "Method 1";
            // 
            // prt_method2
            // 
            this.prt_method2.Checked = true;
            this.prt_method2.Enabled = false;
            this.prt_method2.Location = new System.Drawing.Point(85, 2);
            this.prt_method2.Name = "prt_method2";
            this.prt_method2.Size = new System.Drawing.Size(125, 24);
            this.prt_method2.TabIndex = 1;
            this.prt_method2.Text = "Method 2 (rotate)";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.numThreshold);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.numMinArea);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.numMaxArea);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.numMinSize);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.numMaxSize);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.numMaxCandidates);
            this.groupBox2.Controls.Add(this.chkInvert);
            this.groupBox2.Controls.Add(this.chk_angle);
            this.groupBox2.Controls.Add(this.chkGrayCompareEnable);
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Controls.Add(this.chkSideBySideEnable);
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Controls.Add(this.chkGrayRangeEnable);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.numericGrayscaleMin);
            this.groupBox2.Controls.Add(this.numericGrayscaleMax);
            this.groupBox2.Location = new System.Drawing.Point(5, 34);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(494, 321);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.Text = "Polygon object";
            // 
            // chkInvert
            // 
            this.chkInvert.Location = new System.Drawing.Point(10, 205);
            this.chkInvert.Name = "chkInvert";
            this.chkInvert.Size = new System.Drawing.Size(100, 24);
            this.chkInvert.TabIndex = 12;
            this.chkInvert.Text = "Invert";
            this.chkInvert.CheckedChanged += new System.EventHandler(this.chkInvert_CheckedChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(10, 178);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 20);
            this.label6.TabIndex = 10;
            this.label6.Text = "Max candidates:";
            // 
            // numMaxCandidates
            // 
            this.numMaxCandidates.Location = new System.Drawing.Point(135, 175);
            this.numMaxCandidates.Maximum = new decimal(new int[] { 1000, 0, 0, 0});
            this.numMaxCandidates.Name = "numMaxCandidates";
            this.numMaxCandidates.Size = new System.Drawing.Size(90, 23);
            this.numMaxCandidates.TabIndex = 11;
            this.numMaxCandidates.Value = new decimal(new int[] { 100, 0, 0, 0});
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkFiducialInvert);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.numFiducialThreshold);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.numFiducialRoiX);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.numFiducialRoiY);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.numFiducialMinSize);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.numFiducialMaxSize);
            this.groupBox3.Controls.Add(this.panel4);
            this.groupBox3.Location = new System.Drawing.Point(5, 34);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(494, 321);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.Text = "Fiducial";
            this.groupBox3.Visible = false;
            // 
            // chkFiducialInvert
            // 
            this.chkFiducialInvert.Location = new System.Drawing.Point(10, 25);
            this.chkFiducialInvert.Name = "chkFiducialInvert";
            this.chkFiducialInvert.Size = new System.Drawing.Size(100, 24);
            this.chkFiducialInvert.TabIndex = 0;
            this.chkFiducialInvert.Text = "Invert";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(10, 58);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(120, 20);
            this.label8.TabIndex = 1;
            this.label8.Text = "Threshold:";
            // 
            // numFiducialThreshold
            // 
            this.numFiducialThreshold.Location = new System.Drawing.Point(135, 55);
            this.numFiducialThreshold.Maximum = new decimal(new int[] { 254, 0, 0, 0});
            this.numFiducialThreshold.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numFiducialThreshold.Name = "numFiducialThreshold";
            this.numFiducialThreshold.Size = new System.Drawing.Size(90, 23);
            this.numFiducialThreshold.TabIndex = 2;
            this.numFiducialThreshold.Value = new decimal(new int[] { 140, 0, 0, 0});
            // 
            // numFiducialRoiX
            // 
            this.numFiducialRoiX.DecimalPlaces = 1;
            this.numFiducialRoiX.Increment = new decimal(new int[] { 1, 0, 0, 65536});
            this.numFiducialRoiX.Location = new System.Drawing.Point(135, 85);
            this.numFiducialRoiX.Maximum = new decimal(new int[] { 100, 0, 0, 0});
            this.numFiducialRoiX.Minimum = new decimal(new int[] { 1, 0, 0, 65536});
            this.numFiducialRoiX.Name = "numFiducialRoiX";
            this.numFiducialRoiX.Size = new System.Drawing.Size(90, 23);
            this.numFiducialRoiX.TabIndex = 4;
            this.numFiducialRoiX.Value = new decimal(new int[] { 20, 0, 0, 0});
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 88);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(120, 20);
            this.label9.TabIndex = 3;
            this.label9.Text = "ROI X (mm):";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(10, 118);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(120, 20);
            this.label10.TabIndex = 5;
            this.label10.Text = "ROI Y (mm):";
            // 
            // numFiducialRoiY
            // 
            this.numFiducialRoiY.DecimalPlaces = 1;
            this.numFiducialRoiY.Increment = new decimal(new int[] { 1, 0, 0, 65536});
            this.numFiducialRoiY.Location = new System.Drawing.Point(135, 115);
            this.numFiducialRoiY.Maximum = new decimal(new int[] { 100, 0, 0, 0});
            this.numFiducialRoiY.Minimum = new decimal(new int[] { 1, 0, 0, 65536});
            this.numFiducialRoiY.Name = "numFiducialRoiY";
            this.numFiducialRoiY.Size = new System.Drawing.Size(90, 23);
            this.numFiducialRoiY.TabIndex = 6;
            this.numFiducialRoiY.Value = new decimal(new int[] { 20, 0, 0, 0});
            // 
            // numFiducialMaxSize
            // 
            this.numFiducialMaxSize.DecimalPlaces = 2;
            this.numFiducialMaxSize.Increment = new decimal(new int[] { 1, 0, 0, 131072});
            this.numFiducialMaxSize.Location = new System.Drawing.Point(135, 175);
            this.numFiducialMaxSize.Maximum = new decimal(new int[] { 100, 0, 0, 0});
            this.numFiducialMaxSize.Minimum = new decimal(new int[] { 1, 0, 0, 131072});
            this.numFiducialMaxSize.Name = "numFiducialMaxSize";
            this.numFiducialMaxSize.Size = new System.Drawing.Size(90, 23);
            this.numFiducialMaxSize.TabIndex = 10;
            this.numFiducialMaxSize.Value = new decimal(new int[] { 6, 0, 0, 0});
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(10, 148);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(120, 20);
            this.label11.TabIndex = 7;
            this.label11.Text = "Min size (mm):";
            // 
            // numFiducialMinSize
            // 
            this.numFiducialMinSize.DecimalPlaces = 2;
            this.numFiducialMinSize.Increment = new decimal(new int[] { 1, 0, 0, 131072});
            this.numFiducialMinSize.Location = new System.Drawing.Point(135, 145);
            this.numFiducialMinSize.Maximum = new decimal(new int[] { 100, 0, 0, 0});
            this.numFiducialMinSize.Minimum = new decimal(new int[] { 1, 0, 0, 131072});
            this.numFiducialMinSize.Name = "numFiducialMinSize";
            this.numFiducialMinSize.Size = new System.Drawing.Size(90, 23);
            this.numFiducialMinSize.TabIndex = 8;
            this.numFiducialMinSize.Value = new decimal(new int[] { 1, 0, 0, 0});
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(10, 178);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(120, 20);
            this.label12.TabIndex = 9;
            this.label12.Text = "Max size (mm):";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lblCannyLow);
            this.groupBox4.Controls.Add(this.numCannyLow);
            this.groupBox4.Controls.Add(this.lblCannyHigh);
            this.groupBox4.Controls.Add(this.numCannyHigh);
            this.groupBox4.Controls.Add(this.lblHoughThresh);
            this.groupBox4.Controls.Add(this.numHoughThresh);
            this.groupBox4.Controls.Add(this.lblHoughMinLen);
            this.groupBox4.Controls.Add(this.numHoughMinLen);
            this.groupBox4.Controls.Add(this.lblHoughMaxGap);
            this.groupBox4.Controls.Add(this.numHoughMaxGap);
            this.groupBox4.Controls.Add(this.roixc);
            this.groupBox4.Controls.Add(this.roicornerX);
            this.groupBox4.Controls.Add(this.roiyc);
            this.groupBox4.Controls.Add(this.roicornerY);
            this.groupBox4.Controls.Add(this.panel3);
            this.groupBox4.Location = new System.Drawing.Point(5, 34);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(494, 321);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.Text = "Corner / Edge detection";
            this.groupBox4.Visible = false;
            // 
            // lblCannyLow
            // 
            this.lblCannyLow.Location = new System.Drawing.Point(10, 28);
            this.lblCannyLow.Name = "lblCannyLow";
            this.lblCannyLow.Size = new System.Drawing.Size(120, 20);
            this.lblCannyLow.TabIndex = 0;
            this.lblCannyLow.Text = "Canny low:";
            // 
            // numCannyLow
            // 
            this.numCannyLow.Location = new System.Drawing.Point(135, 25);
            this.numCannyLow.Maximum = new decimal(new int[] { 254, 0, 0, 0});
            this.numCannyLow.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numCannyLow.Name = "numCannyLow";
            this.numCannyLow.Size = new System.Drawing.Size(90, 23);
            this.numCannyLow.TabIndex = 1;
            this.numCannyLow.Value = new decimal(new int[] { 50, 0, 0, 0});
            // 
            // numCannyHigh
            // 
            this.numCannyHigh.Location = new System.Drawing.Point(135, 55);
            this.numCannyHigh.Maximum = new decimal(new int[] { 254, 0, 0, 0});
            this.numCannyHigh.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numCannyHigh.Name = "numCannyHigh";
            this.numCannyHigh.Size = new System.Drawing.Size(90, 23);
            this.numCannyHigh.TabIndex = 3;
            this.numCannyHigh.Value = new decimal(new int[] { 150, 0, 0, 0});
            // 
            // lblCannyHigh
            // 
            this.lblCannyHigh.Location = new System.Drawing.Point(10, 58);
            this.lblCannyHigh.Name = "lblCannyHigh";
            this.lblCannyHigh.Size = new System.Drawing.Size(120, 20);
            this.lblCannyHigh.TabIndex = 2;
            this.lblCannyHigh.Text = "Canny high:";
            // 
            // lblHoughThresh
            // 
            this.lblHoughThresh.Location = new System.Drawing.Point(10, 88);
            this.lblHoughThresh.Name = "lblHoughThresh";
            this.lblHoughThresh.Size = new System.Drawing.Size(120, 20);
            this.lblHoughThresh.TabIndex = 4;
            this.lblHoughThresh.Text = "Hough threshold:";
            // 
            // numHoughThresh
            // 
            this.numHoughThresh.Location = new System.Drawing.Point(135, 85);
            this.numHoughThresh.Maximum = new decimal(new int[] { 99, 0, 0, 0});
            this.numHoughThresh.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numHoughThresh.Name = "numHoughThresh";
            this.numHoughThresh.Size = new System.Drawing.Size(90, 23);
            this.numHoughThresh.TabIndex = 5;
            this.numHoughThresh.Value = new decimal(new int[] { 20, 0, 0, 0});
            // 
            // numHoughMaxGap
            // 
            this.numHoughMaxGap.Location = new System.Drawing.Point(135, 145);
            this.numHoughMaxGap.Maximum = new decimal(new int[] { 200, 0, 0, 0});
            this.numHoughMaxGap.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numHoughMaxGap.Name = "numHoughMaxGap";
            this.numHoughMaxGap.Size = new System.Drawing.Size(90, 23);
            this.numHoughMaxGap.TabIndex = 9;
            this.numHoughMaxGap.Value = new decimal(new int[] { 2, 0, 0, 0});
            // 
            // lblHoughMinLen
            // 
            this.lblHoughMinLen.Location = new System.Drawing.Point(10, 118);
            this.lblHoughMinLen.Name = "lblHoughMinLen";
            this.lblHoughMinLen.Size = new System.Drawing.Size(120, 20);
            this.lblHoughMinLen.TabIndex = 6;
            this.lblHoughMinLen.Text = "Min line length:";
            // 
            // numHoughMinLen
            // 
            this.numHoughMinLen.Location = new System.Drawing.Point(135, 115);
            this.numHoughMinLen.Maximum = new decimal(new int[] { 400, 0, 0, 0});
            this.numHoughMinLen.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numHoughMinLen.Name = "numHoughMinLen";
            this.numHoughMinLen.Size = new System.Drawing.Size(90, 23);
            this.numHoughMinLen.TabIndex = 7;
            this.numHoughMinLen.Value = new decimal(new int[] { 8, 0, 0, 0});
            // 
            // lblHoughMaxGap
            // 
            this.lblHoughMaxGap.Location = new System.Drawing.Point(10, 148);
            this.lblHoughMaxGap.Name = "lblHoughMaxGap";
            this.lblHoughMaxGap.Size = new System.Drawing.Size(120, 20);
            this.lblHoughMaxGap.TabIndex = 8;
            this.lblHoughMaxGap.Text = "Max gap:";
            // 
            // roixc
            // 
            this.roixc.Location = new System.Drawing.Point(260, 28);
            this.roixc.Name = "roixc";
            this.roixc.Size = new System.Drawing.Size(100, 20);
            this.roixc.TabIndex = 10;
            this.roixc.Text = "ROI X (mm):";
            // 
            // roicornerX
            // 
            this.roicornerX.DecimalPlaces = 1;
            this.roicornerX.Increment = new decimal(new int[] { 1, 0, 0, 65536});
            this.roicornerX.Location = new System.Drawing.Point(365, 25);
            this.roicornerX.Maximum = new decimal(new int[] { 100, 0, 0, 0});
            this.roicornerX.Minimum = new decimal(new int[] { 1, 0, 0, 65536});
            this.roicornerX.Name = "roicornerX";
            this.roicornerX.Size = new System.Drawing.Size(90, 23);
            this.roicornerX.TabIndex = 11;
            this.roicornerX.Value = new decimal(new int[] { 10, 0, 0, 0});
            // 
            // roiyc
            // 
            this.roiyc.Location = new System.Drawing.Point(260, 58);
            this.roiyc.Name = "roiyc";
            this.roiyc.Size = new System.Drawing.Size(100, 20);
            this.roiyc.TabIndex = 12;
            this.roiyc.Text = "ROI Y (mm):";
            // 
            // roicornerY
            // 
            this.roicornerY.DecimalPlaces = 1;
            this.roicornerY.Increment = new decimal(new int[] { 1, 0, 0, 65536});
            this.roicornerY.Location = new System.Drawing.Point(365, 55);
            this.roicornerY.Maximum = new decimal(new int[] { 100, 0, 0, 0});
            this.roicornerY.Minimum = new decimal(new int[] { 1, 0, 0, 65536});
            this.roicornerY.Name = "roicornerY";
            this.roicornerY.Size = new System.Drawing.Size(90, 23);
            this.roicornerY.TabIndex = 13;
            this.roicornerY.Value = new decimal(new int[] { 10, 0, 0, 0});
            // 
            // btnMeasureDistance
            // 
            this.btnMeasureDistance.Location = new System.Drawing.Point(301, 8);
            this.btnMeasureDistance.Name = "btnMeasureDistance";
            this.btnMeasureDistance.Size = new System.Drawing.Size(125, 30);
            this.btnMeasureDistance.TabIndex = 3;
            this.btnMeasureDistance.Text = "Measure distance";
            this.btnMeasureDistance.Click += new System.EventHandler(this.btnMeasureDistance_Click);
            // 
            // radioEdgeHorizontal
            // 
            this.radioEdgeHorizontal.Location = new System.Drawing.Point(0, 2);
            this.radioEdgeHorizontal.Name = "radioEdgeHorizontal";
            this.radioEdgeHorizontal.Size = new System.Drawing.Size(100, 24);
            this.radioEdgeHorizontal.TabIndex = 0;
            this.radioEdgeHorizontal.Text = "Horizontal";
            // 
            // radioEdgeVertical
            // 
            this.radioEdgeVertical.Checked = true;
            this.radioEdgeVertical.Location = new System.Drawing.Point(105, 2);
            this.radioEdgeVertical.Name = "radioEdgeVertical";
            this.radioEdgeVertical.Size = new System.Drawing.Size(100, 24);
            this.radioEdgeVertical.TabIndex = 1;
            this.radioEdgeVertical.Text = "Vertical";
            // 
            // chkGrayRangeEnable
            // 
            this.chkGrayRangeEnable.Location = new System.Drawing.Point(260, 145);
            this.chkGrayRangeEnable.Name = "chkGrayRangeEnable";
            this.chkGrayRangeEnable.Size = new System.Drawing.Size(220, 24);
            this.chkGrayRangeEnable.TabIndex = 18;
            this.chkGrayRangeEnable.Text = "Gray range";
            this.chkGrayRangeEnable.CheckedChanged += new System.EventHandler(this.chkGrayRangeEnable_CheckedChanged);
            // 
            // btnMeasureBrightness
            // 
            this.btnMeasureBrightness.Location = new System.Drawing.Point(432, 8);
            this.btnMeasureBrightness.Name = "btnMeasureBrightness";
            this.btnMeasureBrightness.Size = new System.Drawing.Size(135, 30);
            this.btnMeasureBrightness.TabIndex = 4;
            this.btnMeasureBrightness.Text = "Measure brightness";
            this.btnMeasureBrightness.Click += new System.EventHandler(this.btnMeasureBrightness_Click);
            // 
            // numericGrayscaleMax
            // 
            this.numericGrayscaleMax.Enabled = false;
            this.numericGrayscaleMax.Location = new System.Drawing.Point(430, 170);
            this.numericGrayscaleMax.Maximum = new decimal(new int[] { 255, 0, 0, 0});
            this.numericGrayscaleMax.Name = "numericGrayscaleMax";
            this.numericGrayscaleMax.Size = new System.Drawing.Size(55, 23);
            this.numericGrayscaleMax.TabIndex = 21;
            this.numericGrayscaleMax.Value = new decimal(new int[] { 200, 0, 0, 0});
            // 
            // numericGrayscaleMin
            // 
            this.numericGrayscaleMin.Enabled = false;
            this.numericGrayscaleMin.Location = new System.Drawing.Point(370, 170);
            this.numericGrayscaleMin.Maximum = new decimal(new int[] { 255, 0, 0, 0});
            this.numericGrayscaleMin.Name = "numericGrayscaleMin";
            this.numericGrayscaleMin.Size = new System.Drawing.Size(55, 23);
            this.numericGrayscaleMin.TabIndex = 20;
            this.numericGrayscaleMin.Value = new decimal(new int[] { 100, 0, 0, 0});
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioTOP);
            this.panel2.Controls.Add(this.radioBOT);
            this.panel2.Location = new System.Drawing.Point(275, 50);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(210, 28);
            this.panel2.TabIndex = 15;
            // 
            // radioBOT
            // 
            this.radioBOT.Enabled = false;
            this.radioBOT.Location = new System.Drawing.Point(100, 2);
            this.radioBOT.Name = "radioBOT";
            this.radioBOT.Size = new System.Drawing.Size(105, 24);
            this.radioBOT.TabIndex = 1;
            this.radioBOT.Text = "Bottom darker";
            // 
            // radioTOP
            // 
            this.radioTOP.Checked = true;
            this.radioTOP.Enabled = false;
            this.radioTOP.Location = new System.Drawing.Point(0, 2);
            this.radioTOP.Name = "radioTOP";
            this.radioTOP.Size = new System.Drawing.Size(95, 24);
            this.radioTOP.TabIndex = 0;
            this.radioTOP.Text = "Top darker";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.prt_method1);
            this.panel1.Controls.Add(this.prt_method2);
            this.panel1.Location = new System.Drawing.Point(275, 110);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(210, 28);
            this.panel1.TabIndex = 17;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioEdgeHorizontal);
            this.panel3.Controls.Add(this.radioEdgeVertical);
            this.panel3.Location = new System.Drawing.Point(260, 85);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(225, 28);
            this.panel3.TabIndex = 14;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(275, 173);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(95, 20);
            this.label7.TabIndex = 19;
            this.label7.Text = "Gray min / max:";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.chkFiducialGrayEnable);
            this.panel4.Controls.Add(this.label13);
            this.panel4.Controls.Add(this.numFiducialGrayMin);
            this.panel4.Controls.Add(this.numFiducialGrayMax);
            this.panel4.Location = new System.Drawing.Point(260, 25);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(225, 60);
            this.panel4.TabIndex = 11;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(0, 33);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(95, 20);
            this.label13.TabIndex = 1;
            this.label13.Text = "Gray min / max:";
            // 
            // numFiducialGrayMin
            // 
            this.numFiducialGrayMin.Enabled = false;
            this.numFiducialGrayMin.Location = new System.Drawing.Point(100, 30);
            this.numFiducialGrayMin.Maximum = new decimal(new int[] { 255, 0, 0, 0});
            this.numFiducialGrayMin.Name = "numFiducialGrayMin";
            this.numFiducialGrayMin.Size = new System.Drawing.Size(55, 23);
            this.numFiducialGrayMin.TabIndex = 2;
            this.numFiducialGrayMin.Value = new decimal(new int[] { 100, 0, 0, 0});
            // 
            // chkFiducialGrayEnable
            // 
            this.chkFiducialGrayEnable.Location = new System.Drawing.Point(0, 0);
            this.chkFiducialGrayEnable.Name = "chkFiducialGrayEnable";
            this.chkFiducialGrayEnable.Size = new System.Drawing.Size(150, 24);
            this.chkFiducialGrayEnable.TabIndex = 0;
            this.chkFiducialGrayEnable.Text = "Gray filter";
            this.chkFiducialGrayEnable.CheckedChanged += new System.EventHandler(this.chkFiducialGrayEnable_CheckedChanged);
            // 
            // numFiducialGrayMax
            // 
            this.numFiducialGrayMax.Enabled = false;
            this.numFiducialGrayMax.Location = new System.Drawing.Point(160, 30);
            this.numFiducialGrayMax.Maximum = new decimal(new int[] { 255, 0, 0, 0});
            this.numFiducialGrayMax.Name = "numFiducialGrayMax";
            this.numFiducialGrayMax.Size = new System.Drawing.Size(55, 23);
            this.numFiducialGrayMax.TabIndex = 3;
            this.numFiducialGrayMax.Value = new decimal(new int[] { 200, 0, 0, 0});
            // 
            // lblOkNok
            // 
            this.lblOkNok.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOkNok.Location = new System.Drawing.Point(260, 365);
            this.lblOkNok.Name = "lblOkNok";
            this.lblOkNok.Size = new System.Drawing.Size(200, 45);
            this.lblOkNok.TabIndex = 7;
            this.lblOkNok.Text = "-";
            // 
            // btnSaveParams
            // 
            this.btnSaveParams.Location = new System.Drawing.Point(10, 450);
            this.btnSaveParams.Name = "btnSaveParams";
            this.btnSaveParams.Size = new System.Drawing.Size(150, 30);
            this.btnSaveParams.TabIndex = 8;
            this.btnSaveParams.Text = "Save parameters";
            this.btnSaveParams.Click += new System.EventHandler(this.btnSaveParams_Click);
            // 
            // btnLoadParams
            // 
            this.btnLoadParams.Location = new System.Drawing.Point(170, 450);
            this.btnLoadParams.Name = "btnLoadParams";
            this.btnLoadParams.Size = new System.Drawing.Size(150, 30);
            this.btnLoadParams.TabIndex = 9;
            this.btnLoadParams.Text = "Load parameters";
            this.btnLoadParams.Click += new System.EventHandler(this.btnLoadParams_Click);
            // 
            // btnCommSettings
            // 
            this.btnCommSettings.Location = new System.Drawing.Point(10, 22);
            this.btnCommSettings.Name = "btnCommSettings";
            this.btnCommSettings.Size = new System.Drawing.Size(90, 30);
            this.btnCommSettings.TabIndex = 0;
            this.btnCommSettings.Text = "Settings";
            this.btnCommSettings.Click += new System.EventHandler(this.btnCommSettings_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnCommSettings);
            this.groupBox1.Controls.Add(this.lblStatusCon);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.txtParams);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.txtReceived);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.txtResult);
            this.groupBox1.Location = new System.Drawing.Point(5, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(880, 250);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.Text = "Communication";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // txtParams
            // 
            this.txtParams.Location = new System.Drawing.Point(10, 80);
            this.txtParams.Multiline = true;
            this.txtParams.Name = "txtParams";
            this.txtParams.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtParams.Size = new System.Drawing.Size(280, 160);
            this.txtParams.TabIndex = 3;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(10, 60);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(100, 20);
            this.label15.TabIndex = 2;
            this.label15.Text = "Parameters:";
            // 
            // txtReceived
            // 
            this.txtReceived.Location = new System.Drawing.Point(300, 80);
            this.txtReceived.Multiline = true;
            this.txtReceived.Name = "txtReceived";
            this.txtReceived.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtReceived.Size = new System.Drawing.Size(280, 160);
            this.txtReceived.TabIndex = 5;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(300, 60);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(100, 20);
            this.label14.TabIndex = 4;
            this.label14.Text = "Received:";
            // 
            // txtResult
            // 
            this.txtResult.Location = new System.Drawing.Point(590, 80);
            this.txtResult.Multiline = true;
            this.txtResult.Name = "txtResult";
            this.txtResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtResult.Size = new System.Drawing.Size(280, 160);
            this.txtResult.TabIndex = 7;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(590, 60);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(100, 20);
            this.label16.TabIndex = 6;
            this.label16.Text = "Result:";
            // 
            // lblStatusCon
            // 
            this.lblStatusCon.Location = new System.Drawing.Point(110, 29);
            this.lblStatusCon.Name = "lblStatusCon";
            this.lblStatusCon.Size = new System.Drawing.Size(600, 20);
            this.lblStatusCon.TabIndex = 1;
            this.lblStatusCon.Text = "No listening for TCP/RS232.";
            // 
            // btnDefaultParams
            // 
            this.btnDefaultParams.Location = new System.Drawing.Point(330, 450);
            this.btnDefaultParams.Name = "btnDefaultParams";
            this.btnDefaultParams.Size = new System.Drawing.Size(150, 30);
            this.btnDefaultParams.TabIndex = 10;
            this.btnDefaultParams.Text = "Default parameters";
            this.btnDefaultParams.Click += new System.EventHandler(this.btnDefaultParams_Click);
            // 
            // numericUpDownCameraIndex
            // 
            this.numericUpDownCameraIndex.Location = new System.Drawing.Point(770, 12);
            this.numericUpDownCameraIndex.Maximum = new decimal(new int[] { 10, 0, 0, 0});
            this.numericUpDownCameraIndex.Name = "numericUpDownCameraIndex";
            this.numericUpDownCameraIndex.Size = new System.Drawing.Size(50, 23);
            this.numericUpDownCameraIndex.TabIndex = 7;
            this.numericUpDownCameraIndex.ValueChanged += new System.EventHandler(this.numericUpDownCameraIndex_ValueChanged);
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(678, 15);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(90, 20);
            this.label17.TabIndex = 6;
            this.label17.Text = "Camera index:";
            // 
            // btnCameraProfiles
            // 
            this.btnCameraProfiles.Location = new System.Drawing.Point(830, 8);
            this.btnCameraProfiles.Name = "btnCameraProfiles";
            this.btnCameraProfiles.Size = new System.Drawing.Size(115, 30);
            this.btnCameraProfiles.TabIndex = 8;
            this.btnCameraProfiles.Text = "Camera profiles";
            this.btnCameraProfiles.Click += new System.EventHandler(this.btnCameraProfiles_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.cmbPartType);
            this.panel5.Controls.Add(this.groupBox2);
            this.panel5.Controls.Add(this.groupBox3);
            this.panel5.Controls.Add(this.groupBox4);
            this.panel5.Controls.Add(this.lblPickXmm);
            this.panel5.Controls.Add(this.lblPickYmm);
            this.panel5.Controls.Add(this.lblAngle);
            this.panel5.Controls.Add(this.lblOkNok);
            this.panel5.Controls.Add(this.btnSaveParams);
            this.panel5.Controls.Add(this.btnLoadParams);
            this.panel5.Controls.Add(this.btnDefaultParams);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel5.Location = new System.Drawing.Point(890, 45);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(510, 815);
            this.panel5.TabIndex = 2;
            // 
            // chkHideControls
            // 
            this.chkHideControls.Location = new System.Drawing.Point(957, 11);
            this.chkHideControls.Name = "chkHideControls";
            this.chkHideControls.Size = new System.Drawing.Size(105, 24);
            this.chkHideControls.TabIndex = 9;
            this.chkHideControls.Text = "Hide controls";
            this.chkHideControls.CheckedChanged += new System.EventHandler(this.chkHideControls_CheckedChanged);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.groupBox1);
            this.panel6.Controls.Add(this.lblLicenceInfo);
            this.panel6.Controls.Add(this.btnLicensing);
            this.panel6.Location = new System.Drawing.Point(0, 560);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(890, 300);
            this.panel6.TabIndex = 1;
            this.panel6.Paint += new System.Windows.Forms.PaintEventHandler(this.panel6_Paint);
            this.panel6.SizeChanged += new System.EventHandler(this.panel6_SizeChanged);
            // 
            // btnLicensing
            // 
            this.btnLicensing.Location = new System.Drawing.Point(120, 262);
            this.btnLicensing.Name = "btnLicensing";
            this.btnLicensing.Size = new System.Drawing.Size(90, 30);
            this.btnLicensing.TabIndex = 2;
            this.btnLicensing.Text = "Licensing";
            this.btnLicensing.Click += new System.EventHandler(this.btnLicensing_Click);
            // 
            // lblLicenceInfo
            // 
            this.lblLicenceInfo.AutoSize = true;
            this.lblLicenceInfo.Location = new System.Drawing.Point(10, 269);
            this.lblLicenceInfo.Name = "lblLicenceInfo";
            this.lblLicenceInfo.Size = new System.Drawing.Size(44, 15);
            this.lblLicenceInfo.TabIndex = 1;
            this.lblLicenceInfo.Text = "Licence";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.pictureBox1);
            this.panel7.Location = new System.Drawing.Point(0, 45);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(890, 515);
            this.panel7.TabIndex = 0;
            // 
            // btnSnapOnly
            // 
            this.btnSnapOnly.Location = new System.Drawing.Point(8, 8);
            this.btnSnapOnly.Name = "btnSnapOnly";
            this.btnSnapOnly.Size = new System.Drawing.Size(75, 30);
            this.btnSnapOnly.TabIndex = 0;
            this.btnSnapOnly.Text = "Snap";
            this.btnSnapOnly.Click += new System.EventHandler(this.btnSnapOnly_Click);
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1400, 860);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panelTop);
            this.Name = "Form1";
            this.Text = "Visual components";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinSize)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numMaxCandidates)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialRoiX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialRoiY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialMaxSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialMinSize)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numCannyLow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCannyHigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHoughThresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHoughMaxGap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHoughMinLen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.roicornerX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.roicornerY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericGrayscaleMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericGrayscaleMin)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialGrayMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFiducialGrayMax)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCameraIndex)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
