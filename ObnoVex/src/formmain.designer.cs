namespace ObnoVex
{
    partial class FormMain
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.chkUseOposDriver = new System.Windows.Forms.CheckBox();
            this.gpOPOSSetting = new System.Windows.Forms.GroupBox();
            this.chkEnableLogging = new System.Windows.Forms.CheckBox();
            this.cbPaperList = new System.Windows.Forms.ComboBox();
            this.labelPaperType = new System.Windows.Forms.Label();
            this.gpPrinterSetting = new System.Windows.Forms.GroupBox();
            this.btnRunUtility = new System.Windows.Forms.Button();
            this.labelPort = new System.Windows.Forms.Label();
            this.cbComList = new System.Windows.Forms.ComboBox();
            this.gpConnectionMethod = new System.Windows.Forms.GroupBox();
            this.labelUSBStatus = new System.Windows.Forms.Label();
            this.labelIPAddress = new System.Windows.Forms.Label();
            this.labelPingStatus = new System.Windows.Forms.Label();
            this.btnTest = new System.Windows.Forms.Button();
            this.textIPAddress = new System.Windows.Forms.TextBox();
            this.radioEthernet = new System.Windows.Forms.RadioButton();
            this.radioUSB = new System.Windows.Forms.RadioButton();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tmUsbFinder = new System.Windows.Forms.Timer(this.components);
            this.gpOPOSSetting.SuspendLayout();
            this.gpPrinterSetting.SuspendLayout();
            this.gpConnectionMethod.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkUseOposDriver
            // 
            this.chkUseOposDriver.Location = new System.Drawing.Point(13, 209);
            this.chkUseOposDriver.Name = "chkUseOposDriver";
            this.chkUseOposDriver.Size = new System.Drawing.Size(251, 17);
            this.chkUseOposDriver.TabIndex = 1;
            this.chkUseOposDriver.Text = "Use OPOS driver";
            this.chkUseOposDriver.UseVisualStyleBackColor = true;
            this.chkUseOposDriver.CheckedChanged += new System.EventHandler(this.chkUseOposDriver_CheckedChanged);
            // 
            // gpOPOSSetting
            // 
            this.gpOPOSSetting.Controls.Add(this.chkEnableLogging);
            this.gpOPOSSetting.Controls.Add(this.cbPaperList);
            this.gpOPOSSetting.Controls.Add(this.labelPaperType);
            this.gpOPOSSetting.Location = new System.Drawing.Point(13, 232);
            this.gpOPOSSetting.Name = "gpOPOSSetting";
            this.gpOPOSSetting.Size = new System.Drawing.Size(366, 80);
            this.gpOPOSSetting.TabIndex = 2;
            this.gpOPOSSetting.TabStop = false;
            this.gpOPOSSetting.Text = "OPOS Setting";
            // 
            // chkEnableLogging
            // 
            this.chkEnableLogging.Location = new System.Drawing.Point(23, 46);
            this.chkEnableLogging.Name = "chkEnableLogging";
            this.chkEnableLogging.Size = new System.Drawing.Size(214, 17);
            this.chkEnableLogging.TabIndex = 2;
            this.chkEnableLogging.Text = "&Enable Logging";
            this.chkEnableLogging.UseVisualStyleBackColor = true;
            this.chkEnableLogging.CheckedChanged += new System.EventHandler(this.chkEnableLogging_CheckedChanged);
            // 
            // cbPaperList
            // 
            this.cbPaperList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPaperList.FormattingEnabled = true;
            this.cbPaperList.Location = new System.Drawing.Point(112, 19);
            this.cbPaperList.Name = "cbPaperList";
            this.cbPaperList.Size = new System.Drawing.Size(121, 21);
            this.cbPaperList.TabIndex = 1;
            this.cbPaperList.SelectedIndexChanged += new System.EventHandler(this.cbPaperList_SelectedIndexChanged);
            // 
            // labelPaperType
            // 
            this.labelPaperType.Location = new System.Drawing.Point(20, 22);
            this.labelPaperType.Name = "labelPaperType";
            this.labelPaperType.Size = new System.Drawing.Size(88, 13);
            this.labelPaperType.TabIndex = 0;
            this.labelPaperType.Text = "&Paper Type :";
            // 
            // gpPrinterSetting
            // 
            this.gpPrinterSetting.Controls.Add(this.btnRunUtility);
            this.gpPrinterSetting.Location = new System.Drawing.Point(13, 317);
            this.gpPrinterSetting.Name = "gpPrinterSetting";
            this.gpPrinterSetting.Size = new System.Drawing.Size(366, 91);
            this.gpPrinterSetting.TabIndex = 3;
            this.gpPrinterSetting.TabStop = false;
            this.gpPrinterSetting.Text = "Printer Setting";
            // 
            // btnRunUtility
            // 
            this.btnRunUtility.Location = new System.Drawing.Point(23, 31);
            this.btnRunUtility.Name = "btnRunUtility";
            this.btnRunUtility.Size = new System.Drawing.Size(201, 35);
            this.btnRunUtility.TabIndex = 0;
            this.btnRunUtility.Text = "&Run Utility...";
            this.btnRunUtility.UseVisualStyleBackColor = true;
            this.btnRunUtility.Click += new System.EventHandler(this.btnRunUtility_Click);
            // 
            // labelPort
            // 
            this.labelPort.Location = new System.Drawing.Point(0, 0);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(100, 23);
            this.labelPort.TabIndex = 0;
            // 
            // cbComList
            // 
            this.cbComList.FormattingEnabled = true;
            this.cbComList.Location = new System.Drawing.Point(0, 0);
            this.cbComList.Name = "cbComList";
            this.cbComList.Size = new System.Drawing.Size(121, 21);
            this.cbComList.TabIndex = 0;
            this.cbComList.SelectedIndexChanged += new System.EventHandler(this.cbComList_SelectedIndexChanged);
            this.cbComList.TextUpdate += new System.EventHandler(this.cbComList_TextUpdate);
            // 
            // gpConnectionMethod
            // 
            this.gpConnectionMethod.Controls.Add(this.labelUSBStatus);
            this.gpConnectionMethod.Controls.Add(this.labelIPAddress);
            this.gpConnectionMethod.Controls.Add(this.labelPingStatus);
            this.gpConnectionMethod.Controls.Add(this.btnTest);
            this.gpConnectionMethod.Controls.Add(this.textIPAddress);
            this.gpConnectionMethod.Controls.Add(this.radioEthernet);
            this.gpConnectionMethod.Controls.Add(this.radioUSB);
            this.gpConnectionMethod.Location = new System.Drawing.Point(13, 13);
            this.gpConnectionMethod.Name = "gpConnectionMethod";
            this.gpConnectionMethod.Size = new System.Drawing.Size(365, 190);
            this.gpConnectionMethod.TabIndex = 0;
            this.gpConnectionMethod.TabStop = false;
            this.gpConnectionMethod.Text = "Select connection method";
            // 
            // labelUSBStatus
            // 
            this.labelUSBStatus.Location = new System.Drawing.Point(34, 46);
            this.labelUSBStatus.Name = "labelUSBStatus";
            this.labelUSBStatus.Size = new System.Drawing.Size(325, 23);
            this.labelUSBStatus.TabIndex = 8;
            // 
            // labelIPAddress
            // 
            this.labelIPAddress.Location = new System.Drawing.Point(19, 101);
            this.labelIPAddress.Name = "labelIPAddress";
            this.labelIPAddress.Size = new System.Drawing.Size(85, 13);
            this.labelIPAddress.TabIndex = 2;
            this.labelIPAddress.Text = "&IP Address :";
            // 
            // labelPingStatus
            // 
            this.labelPingStatus.Location = new System.Drawing.Point(114, 122);
            this.labelPingStatus.Name = "labelPingStatus";
            this.labelPingStatus.Size = new System.Drawing.Size(245, 57);
            this.labelPingStatus.TabIndex = 3;
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(284, 96);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(75, 23);
            this.btnTest.TabIndex = 4;
            this.btnTest.Text = "&Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // textIPAddress
            // 
            this.textIPAddress.Location = new System.Drawing.Point(111, 98);
            this.textIPAddress.Name = "textIPAddress";
            this.textIPAddress.Size = new System.Drawing.Size(167, 20);
            this.textIPAddress.TabIndex = 3;
            this.textIPAddress.TextChanged += new System.EventHandler(this.OnIPAddressChanged);
            // 
            // radioEthernet
            // 
            this.radioEthernet.Location = new System.Drawing.Point(7, 71);
            this.radioEthernet.Name = "radioEthernet";
            this.radioEthernet.Size = new System.Drawing.Size(216, 21);
            this.radioEthernet.TabIndex = 1;
            this.radioEthernet.TabStop = true;
            this.radioEthernet.Text = "&Ethernet";
            this.radioEthernet.UseVisualStyleBackColor = true;
            this.radioEthernet.CheckedChanged += new System.EventHandler(this.radioEthernet_CheckedChanged);
            // 
            // radioUSB
            // 
            this.radioUSB.Location = new System.Drawing.Point(7, 20);
            this.radioUSB.Name = "radioUSB";
            this.radioUSB.Size = new System.Drawing.Size(216, 21);
            this.radioUSB.TabIndex = 0;
            this.radioUSB.TabStop = true;
            this.radioUSB.Text = "&USB";
            this.radioUSB.UseVisualStyleBackColor = true;
            this.radioUSB.CheckedChanged += new System.EventHandler(this.radioUSB_CheckedChanged);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(192, 433);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(72, 22);
            this.btnApply.TabIndex = 4;
            this.btnApply.Text = "&Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(270, 433);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 22);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tmUsbFinder
            // 
            this.tmUsbFinder.Interval = 500;
            this.tmUsbFinder.Tick += new System.EventHandler(this.tmUsbFinder_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(395, 464);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.gpConnectionMethod);
            this.Controls.Add(this.gpPrinterSetting);
            this.Controls.Add(this.gpOPOSSetting);
            this.Controls.Add(this.chkUseOposDriver);
            this.Name = "FormMain";
            this.ShowIcon = false;
            this.Text = "Canon RP10 Configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            this.gpOPOSSetting.ResumeLayout(false);
            this.gpPrinterSetting.ResumeLayout(false);
            this.gpConnectionMethod.ResumeLayout(false);
            this.gpConnectionMethod.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox chkUseOposDriver;
        private System.Windows.Forms.GroupBox gpOPOSSetting;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.ComboBox cbComList;
        private System.Windows.Forms.GroupBox gpPrinterSetting;
        private System.Windows.Forms.GroupBox gpConnectionMethod;
        private System.Windows.Forms.TextBox textIPAddress;
        private System.Windows.Forms.RadioButton radioEthernet;
        private System.Windows.Forms.RadioButton radioUSB;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Label labelPingStatus;
        private System.Windows.Forms.Label labelIPAddress;
        private System.Windows.Forms.ComboBox cbPaperList;
        private System.Windows.Forms.Label labelPaperType;
        private System.Windows.Forms.CheckBox chkEnableLogging;
        private System.Windows.Forms.Button btnRunUtility;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label labelUSBStatus;
        private System.Windows.Forms.Timer tmUsbFinder;
    }
}
