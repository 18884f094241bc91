namespace PDF_Signer_Icon
{
    partial class Main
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.progressBarMain = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tbStatus = new System.Windows.Forms.TextBox();
            this.lblCertifikat = new System.Windows.Forms.Label();
            this.listCertificates = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbContact = new System.Windows.Forms.TextBox();
            this.labelVersion = new System.Windows.Forms.Label();
            this.chkBackup = new System.Windows.Forms.CheckBox();
            this.chkVisibleSign = new System.Windows.Forms.CheckBox();
            this.btnKeyUpdate = new System.Windows.Forms.Button();
            this.lblPlatnostTitle = new System.Windows.Forms.Label();
            this.lblPlatnost = new System.Windows.Forms.Label();
            this.lblDruhTitle = new System.Windows.Forms.Label();
            this.lblDruh = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbPageLast = new System.Windows.Forms.RadioButton();
            this.rbPageFirst = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbCoord = new System.Windows.Forms.RadioButton();
            this.btnLokator = new System.Windows.Forms.Button();
            this.lblCustomPosition = new System.Windows.Forms.Label();
            this.tbPosY = new System.Windows.Forms.TextBox();
            this.tbPosX = new System.Windows.Forms.TextBox();
            this.rbCustomPosition = new System.Windows.Forms.RadioButton();
            this.rbDownRight = new System.Windows.Forms.RadioButton();
            this.rbDownLeft = new System.Windows.Forms.RadioButton();
            this.rbUpRight = new System.Windows.Forms.RadioButton();
            this.rbUpLeft = new System.Windows.Forms.RadioButton();
            this.chkSignBackground = new System.Windows.Forms.CheckBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbTimestampBal = new System.Windows.Forms.RadioButton();
            this.rbTimestampCom = new System.Windows.Forms.RadioButton();
            this.rbTimestampTest = new System.Windows.Forms.RadioButton();
            this.chkTSA = new System.Windows.Forms.CheckBox();
            this.tbTSApassword = new System.Windows.Forms.TextBox();
            this.lblTSApassword = new System.Windows.Forms.Label();
            this.tbTSAusername = new System.Windows.Forms.TextBox();
            this.lblTSAUsername = new System.Windows.Forms.Label();
            this.tbTSAURL = new System.Windows.Forms.TextBox();
            this.lblURLTSAautorita = new System.Windows.Forms.Label();
            this.pictureHelp = new System.Windows.Forms.PictureBox();
            this.btnImage = new System.Windows.Forms.Button();
            this.openFileDialogImg = new System.Windows.Forms.OpenFileDialog();
            this.btnSaveAndClose = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.chkPades = new System.Windows.Forms.CheckBox();
            this.tbReason = new System.Windows.Forms.TextBox();
            this.lblUmisteni = new System.Windows.Forms.Label();
            this.tbLocation = new System.Windows.Forms.TextBox();
            this.lblDuvod = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tbEncryptUserPass = new System.Windows.Forms.TextBox();
            this.lblEncryptUserPass = new System.Windows.Forms.Label();
            this.chkEncrypt = new System.Windows.Forms.CheckBox();
            this.tbEncryptOwnerPass = new System.Windows.Forms.TextBox();
            this.lblEncryptOwnerPass = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureHelp)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBarMain
            // 
            this.progressBarMain.Location = new System.Drawing.Point(10, 11);
            this.progressBarMain.Margin = new System.Windows.Forms.Padding(2);
            this.progressBarMain.Name = "progressBarMain";
            this.progressBarMain.Size = new System.Drawing.Size(484, 32);
            this.progressBarMain.TabIndex = 0;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(7, 13);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(48, 13);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Licence:";
            // 
            // tbStatus
            // 
            this.tbStatus.Location = new System.Drawing.Point(67, 10);
            this.tbStatus.Margin = new System.Windows.Forms.Padding(2);
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.ReadOnly = true;
            this.tbStatus.Size = new System.Drawing.Size(446, 20);
            this.tbStatus.TabIndex = 2;
            this.tbStatus.TabStop = false;
            // 
            // lblCertifikat
            // 
            this.lblCertifikat.AutoSize = true;
            this.lblCertifikat.Location = new System.Drawing.Point(7, 35);
            this.lblCertifikat.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCertifikat.Name = "lblCertifikat";
            this.lblCertifikat.Size = new System.Drawing.Size(51, 13);
            this.lblCertifikat.TabIndex = 3;
            this.lblCertifikat.Text = "Certifikát:";
            // 
            // listCertificates
            // 
            this.listCertificates.Enabled = false;
            this.listCertificates.FormattingEnabled = true;
            this.listCertificates.Location = new System.Drawing.Point(67, 33);
            this.listCertificates.Margin = new System.Windows.Forms.Padding(2);
            this.listCertificates.Name = "listCertificates";
            this.listCertificates.Size = new System.Drawing.Size(446, 21);
            this.listCertificates.TabIndex = 4;
            this.listCertificates.SelectedIndexChanged += new System.EventHandler(this.listCertificates_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(572, 29);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Contact:";
            this.label4.Visible = false;
            // 
            // tbContact
            // 
            this.tbContact.Enabled = false;
            this.tbContact.Location = new System.Drawing.Point(622, 29);
            this.tbContact.Margin = new System.Windows.Forms.Padding(2);
            this.tbContact.Name = "tbContact";
            this.tbContact.Size = new System.Drawing.Size(62, 20);
            this.tbContact.TabIndex = 8;
            this.tbContact.Visible = false;
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(366, 327);
            this.labelVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(45, 13);
            this.labelVersion.TabIndex = 11;
            this.labelVersion.Text = "Version:";
            // 
            // chkBackup
            // 
            this.chkBackup.AutoSize = true;
            this.chkBackup.Checked = true;
            this.chkBackup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBackup.Location = new System.Drawing.Point(258, 171);
            this.chkBackup.Margin = new System.Windows.Forms.Padding(2);
            this.chkBackup.Name = "chkBackup";
            this.chkBackup.Size = new System.Drawing.Size(96, 17);
            this.chkBackup.TabIndex = 14;
            this.chkBackup.Text = "Vytvořit zálohu";
            this.chkBackup.UseVisualStyleBackColor = true;
            // 
            // chkVisibleSign
            // 
            this.chkVisibleSign.AutoSize = true;
            this.chkVisibleSign.Checked = true;
            this.chkVisibleSign.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVisibleSign.Location = new System.Drawing.Point(361, 170);
            this.chkVisibleSign.Margin = new System.Windows.Forms.Padding(2);
            this.chkVisibleSign.Name = "chkVisibleSign";
            this.chkVisibleSign.Size = new System.Drawing.Size(99, 17);
            this.chkVisibleSign.TabIndex = 15;
            this.chkVisibleSign.Text = "Viditelný podpis";
            this.chkVisibleSign.UseVisualStyleBackColor = true;
            // 
            // btnKeyUpdate
            // 
            this.btnKeyUpdate.Location = new System.Drawing.Point(10, 320);
            this.btnKeyUpdate.Margin = new System.Windows.Forms.Padding(2);
            this.btnKeyUpdate.Name = "btnKeyUpdate";
            this.btnKeyUpdate.Size = new System.Drawing.Size(120, 20);
            this.btnKeyUpdate.TabIndex = 18;
            this.btnKeyUpdate.Text = "Vložit licenci";
            this.btnKeyUpdate.UseVisualStyleBackColor = true;
            this.btnKeyUpdate.Click += new System.EventHandler(this.btnKeyUpdate_Click);
            // 
            // lblPlatnostTitle
            // 
            this.lblPlatnostTitle.AutoSize = true;
            this.lblPlatnostTitle.Location = new System.Drawing.Point(7, 61);
            this.lblPlatnostTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPlatnostTitle.Name = "lblPlatnostTitle";
            this.lblPlatnostTitle.Size = new System.Drawing.Size(97, 13);
            this.lblPlatnostTitle.TabIndex = 19;
            this.lblPlatnostTitle.Text = "Platnost certifikátu:";
            // 
            // lblPlatnost
            // 
            this.lblPlatnost.AutoSize = true;
            this.lblPlatnost.Location = new System.Drawing.Point(105, 61);
            this.lblPlatnost.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPlatnost.Name = "lblPlatnost";
            this.lblPlatnost.Size = new System.Drawing.Size(50, 13);
            this.lblPlatnost.TabIndex = 20;
            this.lblPlatnost.Text = "neznámá";
            // 
            // lblDruhTitle
            // 
            this.lblDruhTitle.AutoSize = true;
            this.lblDruhTitle.Location = new System.Drawing.Point(7, 85);
            this.lblDruhTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDruhTitle.Name = "lblDruhTitle";
            this.lblDruhTitle.Size = new System.Drawing.Size(82, 13);
            this.lblDruhTitle.TabIndex = 21;
            this.lblDruhTitle.Text = "Druh certifikátu:";
            // 
            // lblDruh
            // 
            this.lblDruh.AutoSize = true;
            this.lblDruh.Location = new System.Drawing.Point(105, 85);
            this.lblDruh.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDruh.Name = "lblDruh";
            this.lblDruh.Size = new System.Drawing.Size(49, 13);
            this.lblDruh.TabIndex = 22;
            this.lblDruh.Text = "neznámý";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbPageLast);
            this.groupBox1.Controls.Add(this.rbPageFirst);
            this.groupBox1.Location = new System.Drawing.Point(253, 126);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(256, 40);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Umístění podpisu";
            // 
            // rbPageLast
            // 
            this.rbPageLast.AutoSize = true;
            this.rbPageLast.Location = new System.Drawing.Point(108, 18);
            this.rbPageLast.Margin = new System.Windows.Forms.Padding(2);
            this.rbPageLast.Name = "rbPageLast";
            this.rbPageLast.Size = new System.Drawing.Size(99, 17);
            this.rbPageLast.TabIndex = 1;
            this.rbPageLast.Text = "Poslední strana";
            this.rbPageLast.UseVisualStyleBackColor = true;
            // 
            // rbPageFirst
            // 
            this.rbPageFirst.AutoSize = true;
            this.rbPageFirst.Checked = true;
            this.rbPageFirst.Location = new System.Drawing.Point(5, 18);
            this.rbPageFirst.Margin = new System.Windows.Forms.Padding(2);
            this.rbPageFirst.Name = "rbPageFirst";
            this.rbPageFirst.Size = new System.Drawing.Size(83, 17);
            this.rbPageFirst.TabIndex = 0;
            this.rbPageFirst.TabStop = true;
            this.rbPageFirst.Text = "První strana";
            this.rbPageFirst.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbCoord);
            this.groupBox2.Controls.Add(this.btnLokator);
            this.groupBox2.Controls.Add(this.lblCustomPosition);
            this.groupBox2.Controls.Add(this.tbPosY);
            this.groupBox2.Controls.Add(this.tbPosX);
            this.groupBox2.Controls.Add(this.rbCustomPosition);
            this.groupBox2.Controls.Add(this.rbDownRight);
            this.groupBox2.Controls.Add(this.rbDownLeft);
            this.groupBox2.Controls.Add(this.rbUpRight);
            this.groupBox2.Controls.Add(this.rbUpLeft);
            this.groupBox2.Location = new System.Drawing.Point(5, 126);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox2.Size = new System.Drawing.Size(244, 106);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Pozice podpisu";
            // 
            // rbCoord
            // 
            this.rbCoord.AutoSize = true;
            this.rbCoord.Location = new System.Drawing.Point(5, 80);
            this.rbCoord.Name = "rbCoord";
            this.rbCoord.Size = new System.Drawing.Size(78, 17);
            this.rbCoord.TabIndex = 5;
            this.rbCoord.Text = "Koordináty:";
            this.rbCoord.UseVisualStyleBackColor = true;
            // 
            // btnLokator
            // 
            this.btnLokator.Location = new System.Drawing.Point(100, 55);
            this.btnLokator.Name = "btnLokator";
            this.btnLokator.Size = new System.Drawing.Size(88, 23);
            this.btnLokator.TabIndex = 27;
            this.btnLokator.Text = "Umístění";
            this.btnLokator.UseVisualStyleBackColor = true;
            this.btnLokator.Click += new System.EventHandler(this.btnLokator_Click);
            // 
            // lblCustomPosition
            // 
            this.lblCustomPosition.AutoSize = true;
            this.lblCustomPosition.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblCustomPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblCustomPosition.Location = new System.Drawing.Point(195, 82);
            this.lblCustomPosition.Name = "lblCustomPosition";
            this.lblCustomPosition.Size = new System.Drawing.Size(13, 13);
            this.lblCustomPosition.TabIndex = 26;
            this.lblCustomPosition.Text = "?";
            this.lblCustomPosition.Click += new System.EventHandler(this.lblCustomPosition_Click);
            // 
            // tbPosY
            // 
            this.tbPosY.Location = new System.Drawing.Point(146, 79);
            this.tbPosY.Margin = new System.Windows.Forms.Padding(2);
            this.tbPosY.Name = "tbPosY";
            this.tbPosY.Size = new System.Drawing.Size(42, 20);
            this.tbPosY.TabIndex = 25;
            this.tbPosY.Text = "0";
            // 
            // tbPosX
            // 
            this.tbPosX.Location = new System.Drawing.Point(100, 79);
            this.tbPosX.Margin = new System.Windows.Forms.Padding(2);
            this.tbPosX.Name = "tbPosX";
            this.tbPosX.Size = new System.Drawing.Size(42, 20);
            this.tbPosX.TabIndex = 5;
            this.tbPosX.Text = "0";
            // 
            // rbCustomPosition
            // 
            this.rbCustomPosition.AutoSize = true;
            this.rbCustomPosition.Location = new System.Drawing.Point(5, 58);
            this.rbCustomPosition.Margin = new System.Windows.Forms.Padding(2);
            this.rbCustomPosition.Name = "rbCustomPosition";
            this.rbCustomPosition.Size = new System.Drawing.Size(96, 17);
            this.rbCustomPosition.TabIndex = 4;
            this.rbCustomPosition.Text = "Vlastní lokace:";
            this.rbCustomPosition.UseVisualStyleBackColor = true;
            // 
            // rbDownRight
            // 
            this.rbDownRight.AutoSize = true;
            this.rbDownRight.Location = new System.Drawing.Point(111, 38);
            this.rbDownRight.Margin = new System.Windows.Forms.Padding(2);
            this.rbDownRight.Name = "rbDownRight";
            this.rbDownRight.Size = new System.Drawing.Size(82, 17);
            this.rbDownRight.TabIndex = 3;
            this.rbDownRight.Text = "Vpravo dole";
            this.rbDownRight.UseVisualStyleBackColor = true;
            // 
            // rbDownLeft
            // 
            this.rbDownLeft.AutoSize = true;
            this.rbDownLeft.Location = new System.Drawing.Point(5, 38);
            this.rbDownLeft.Margin = new System.Windows.Forms.Padding(2);
            this.rbDownLeft.Name = "rbDownLeft";
            this.rbDownLeft.Size = new System.Drawing.Size(75, 17);
            this.rbDownLeft.TabIndex = 2;
            this.rbDownLeft.Text = "Vlevo dole";
            this.rbDownLeft.UseVisualStyleBackColor = true;
            // 
            // rbUpRight
            // 
            this.rbUpRight.AutoSize = true;
            this.rbUpRight.Location = new System.Drawing.Point(111, 18);
            this.rbUpRight.Margin = new System.Windows.Forms.Padding(2);
            this.rbUpRight.Name = "rbUpRight";
            this.rbUpRight.Size = new System.Drawing.Size(96, 17);
            this.rbUpRight.TabIndex = 1;
            this.rbUpRight.Text = "Vpravo nahoře";
            this.rbUpRight.UseVisualStyleBackColor = true;
            // 
            // rbUpLeft
            // 
            this.rbUpLeft.AutoSize = true;
            this.rbUpLeft.Checked = true;
            this.rbUpLeft.Location = new System.Drawing.Point(5, 18);
            this.rbUpLeft.Margin = new System.Windows.Forms.Padding(2);
            this.rbUpLeft.Name = "rbUpLeft";
            this.rbUpLeft.Size = new System.Drawing.Size(89, 17);
            this.rbUpLeft.TabIndex = 0;
            this.rbUpLeft.TabStop = true;
            this.rbUpLeft.Text = "Vlevo nahoře";
            this.rbUpLeft.UseVisualStyleBackColor = true;
            // 
            // chkSignBackground
            // 
            this.chkSignBackground.AutoSize = true;
            this.chkSignBackground.Location = new System.Drawing.Point(258, 196);
            this.chkSignBackground.Margin = new System.Windows.Forms.Padding(2);
            this.chkSignBackground.Name = "chkSignBackground";
            this.chkSignBackground.Size = new System.Drawing.Size(66, 17);
            this.chkSignBackground.TabIndex = 25;
            this.chkSignBackground.Text = "Obrázek";
            this.chkSignBackground.UseVisualStyleBackColor = true;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(10, 345);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(108, 20);
            this.btnUpdate.TabIndex = 26;
            this.btnUpdate.Text = "Kontrola nové verze";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Visible = false;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbTimestampBal);
            this.groupBox3.Controls.Add(this.rbTimestampCom);
            this.groupBox3.Controls.Add(this.rbTimestampTest);
            this.groupBox3.Controls.Add(this.chkTSA);
            this.groupBox3.Controls.Add(this.tbTSApassword);
            this.groupBox3.Controls.Add(this.lblTSApassword);
            this.groupBox3.Controls.Add(this.tbTSAusername);
            this.groupBox3.Controls.Add(this.lblTSAUsername);
            this.groupBox3.Controls.Add(this.tbTSAURL);
            this.groupBox3.Controls.Add(this.lblURLTSAautorita);
            this.groupBox3.Location = new System.Drawing.Point(6, 108);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox3.Size = new System.Drawing.Size(508, 67);
            this.groupBox3.TabIndex = 27;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Časové razítko";
            // 
            // rbTimestampBal
            // 
            this.rbTimestampBal.AutoSize = true;
            this.rbTimestampBal.Location = new System.Drawing.Point(356, 46);
            this.rbTimestampBal.Margin = new System.Windows.Forms.Padding(2);
            this.rbTimestampBal.Name = "rbTimestampBal";
            this.rbTimestampBal.Size = new System.Drawing.Size(121, 17);
            this.rbTimestampBal.TabIndex = 9;
            this.rbTimestampBal.Text = "Balíček čas. razítek";
            this.rbTimestampBal.UseVisualStyleBackColor = true;
            this.rbTimestampBal.CheckedChanged += new System.EventHandler(this.rbTimestampBal_CheckedChanged);
            // 
            // rbTimestampCom
            // 
            this.rbTimestampCom.AutoSize = true;
            this.rbTimestampCom.Location = new System.Drawing.Point(356, 28);
            this.rbTimestampCom.Margin = new System.Windows.Forms.Padding(2);
            this.rbTimestampCom.Name = "rbTimestampCom";
            this.rbTimestampCom.Size = new System.Drawing.Size(130, 17);
            this.rbTimestampCom.TabIndex = 8;
            this.rbTimestampCom.Text = "Komerční čas. razítko";
            this.rbTimestampCom.UseVisualStyleBackColor = true;
            this.rbTimestampCom.CheckedChanged += new System.EventHandler(this.rbTimestampCom_CheckedChanged);
            // 
            // rbTimestampTest
            // 
            this.rbTimestampTest.AutoSize = true;
            this.rbTimestampTest.Checked = true;
            this.rbTimestampTest.Location = new System.Drawing.Point(356, 10);
            this.rbTimestampTest.Margin = new System.Windows.Forms.Padding(2);
            this.rbTimestampTest.Name = "rbTimestampTest";
            this.rbTimestampTest.Size = new System.Drawing.Size(133, 17);
            this.rbTimestampTest.TabIndex = 7;
            this.rbTimestampTest.TabStop = true;
            this.rbTimestampTest.Text = "Testovací čas. razítko";
            this.rbTimestampTest.UseVisualStyleBackColor = true;
            this.rbTimestampTest.CheckedChanged += new System.EventHandler(this.rbTimestampTest_CheckedChanged);
            // 
            // chkTSA
            // 
            this.chkTSA.AutoSize = true;
            this.chkTSA.Location = new System.Drawing.Point(8, 18);
            this.chkTSA.Margin = new System.Windows.Forms.Padding(2);
            this.chkTSA.Name = "chkTSA";
            this.chkTSA.Size = new System.Drawing.Size(132, 17);
            this.chkTSA.TabIndex = 6;
            this.chkTSA.Text = "Připojit časové razítko";
            this.chkTSA.UseVisualStyleBackColor = true;
            // 
            // tbTSApassword
            // 
            this.tbTSApassword.Location = new System.Drawing.Point(233, 39);
            this.tbTSApassword.Margin = new System.Windows.Forms.Padding(2);
            this.tbTSApassword.Name = "tbTSApassword";
            this.tbTSApassword.PasswordChar = '*';
            this.tbTSApassword.Size = new System.Drawing.Size(104, 20);
            this.tbTSApassword.TabIndex = 5;
            // 
            // lblTSApassword
            // 
            this.lblTSApassword.AutoSize = true;
            this.lblTSApassword.Location = new System.Drawing.Point(192, 41);
            this.lblTSApassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTSApassword.Name = "lblTSApassword";
            this.lblTSApassword.Size = new System.Drawing.Size(37, 13);
            this.lblTSApassword.TabIndex = 4;
            this.lblTSApassword.Text = "Heslo:";
            // 
            // tbTSAusername
            // 
            this.tbTSAusername.Location = new System.Drawing.Point(99, 39);
            this.tbTSAusername.Margin = new System.Windows.Forms.Padding(2);
            this.tbTSAusername.Name = "tbTSAusername";
            this.tbTSAusername.Size = new System.Drawing.Size(89, 20);
            this.tbTSAusername.TabIndex = 3;
            // 
            // lblTSAUsername
            // 
            this.lblTSAUsername.AutoSize = true;
            this.lblTSAUsername.Location = new System.Drawing.Point(5, 41);
            this.lblTSAUsername.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTSAUsername.Name = "lblTSAUsername";
            this.lblTSAUsername.Size = new System.Drawing.Size(96, 13);
            this.lblTSAUsername.TabIndex = 2;
            this.lblTSAUsername.Text = "Uživatelské jméno:";
            // 
            // tbTSAURL
            // 
            this.tbTSAURL.Enabled = false;
            this.tbTSAURL.Location = new System.Drawing.Point(233, 15);
            this.tbTSAURL.Margin = new System.Windows.Forms.Padding(2);
            this.tbTSAURL.Name = "tbTSAURL";
            this.tbTSAURL.Size = new System.Drawing.Size(104, 20);
            this.tbTSAURL.TabIndex = 1;
            // 
            // lblURLTSAautorita
            // 
            this.lblURLTSAautorita.AutoSize = true;
            this.lblURLTSAautorita.Location = new System.Drawing.Point(159, 19);
            this.lblURLTSAautorita.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblURLTSAautorita.Name = "lblURLTSAautorita";
            this.lblURLTSAautorita.Size = new System.Drawing.Size(70, 13);
            this.lblURLTSAautorita.TabIndex = 0;
            this.lblURLTSAautorita.Text = "URL Autority:";
            // 
            // pictureHelp
            // 
            this.pictureHelp.Image = global::PDF_Signer_Icon.Properties.Resources.help;
            this.pictureHelp.Location = new System.Drawing.Point(498, 4);
            this.pictureHelp.Margin = new System.Windows.Forms.Padding(2);
            this.pictureHelp.Name = "pictureHelp";
            this.pictureHelp.Size = new System.Drawing.Size(38, 39);
            this.pictureHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureHelp.TabIndex = 28;
            this.pictureHelp.TabStop = false;
            this.pictureHelp.Click += new System.EventHandler(this.pictureHelp_Click);
            // 
            // btnImage
            // 
            this.btnImage.Location = new System.Drawing.Point(134, 320);
            this.btnImage.Margin = new System.Windows.Forms.Padding(2);
            this.btnImage.Name = "btnImage";
            this.btnImage.Size = new System.Drawing.Size(120, 20);
            this.btnImage.TabIndex = 29;
            this.btnImage.Text = "Vložit obrázek";
            this.btnImage.UseVisualStyleBackColor = true;
            this.btnImage.Click += new System.EventHandler(this.btnImage_Click);
            // 
            // openFileDialogImg
            // 
            this.openFileDialogImg.Filter = "Soubory JPG|*.jpg|Všechny soubory|*.*";
            // 
            // btnSaveAndClose
            // 
            this.btnSaveAndClose.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnSaveAndClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSaveAndClose.Location = new System.Drawing.Point(369, 349);
            this.btnSaveAndClose.Margin = new System.Windows.Forms.Padding(2);
            this.btnSaveAndClose.Name = "btnSaveAndClose";
            this.btnSaveAndClose.Size = new System.Drawing.Size(157, 25);
            this.btnSaveAndClose.TabIndex = 30;
            this.btnSaveAndClose.Text = "Uložit nastavení a zavřít";
            this.btnSaveAndClose.UseVisualStyleBackColor = false;
            this.btnSaveAndClose.Click += new System.EventHandler(this.btnSaveAndClose_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(10, 52);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(530, 263);
            this.tabControl1.TabIndex = 32;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.lblStatus);
            this.tabPage1.Controls.Add(this.tbStatus);
            this.tabPage1.Controls.Add(this.lblCertifikat);
            this.tabPage1.Controls.Add(this.listCertificates);
            this.tabPage1.Controls.Add(this.chkSignBackground);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.chkBackup);
            this.tabPage1.Controls.Add(this.lblDruh);
            this.tabPage1.Controls.Add(this.chkVisibleSign);
            this.tabPage1.Controls.Add(this.lblDruhTitle);
            this.tabPage1.Controls.Add(this.lblPlatnostTitle);
            this.tabPage1.Controls.Add(this.lblPlatnost);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(522, 237);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Základní nastavení";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox5);
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(522, 237);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Pokročilé nastavení";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.chkPades);
            this.groupBox5.Controls.Add(this.tbReason);
            this.groupBox5.Controls.Add(this.lblUmisteni);
            this.groupBox5.Controls.Add(this.tbLocation);
            this.groupBox5.Controls.Add(this.lblDuvod);
            this.groupBox5.Location = new System.Drawing.Point(6, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(503, 97);
            this.groupBox5.TabIndex = 33;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Vlastnosti elektronického podpisu";
            // 
            // chkPades
            // 
            this.chkPades.AutoSize = true;
            this.chkPades.Location = new System.Drawing.Point(63, 75);
            this.chkPades.Margin = new System.Windows.Forms.Padding(2);
            this.chkPades.Name = "chkPades";
            this.chkPades.Size = new System.Drawing.Size(60, 17);
            this.chkPades.TabIndex = 33;
            this.chkPades.Text = "PAdES";
            this.chkPades.UseVisualStyleBackColor = true;
            // 
            // tbReason
            // 
            this.tbReason.Enabled = false;
            this.tbReason.Location = new System.Drawing.Point(63, 18);
            this.tbReason.Margin = new System.Windows.Forms.Padding(2);
            this.tbReason.Name = "tbReason";
            this.tbReason.Size = new System.Drawing.Size(435, 20);
            this.tbReason.TabIndex = 30;
            // 
            // lblUmisteni
            // 
            this.lblUmisteni.AutoSize = true;
            this.lblUmisteni.Location = new System.Drawing.Point(5, 47);
            this.lblUmisteni.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUmisteni.Name = "lblUmisteni";
            this.lblUmisteni.Size = new System.Drawing.Size(54, 13);
            this.lblUmisteni.TabIndex = 31;
            this.lblUmisteni.Text = "Umístění:";
            // 
            // tbLocation
            // 
            this.tbLocation.Enabled = false;
            this.tbLocation.Location = new System.Drawing.Point(63, 44);
            this.tbLocation.Margin = new System.Windows.Forms.Padding(2);
            this.tbLocation.Name = "tbLocation";
            this.tbLocation.Size = new System.Drawing.Size(435, 20);
            this.tbLocation.TabIndex = 32;
            // 
            // lblDuvod
            // 
            this.lblDuvod.AutoSize = true;
            this.lblDuvod.Location = new System.Drawing.Point(5, 18);
            this.lblDuvod.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDuvod.Name = "lblDuvod";
            this.lblDuvod.Size = new System.Drawing.Size(42, 13);
            this.lblDuvod.TabIndex = 29;
            this.lblDuvod.Text = "Důvod:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tbEncryptUserPass);
            this.groupBox4.Controls.Add(this.lblEncryptUserPass);
            this.groupBox4.Controls.Add(this.chkEncrypt);
            this.groupBox4.Location = new System.Drawing.Point(6, 180);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(507, 53);
            this.groupBox4.TabIndex = 28;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Šifrování PDF";
            // 
            // tbEncryptUserPass
            // 
            this.tbEncryptUserPass.Location = new System.Drawing.Point(210, 17);
            this.tbEncryptUserPass.Name = "tbEncryptUserPass";
            this.tbEncryptUserPass.Size = new System.Drawing.Size(142, 20);
            this.tbEncryptUserPass.TabIndex = 4;
            // 
            // lblEncryptUserPass
            // 
            this.lblEncryptUserPass.AutoSize = true;
            this.lblEncryptUserPass.Location = new System.Drawing.Point(105, 20);
            this.lblEncryptUserPass.Name = "lblEncryptUserPass";
            this.lblEncryptUserPass.Size = new System.Drawing.Size(99, 13);
            this.lblEncryptUserPass.TabIndex = 3;
            this.lblEncryptUserPass.Text = "Heslo pro otevření:";
            // 
            // chkEncrypt
            // 
            this.chkEncrypt.AutoSize = true;
            this.chkEncrypt.Location = new System.Drawing.Point(7, 20);
            this.chkEncrypt.Name = "chkEncrypt";
            this.chkEncrypt.Size = new System.Drawing.Size(86, 17);
            this.chkEncrypt.TabIndex = 0;
            this.chkEncrypt.Text = "Šifrovat PDF";
            this.chkEncrypt.UseVisualStyleBackColor = true;
            // 
            // tbEncryptOwnerPass
            // 
            this.tbEncryptOwnerPass.Location = new System.Drawing.Point(649, 52);
            this.tbEncryptOwnerPass.Name = "tbEncryptOwnerPass";
            this.tbEncryptOwnerPass.Size = new System.Drawing.Size(100, 20);
            this.tbEncryptOwnerPass.TabIndex = 2;
            // 
            // lblEncryptOwnerPass
            // 
            this.lblEncryptOwnerPass.AutoSize = true;
            this.lblEncryptOwnerPass.Location = new System.Drawing.Point(572, 52);
            this.lblEncryptOwnerPass.Name = "lblEncryptOwnerPass";
            this.lblEncryptOwnerPass.Size = new System.Drawing.Size(70, 13);
            this.lblEncryptOwnerPass.TabIndex = 1;
            this.lblEncryptOwnerPass.Text = "Hlavní heslo:";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(546, 383);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnSaveAndClose);
            this.Controls.Add(this.tbEncryptOwnerPass);
            this.Controls.Add(this.lblEncryptOwnerPass);
            this.Controls.Add(this.btnImage);
            this.Controls.Add(this.pictureHelp);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnKeyUpdate);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.tbContact);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.progressBarMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.Name = "Main";
            this.Text = "PDF Signer   © RENBERA, s.r.o.";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.Shown += new System.EventHandler(this.Main_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureHelp)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBarMain;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.TextBox tbStatus;
        private System.Windows.Forms.Label lblCertifikat;
        private System.Windows.Forms.ComboBox listCertificates;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbContact;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.CheckBox chkBackup;
        private System.Windows.Forms.CheckBox chkVisibleSign;
        private System.Windows.Forms.Button btnKeyUpdate;
        private System.Windows.Forms.Label lblPlatnostTitle;
        private System.Windows.Forms.Label lblPlatnost;
        private System.Windows.Forms.Label lblDruhTitle;
        private System.Windows.Forms.Label lblDruh;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbPageLast;
        private System.Windows.Forms.RadioButton rbPageFirst;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox tbPosY;
        private System.Windows.Forms.TextBox tbPosX;
        private System.Windows.Forms.RadioButton rbCustomPosition;
        private System.Windows.Forms.RadioButton rbDownRight;
        private System.Windows.Forms.RadioButton rbDownLeft;
        private System.Windows.Forms.RadioButton rbUpRight;
        private System.Windows.Forms.RadioButton rbUpLeft;
        private System.Windows.Forms.CheckBox chkSignBackground;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Label lblCustomPosition;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox tbTSApassword;
        private System.Windows.Forms.Label lblTSApassword;
        private System.Windows.Forms.TextBox tbTSAusername;
        private System.Windows.Forms.Label lblTSAUsername;
        private System.Windows.Forms.TextBox tbTSAURL;
        private System.Windows.Forms.Label lblURLTSAautorita;
        private System.Windows.Forms.CheckBox chkTSA;
        private System.Windows.Forms.PictureBox pictureHelp;
        private System.Windows.Forms.Button btnImage;
        private System.Windows.Forms.OpenFileDialog openFileDialogImg;
        private System.Windows.Forms.RadioButton rbTimestampCom;
        private System.Windows.Forms.RadioButton rbTimestampTest;
        private System.Windows.Forms.Button btnSaveAndClose;
        private System.Windows.Forms.RadioButton rbTimestampBal;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lblEncryptOwnerPass;
        private System.Windows.Forms.CheckBox chkEncrypt;
        private System.Windows.Forms.TextBox tbEncryptUserPass;
        private System.Windows.Forms.Label lblEncryptUserPass;
        private System.Windows.Forms.TextBox tbEncryptOwnerPass;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox chkPades;
        private System.Windows.Forms.TextBox tbReason;
        private System.Windows.Forms.Label lblUmisteni;
        private System.Windows.Forms.TextBox tbLocation;
        private System.Windows.Forms.Label lblDuvod;
        private System.Windows.Forms.Button btnLokator;
        private System.Windows.Forms.RadioButton rbCoord;
    }
}
