namespace VFCockpitSOLOGA
{
    partial class VFCockpit
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VFCockpit));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.DisplayStatusButton = new System.Windows.Forms.Button();
            this.groupBoxDIO0x70 = new System.Windows.Forms.GroupBox();
            this.label57 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.label62 = new System.Windows.Forms.Label();
            this.I777 = new System.Windows.Forms.TextBox();
            this.I776 = new System.Windows.Forms.TextBox();
            this.I775 = new System.Windows.Forms.TextBox();
            this.I774 = new System.Windows.Forms.TextBox();
            this.I773 = new System.Windows.Forms.TextBox();
            this.I772 = new System.Windows.Forms.TextBox();
            this.label63 = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.I771 = new System.Windows.Forms.TextBox();
            this.I770 = new System.Windows.Forms.TextBox();
            this.label98 = new System.Windows.Forms.Label();
            this.label99 = new System.Windows.Forms.Label();
            this.label100 = new System.Windows.Forms.Label();
            this.label101 = new System.Windows.Forms.Label();
            this.label102 = new System.Windows.Forms.Label();
            this.label103 = new System.Windows.Forms.Label();
            this.I757 = new System.Windows.Forms.TextBox();
            this.I756 = new System.Windows.Forms.TextBox();
            this.I755 = new System.Windows.Forms.TextBox();
            this.I754 = new System.Windows.Forms.TextBox();
            this.I753 = new System.Windows.Forms.TextBox();
            this.I752 = new System.Windows.Forms.TextBox();
            this.label104 = new System.Windows.Forms.Label();
            this.label105 = new System.Windows.Forms.Label();
            this.I751 = new System.Windows.Forms.TextBox();
            this.I750 = new System.Windows.Forms.TextBox();
            this.label106 = new System.Windows.Forms.Label();
            this.label107 = new System.Windows.Forms.Label();
            this.label108 = new System.Windows.Forms.Label();
            this.label109 = new System.Windows.Forms.Label();
            this.label110 = new System.Windows.Forms.Label();
            this.label111 = new System.Windows.Forms.Label();
            this.I737 = new System.Windows.Forms.TextBox();
            this.I736 = new System.Windows.Forms.TextBox();
            this.I735 = new System.Windows.Forms.TextBox();
            this.I734 = new System.Windows.Forms.TextBox();
            this.I733 = new System.Windows.Forms.TextBox();
            this.I732 = new System.Windows.Forms.TextBox();
            this.label112 = new System.Windows.Forms.Label();
            this.label113 = new System.Windows.Forms.Label();
            this.I731 = new System.Windows.Forms.TextBox();
            this.I730 = new System.Windows.Forms.TextBox();
            this.label114 = new System.Windows.Forms.Label();
            this.label115 = new System.Windows.Forms.Label();
            this.label116 = new System.Windows.Forms.Label();
            this.label117 = new System.Windows.Forms.Label();
            this.label118 = new System.Windows.Forms.Label();
            this.label119 = new System.Windows.Forms.Label();
            this.I717 = new System.Windows.Forms.TextBox();
            this.I716 = new System.Windows.Forms.TextBox();
            this.I715 = new System.Windows.Forms.TextBox();
            this.I714 = new System.Windows.Forms.TextBox();
            this.I713 = new System.Windows.Forms.TextBox();
            this.I712 = new System.Windows.Forms.TextBox();
            this.label120 = new System.Windows.Forms.Label();
            this.label121 = new System.Windows.Forms.Label();
            this.I711 = new System.Windows.Forms.TextBox();
            this.I710 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.aircraftEngineLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBoxDIO0x70.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(9, 10);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(165, 41);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // DisplayStatusButton
            // 
            this.DisplayStatusButton.Location = new System.Drawing.Point(8, 305);
            this.DisplayStatusButton.Margin = new System.Windows.Forms.Padding(2);
            this.DisplayStatusButton.Name = "DisplayStatusButton";
            this.DisplayStatusButton.Size = new System.Drawing.Size(132, 28);
            this.DisplayStatusButton.TabIndex = 204;
            this.DisplayStatusButton.Text = "Activar Status";
            this.DisplayStatusButton.UseVisualStyleBackColor = true;
            this.DisplayStatusButton.Click += new System.EventHandler(this.DisplayStatusButton_Click);
            // 
            // groupBoxDIO0x70
            // 
            this.groupBoxDIO0x70.Controls.Add(this.label57);
            this.groupBoxDIO0x70.Controls.Add(this.label58);
            this.groupBoxDIO0x70.Controls.Add(this.label59);
            this.groupBoxDIO0x70.Controls.Add(this.label60);
            this.groupBoxDIO0x70.Controls.Add(this.label61);
            this.groupBoxDIO0x70.Controls.Add(this.label62);
            this.groupBoxDIO0x70.Controls.Add(this.I777);
            this.groupBoxDIO0x70.Controls.Add(this.I776);
            this.groupBoxDIO0x70.Controls.Add(this.I775);
            this.groupBoxDIO0x70.Controls.Add(this.I774);
            this.groupBoxDIO0x70.Controls.Add(this.I773);
            this.groupBoxDIO0x70.Controls.Add(this.I772);
            this.groupBoxDIO0x70.Controls.Add(this.label63);
            this.groupBoxDIO0x70.Controls.Add(this.label64);
            this.groupBoxDIO0x70.Controls.Add(this.I771);
            this.groupBoxDIO0x70.Controls.Add(this.I770);
            this.groupBoxDIO0x70.Controls.Add(this.label98);
            this.groupBoxDIO0x70.Controls.Add(this.label99);
            this.groupBoxDIO0x70.Controls.Add(this.label100);
            this.groupBoxDIO0x70.Controls.Add(this.label101);
            this.groupBoxDIO0x70.Controls.Add(this.label102);
            this.groupBoxDIO0x70.Controls.Add(this.label103);
            this.groupBoxDIO0x70.Controls.Add(this.I757);
            this.groupBoxDIO0x70.Controls.Add(this.I756);
            this.groupBoxDIO0x70.Controls.Add(this.I755);
            this.groupBoxDIO0x70.Controls.Add(this.I754);
            this.groupBoxDIO0x70.Controls.Add(this.I753);
            this.groupBoxDIO0x70.Controls.Add(this.I752);
            this.groupBoxDIO0x70.Controls.Add(this.label104);
            this.groupBoxDIO0x70.Controls.Add(this.label105);
            this.groupBoxDIO0x70.Controls.Add(this.I751);
            this.groupBoxDIO0x70.Controls.Add(this.I750);
            this.groupBoxDIO0x70.Controls.Add(this.label106);
            this.groupBoxDIO0x70.Controls.Add(this.label107);
            this.groupBoxDIO0x70.Controls.Add(this.label108);
            this.groupBoxDIO0x70.Controls.Add(this.label109);
            this.groupBoxDIO0x70.Controls.Add(this.label110);
            this.groupBoxDIO0x70.Controls.Add(this.label111);
            this.groupBoxDIO0x70.Controls.Add(this.I737);
            this.groupBoxDIO0x70.Controls.Add(this.I736);
            this.groupBoxDIO0x70.Controls.Add(this.I735);
            this.groupBoxDIO0x70.Controls.Add(this.I734);
            this.groupBoxDIO0x70.Controls.Add(this.I733);
            this.groupBoxDIO0x70.Controls.Add(this.I732);
            this.groupBoxDIO0x70.Controls.Add(this.label112);
            this.groupBoxDIO0x70.Controls.Add(this.label113);
            this.groupBoxDIO0x70.Controls.Add(this.I731);
            this.groupBoxDIO0x70.Controls.Add(this.I730);
            this.groupBoxDIO0x70.Controls.Add(this.label114);
            this.groupBoxDIO0x70.Controls.Add(this.label115);
            this.groupBoxDIO0x70.Controls.Add(this.label116);
            this.groupBoxDIO0x70.Controls.Add(this.label117);
            this.groupBoxDIO0x70.Controls.Add(this.label118);
            this.groupBoxDIO0x70.Controls.Add(this.label119);
            this.groupBoxDIO0x70.Controls.Add(this.I717);
            this.groupBoxDIO0x70.Controls.Add(this.I716);
            this.groupBoxDIO0x70.Controls.Add(this.I715);
            this.groupBoxDIO0x70.Controls.Add(this.I714);
            this.groupBoxDIO0x70.Controls.Add(this.I713);
            this.groupBoxDIO0x70.Controls.Add(this.I712);
            this.groupBoxDIO0x70.Controls.Add(this.label120);
            this.groupBoxDIO0x70.Controls.Add(this.label121);
            this.groupBoxDIO0x70.Controls.Add(this.I711);
            this.groupBoxDIO0x70.Controls.Add(this.I710);
            this.groupBoxDIO0x70.ForeColor = System.Drawing.Color.White;
            this.groupBoxDIO0x70.Location = new System.Drawing.Point(10, 73);
            this.groupBoxDIO0x70.Name = "groupBoxDIO0x70";
            this.groupBoxDIO0x70.Size = new System.Drawing.Size(212, 226);
            this.groupBoxDIO0x70.TabIndex = 203;
            this.groupBoxDIO0x70.TabStop = false;
            this.groupBoxDIO0x70.Text = "Dig. Inp. Base \"7\"";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(189, 203);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(22, 13);
            this.label57.TabIndex = 306;
            this.label57.Text = "3.7";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(189, 177);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(22, 13);
            this.label58.TabIndex = 305;
            this.label58.Text = "3.6";
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(189, 151);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(22, 13);
            this.label59.TabIndex = 304;
            this.label59.Text = "3.5";
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(189, 125);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(22, 13);
            this.label60.TabIndex = 303;
            this.label60.Text = "3.4";
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(189, 99);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(22, 13);
            this.label61.TabIndex = 302;
            this.label61.Text = "3.3";
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(189, 73);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(22, 13);
            this.label62.TabIndex = 301;
            this.label62.Text = "3.2";
            // 
            // I777
            // 
            this.I777.Location = new System.Drawing.Point(164, 200);
            this.I777.Name = "I777";
            this.I777.Size = new System.Drawing.Size(19, 20);
            this.I777.TabIndex = 300;
            // 
            // I776
            // 
            this.I776.Location = new System.Drawing.Point(164, 174);
            this.I776.Name = "I776";
            this.I776.Size = new System.Drawing.Size(19, 20);
            this.I776.TabIndex = 299;
            // 
            // I775
            // 
            this.I775.Location = new System.Drawing.Point(164, 148);
            this.I775.Name = "I775";
            this.I775.Size = new System.Drawing.Size(19, 20);
            this.I775.TabIndex = 298;
            // 
            // I774
            // 
            this.I774.Location = new System.Drawing.Point(164, 122);
            this.I774.Name = "I774";
            this.I774.Size = new System.Drawing.Size(19, 20);
            this.I774.TabIndex = 297;
            // 
            // I773
            // 
            this.I773.Location = new System.Drawing.Point(164, 96);
            this.I773.Name = "I773";
            this.I773.Size = new System.Drawing.Size(19, 20);
            this.I773.TabIndex = 296;
            // 
            // I772
            // 
            this.I772.Location = new System.Drawing.Point(164, 70);
            this.I772.Name = "I772";
            this.I772.Size = new System.Drawing.Size(19, 20);
            this.I772.TabIndex = 295;
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(189, 47);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(22, 13);
            this.label63.TabIndex = 294;
            this.label63.Text = "3.1";
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(189, 21);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(22, 13);
            this.label64.TabIndex = 293;
            this.label64.Text = "3.0";
            // 
            // I771
            // 
            this.I771.Location = new System.Drawing.Point(164, 44);
            this.I771.Name = "I771";
            this.I771.Size = new System.Drawing.Size(19, 20);
            this.I771.TabIndex = 292;
            // 
            // I770
            // 
            this.I770.Location = new System.Drawing.Point(164, 18);
            this.I770.Name = "I770";
            this.I770.Size = new System.Drawing.Size(19, 20);
            this.I770.TabIndex = 291;
            // 
            // label98
            // 
            this.label98.AutoSize = true;
            this.label98.Location = new System.Drawing.Point(137, 204);
            this.label98.Name = "label98";
            this.label98.Size = new System.Drawing.Size(22, 13);
            this.label98.TabIndex = 290;
            this.label98.Text = "2.7";
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Location = new System.Drawing.Point(137, 178);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(22, 13);
            this.label99.TabIndex = 289;
            this.label99.Text = "2.6";
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Location = new System.Drawing.Point(137, 152);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(22, 13);
            this.label100.TabIndex = 288;
            this.label100.Text = "2.5";
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Location = new System.Drawing.Point(137, 126);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(22, 13);
            this.label101.TabIndex = 287;
            this.label101.Text = "2.4";
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Location = new System.Drawing.Point(137, 100);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(22, 13);
            this.label102.TabIndex = 286;
            this.label102.Text = "2.3";
            // 
            // label103
            // 
            this.label103.AutoSize = true;
            this.label103.Location = new System.Drawing.Point(137, 74);
            this.label103.Name = "label103";
            this.label103.Size = new System.Drawing.Size(22, 13);
            this.label103.TabIndex = 285;
            this.label103.Text = "2.2";
            // 
            // I757
            // 
            this.I757.Location = new System.Drawing.Point(112, 201);
            this.I757.Name = "I757";
            this.I757.Size = new System.Drawing.Size(19, 20);
            this.I757.TabIndex = 284;
            // 
            // I756
            // 
            this.I756.Location = new System.Drawing.Point(112, 175);
            this.I756.Name = "I756";
            this.I756.Size = new System.Drawing.Size(19, 20);
            this.I756.TabIndex = 283;
            // 
            // I755
            // 
            this.I755.Location = new System.Drawing.Point(112, 149);
            this.I755.Name = "I755";
            this.I755.Size = new System.Drawing.Size(19, 20);
            this.I755.TabIndex = 282;
            // 
            // I754
            // 
            this.I754.Location = new System.Drawing.Point(112, 123);
            this.I754.Name = "I754";
            this.I754.Size = new System.Drawing.Size(19, 20);
            this.I754.TabIndex = 281;
            // 
            // I753
            // 
            this.I753.Location = new System.Drawing.Point(112, 97);
            this.I753.Name = "I753";
            this.I753.Size = new System.Drawing.Size(19, 20);
            this.I753.TabIndex = 280;
            // 
            // I752
            // 
            this.I752.Location = new System.Drawing.Point(112, 71);
            this.I752.Name = "I752";
            this.I752.Size = new System.Drawing.Size(19, 20);
            this.I752.TabIndex = 279;
            // 
            // label104
            // 
            this.label104.AutoSize = true;
            this.label104.Location = new System.Drawing.Point(137, 48);
            this.label104.Name = "label104";
            this.label104.Size = new System.Drawing.Size(22, 13);
            this.label104.TabIndex = 278;
            this.label104.Text = "2.1";
            // 
            // label105
            // 
            this.label105.AutoSize = true;
            this.label105.Location = new System.Drawing.Point(137, 22);
            this.label105.Name = "label105";
            this.label105.Size = new System.Drawing.Size(22, 13);
            this.label105.TabIndex = 277;
            this.label105.Text = "2.0";
            // 
            // I751
            // 
            this.I751.Location = new System.Drawing.Point(112, 45);
            this.I751.Name = "I751";
            this.I751.Size = new System.Drawing.Size(19, 20);
            this.I751.TabIndex = 276;
            // 
            // I750
            // 
            this.I750.Location = new System.Drawing.Point(112, 19);
            this.I750.Name = "I750";
            this.I750.Size = new System.Drawing.Size(19, 20);
            this.I750.TabIndex = 275;
            // 
            // label106
            // 
            this.label106.AutoSize = true;
            this.label106.Location = new System.Drawing.Point(84, 204);
            this.label106.Name = "label106";
            this.label106.Size = new System.Drawing.Size(22, 13);
            this.label106.TabIndex = 274;
            this.label106.Text = "1.7";
            // 
            // label107
            // 
            this.label107.AutoSize = true;
            this.label107.Location = new System.Drawing.Point(84, 178);
            this.label107.Name = "label107";
            this.label107.Size = new System.Drawing.Size(22, 13);
            this.label107.TabIndex = 273;
            this.label107.Text = "1.6";
            // 
            // label108
            // 
            this.label108.AutoSize = true;
            this.label108.Location = new System.Drawing.Point(84, 152);
            this.label108.Name = "label108";
            this.label108.Size = new System.Drawing.Size(22, 13);
            this.label108.TabIndex = 272;
            this.label108.Text = "1.5";
            // 
            // label109
            // 
            this.label109.AutoSize = true;
            this.label109.Location = new System.Drawing.Point(84, 126);
            this.label109.Name = "label109";
            this.label109.Size = new System.Drawing.Size(22, 13);
            this.label109.TabIndex = 271;
            this.label109.Text = "1.4";
            // 
            // label110
            // 
            this.label110.AutoSize = true;
            this.label110.Location = new System.Drawing.Point(84, 100);
            this.label110.Name = "label110";
            this.label110.Size = new System.Drawing.Size(22, 13);
            this.label110.TabIndex = 270;
            this.label110.Text = "1.3";
            // 
            // label111
            // 
            this.label111.AutoSize = true;
            this.label111.Location = new System.Drawing.Point(84, 74);
            this.label111.Name = "label111";
            this.label111.Size = new System.Drawing.Size(22, 13);
            this.label111.TabIndex = 269;
            this.label111.Text = "1.2";
            // 
            // I737
            // 
            this.I737.Location = new System.Drawing.Point(59, 201);
            this.I737.Name = "I737";
            this.I737.Size = new System.Drawing.Size(19, 20);
            this.I737.TabIndex = 268;
            // 
            // I736
            // 
            this.I736.Location = new System.Drawing.Point(59, 175);
            this.I736.Name = "I736";
            this.I736.Size = new System.Drawing.Size(19, 20);
            this.I736.TabIndex = 267;
            // 
            // I735
            // 
            this.I735.Location = new System.Drawing.Point(59, 149);
            this.I735.Name = "I735";
            this.I735.Size = new System.Drawing.Size(19, 20);
            this.I735.TabIndex = 266;
            // 
            // I734
            // 
            this.I734.Location = new System.Drawing.Point(59, 123);
            this.I734.Name = "I734";
            this.I734.Size = new System.Drawing.Size(19, 20);
            this.I734.TabIndex = 265;
            // 
            // I733
            // 
            this.I733.Location = new System.Drawing.Point(59, 97);
            this.I733.Name = "I733";
            this.I733.Size = new System.Drawing.Size(19, 20);
            this.I733.TabIndex = 264;
            // 
            // I732
            // 
            this.I732.Location = new System.Drawing.Point(59, 71);
            this.I732.Name = "I732";
            this.I732.Size = new System.Drawing.Size(19, 20);
            this.I732.TabIndex = 263;
            // 
            // label112
            // 
            this.label112.AutoSize = true;
            this.label112.Location = new System.Drawing.Point(84, 48);
            this.label112.Name = "label112";
            this.label112.Size = new System.Drawing.Size(22, 13);
            this.label112.TabIndex = 262;
            this.label112.Text = "1.1";
            // 
            // label113
            // 
            this.label113.AutoSize = true;
            this.label113.Location = new System.Drawing.Point(84, 22);
            this.label113.Name = "label113";
            this.label113.Size = new System.Drawing.Size(22, 13);
            this.label113.TabIndex = 261;
            this.label113.Text = "1.0";
            // 
            // I731
            // 
            this.I731.Location = new System.Drawing.Point(59, 45);
            this.I731.Name = "I731";
            this.I731.Size = new System.Drawing.Size(19, 20);
            this.I731.TabIndex = 260;
            // 
            // I730
            // 
            this.I730.Location = new System.Drawing.Point(59, 19);
            this.I730.Name = "I730";
            this.I730.Size = new System.Drawing.Size(19, 20);
            this.I730.TabIndex = 259;
            // 
            // label114
            // 
            this.label114.AutoSize = true;
            this.label114.Location = new System.Drawing.Point(31, 204);
            this.label114.Name = "label114";
            this.label114.Size = new System.Drawing.Size(22, 13);
            this.label114.TabIndex = 258;
            this.label114.Text = "0.7";
            // 
            // label115
            // 
            this.label115.AutoSize = true;
            this.label115.Location = new System.Drawing.Point(31, 178);
            this.label115.Name = "label115";
            this.label115.Size = new System.Drawing.Size(22, 13);
            this.label115.TabIndex = 257;
            this.label115.Text = "0.6";
            // 
            // label116
            // 
            this.label116.AutoSize = true;
            this.label116.Location = new System.Drawing.Point(31, 152);
            this.label116.Name = "label116";
            this.label116.Size = new System.Drawing.Size(22, 13);
            this.label116.TabIndex = 256;
            this.label116.Text = "0.5";
            // 
            // label117
            // 
            this.label117.AutoSize = true;
            this.label117.Location = new System.Drawing.Point(31, 126);
            this.label117.Name = "label117";
            this.label117.Size = new System.Drawing.Size(22, 13);
            this.label117.TabIndex = 255;
            this.label117.Text = "0.4";
            // 
            // label118
            // 
            this.label118.AutoSize = true;
            this.label118.Location = new System.Drawing.Point(31, 100);
            this.label118.Name = "label118";
            this.label118.Size = new System.Drawing.Size(22, 13);
            this.label118.TabIndex = 254;
            this.label118.Text = "0.3";
            // 
            // label119
            // 
            this.label119.AutoSize = true;
            this.label119.Location = new System.Drawing.Point(31, 74);
            this.label119.Name = "label119";
            this.label119.Size = new System.Drawing.Size(22, 13);
            this.label119.TabIndex = 253;
            this.label119.Text = "0.2";
            // 
            // I717
            // 
            this.I717.Location = new System.Drawing.Point(6, 201);
            this.I717.Name = "I717";
            this.I717.Size = new System.Drawing.Size(19, 20);
            this.I717.TabIndex = 252;
            // 
            // I716
            // 
            this.I716.Location = new System.Drawing.Point(6, 175);
            this.I716.Name = "I716";
            this.I716.Size = new System.Drawing.Size(19, 20);
            this.I716.TabIndex = 251;
            // 
            // I715
            // 
            this.I715.Location = new System.Drawing.Point(6, 149);
            this.I715.Name = "I715";
            this.I715.Size = new System.Drawing.Size(19, 20);
            this.I715.TabIndex = 250;
            // 
            // I714
            // 
            this.I714.Location = new System.Drawing.Point(6, 123);
            this.I714.Name = "I714";
            this.I714.Size = new System.Drawing.Size(19, 20);
            this.I714.TabIndex = 249;
            // 
            // I713
            // 
            this.I713.Location = new System.Drawing.Point(6, 97);
            this.I713.Name = "I713";
            this.I713.Size = new System.Drawing.Size(19, 20);
            this.I713.TabIndex = 248;
            // 
            // I712
            // 
            this.I712.Location = new System.Drawing.Point(6, 71);
            this.I712.Name = "I712";
            this.I712.Size = new System.Drawing.Size(19, 20);
            this.I712.TabIndex = 247;
            // 
            // label120
            // 
            this.label120.AutoSize = true;
            this.label120.Location = new System.Drawing.Point(31, 48);
            this.label120.Name = "label120";
            this.label120.Size = new System.Drawing.Size(22, 13);
            this.label120.TabIndex = 246;
            this.label120.Text = "0.1";
            // 
            // label121
            // 
            this.label121.AutoSize = true;
            this.label121.Location = new System.Drawing.Point(31, 22);
            this.label121.Name = "label121";
            this.label121.Size = new System.Drawing.Size(22, 13);
            this.label121.TabIndex = 245;
            this.label121.Text = "0.0";
            // 
            // I711
            // 
            this.I711.Location = new System.Drawing.Point(6, 45);
            this.I711.Name = "I711";
            this.I711.Size = new System.Drawing.Size(19, 20);
            this.I711.TabIndex = 244;
            // 
            // I710
            // 
            this.I710.Location = new System.Drawing.Point(6, 19);
            this.I710.Name = "I710";
            this.I710.Size = new System.Drawing.Size(19, 20);
            this.I710.TabIndex = 243;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(266, 73);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 13);
            this.label1.TabIndex = 205;
            this.label1.Text = "Aircraft Engine detected:";
            // 
            // aircraftEngineLabel
            // 
            this.aircraftEngineLabel.AutoSize = true;
            this.aircraftEngineLabel.ForeColor = System.Drawing.Color.White;
            this.aircraftEngineLabel.Location = new System.Drawing.Point(393, 73);
            this.aircraftEngineLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.aircraftEngineLabel.Name = "aircraftEngineLabel";
            this.aircraftEngineLabel.Size = new System.Drawing.Size(13, 13);
            this.aircraftEngineLabel.TabIndex = 206;
            this.aircraftEngineLabel.Text = "--";
            // 
            // VFCockpit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(40)))), ((int)(((byte)(51)))));
            this.ClientSize = new System.Drawing.Size(506, 340);
            this.Controls.Add(this.aircraftEngineLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DisplayStatusButton);
            this.Controls.Add(this.groupBoxDIO0x70);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "VFCockpit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VFCockpit SOLO GA1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VFCockpit_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBoxDIO0x70.ResumeLayout(false);
            this.groupBoxDIO0x70.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button DisplayStatusButton;
        private System.Windows.Forms.GroupBox groupBoxDIO0x70;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.TextBox I777;
        private System.Windows.Forms.TextBox I776;
        private System.Windows.Forms.TextBox I775;
        private System.Windows.Forms.TextBox I774;
        private System.Windows.Forms.TextBox I773;
        private System.Windows.Forms.TextBox I772;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.TextBox I771;
        private System.Windows.Forms.TextBox I770;
        private System.Windows.Forms.Label label98;
        private System.Windows.Forms.Label label99;
        private System.Windows.Forms.Label label100;
        private System.Windows.Forms.Label label101;
        private System.Windows.Forms.Label label102;
        private System.Windows.Forms.Label label103;
        private System.Windows.Forms.TextBox I757;
        private System.Windows.Forms.TextBox I756;
        private System.Windows.Forms.TextBox I755;
        private System.Windows.Forms.TextBox I754;
        private System.Windows.Forms.TextBox I753;
        private System.Windows.Forms.TextBox I752;
        private System.Windows.Forms.Label label104;
        private System.Windows.Forms.Label label105;
        private System.Windows.Forms.TextBox I751;
        private System.Windows.Forms.TextBox I750;
        private System.Windows.Forms.Label label106;
        private System.Windows.Forms.Label label107;
        private System.Windows.Forms.Label label108;
        private System.Windows.Forms.Label label109;
        private System.Windows.Forms.Label label110;
        private System.Windows.Forms.Label label111;
        private System.Windows.Forms.TextBox I737;
        private System.Windows.Forms.TextBox I736;
        private System.Windows.Forms.TextBox I735;
        private System.Windows.Forms.TextBox I734;
        private System.Windows.Forms.TextBox I733;
        private System.Windows.Forms.TextBox I732;
        private System.Windows.Forms.Label label112;
        private System.Windows.Forms.Label label113;
        private System.Windows.Forms.TextBox I731;
        private System.Windows.Forms.TextBox I730;
        private System.Windows.Forms.Label label114;
        private System.Windows.Forms.Label label115;
        private System.Windows.Forms.Label label116;
        private System.Windows.Forms.Label label117;
        private System.Windows.Forms.Label label118;
        private System.Windows.Forms.Label label119;
        private System.Windows.Forms.TextBox I717;
        private System.Windows.Forms.TextBox I716;
        private System.Windows.Forms.TextBox I715;
        private System.Windows.Forms.TextBox I714;
        private System.Windows.Forms.TextBox I713;
        private System.Windows.Forms.TextBox I712;
        private System.Windows.Forms.Label label120;
        private System.Windows.Forms.Label label121;
        private System.Windows.Forms.TextBox I711;
        private System.Windows.Forms.TextBox I710;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label aircraftEngineLabel;
    }
}
