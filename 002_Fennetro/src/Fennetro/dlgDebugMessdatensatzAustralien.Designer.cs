namespace Fennetro
{
    partial class dlgDebugMessdatensatzAustralien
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
            this.labelUeberschrift = new System.Windows.Forms.Label();
            this.label_Messwert = new System.Windows.Forms.Label();
            this.df01 = new System.Windows.Forms.TextBox();
            this.df02 = new System.Windows.Forms.TextBox();
            this.dfMesswert = new System.Windows.Forms.TextBox();
            this.label_df01_02 = new System.Windows.Forms.Label();
            this.label_df03 = new System.Windows.Forms.Label();
            this.dfStunde = new System.Windows.Forms.TextBox();
            this.label_Stunde = new System.Windows.Forms.Label();
            this.dfMinute = new System.Windows.Forms.TextBox();
            this.label_Minute = new System.Windows.Forms.Label();
            this.dfTag = new System.Windows.Forms.TextBox();
            this.label_Tag = new System.Windows.Forms.Label();
            this.dfMonat = new System.Windows.Forms.TextBox();
            this.label_Monat = new System.Windows.Forms.Label();
            this.dfJahr = new System.Windows.Forms.TextBox();
            this.label_Jahr = new System.Windows.Forms.Label();
            this.dfVehicleType = new System.Windows.Forms.TextBox();
            this.label_VehicleType = new System.Windows.Forms.Label();
            this.label_df09 = new System.Windows.Forms.Label();
            this.dfLicenseType = new System.Windows.Forms.TextBox();
            this.df09 = new System.Windows.Forms.TextBox();
            this.label_Licenstype = new System.Windows.Forms.Label();
            this.label_df10 = new System.Windows.Forms.Label();
            this.dfReason = new System.Windows.Forms.TextBox();
            this.df10 = new System.Windows.Forms.TextBox();
            this.label_Reason = new System.Windows.Forms.Label();
            this.label_df11 = new System.Windows.Forms.Label();
            this.df11 = new System.Windows.Forms.TextBox();
            this.label_df12 = new System.Windows.Forms.Label();
            this.dfGeschlecht = new System.Windows.Forms.TextBox();
            this.df12 = new System.Windows.Forms.TextBox();
            this.label_Geschlecht = new System.Windows.Forms.Label();
            this.label_df14_18 = new System.Windows.Forms.Label();
            this.dfOperator = new System.Windows.Forms.TextBox();
            this.label_Operator = new System.Windows.Forms.Label();
            this.label_df19_38 = new System.Windows.Forms.Label();
            this.dfLoaction = new System.Windows.Forms.TextBox();
            this.label_Location = new System.Windows.Forms.Label();
            this.pbWriteDatensatz = new System.Windows.Forms.Button();
            this.dfDatensatz = new System.Windows.Forms.TextBox();
            this.dfSekunde = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelUeberschrift
            // 
            this.labelUeberschrift.AutoSize = true;
            this.labelUeberschrift.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUeberschrift.Location = new System.Drawing.Point(12, 23);
            this.labelUeberschrift.Name = "labelUeberschrift";
            this.labelUeberschrift.Size = new System.Drawing.Size(91, 13);
            this.labelUeberschrift.TabIndex = 7;
            this.labelUeberschrift.Text = "Messdatensatz";
            // 
            // label_Messwert
            // 
            this.label_Messwert.AutoSize = true;
            this.label_Messwert.Location = new System.Drawing.Point(192, 80);
            this.label_Messwert.Name = "label_Messwert";
            this.label_Messwert.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_Messwert.Size = new System.Drawing.Size(52, 13);
            this.label_Messwert.TabIndex = 8;
            this.label_Messwert.Text = "Messwert";
            this.label_Messwert.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // df01
            // 
            this.df01.Location = new System.Drawing.Point(119, 77);
            this.df01.Name = "df01";
            this.df01.Size = new System.Drawing.Size(27, 20);
            this.df01.TabIndex = 9;
            this.df01.TextChanged += new System.EventHandler(this.df01_TextChanged);
            // 
            // df02
            // 
            this.df02.Location = new System.Drawing.Point(154, 77);
            this.df02.Name = "df02";
            this.df02.Size = new System.Drawing.Size(24, 20);
            this.df02.TabIndex = 10;
            this.df02.TextChanged += new System.EventHandler(this.df02_TextChanged);
            // 
            // dfMesswert
            // 
            this.dfMesswert.Location = new System.Drawing.Point(250, 77);
            this.dfMesswert.Name = "dfMesswert";
            this.dfMesswert.ReadOnly = true;
            this.dfMesswert.Size = new System.Drawing.Size(81, 20);
            this.dfMesswert.TabIndex = 11;
            // 
            // label_df01_02
            // 
            this.label_df01_02.AutoSize = true;
            this.label_df01_02.Location = new System.Drawing.Point(12, 80);
            this.label_df01_02.Name = "label_df01_02";
            this.label_df01_02.Size = new System.Drawing.Size(31, 13);
            this.label_df01_02.TabIndex = 12;
            this.label_df01_02.Text = "1-2.2";
            // 
            // label_df03
            // 
            this.label_df03.AutoSize = true;
            this.label_df03.Location = new System.Drawing.Point(12, 106);
            this.label_df03.Name = "label_df03";
            this.label_df03.Size = new System.Drawing.Size(22, 13);
            this.label_df03.TabIndex = 17;
            this.label_df03.Text = "3-6";
            // 
            // dfStunde
            // 
            this.dfStunde.Location = new System.Drawing.Point(119, 103);
            this.dfStunde.Name = "dfStunde";
            this.dfStunde.Size = new System.Drawing.Size(81, 20);
            this.dfStunde.TabIndex = 16;
            // 
            // label_Stunde
            // 
            this.label_Stunde.AutoSize = true;
            this.label_Stunde.Location = new System.Drawing.Point(42, 106);
            this.label_Stunde.Name = "label_Stunde";
            this.label_Stunde.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_Stunde.Size = new System.Drawing.Size(71, 13);
            this.label_Stunde.TabIndex = 13;
            this.label_Stunde.Text = "Stunde (0-23)";
            this.label_Stunde.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dfMinute
            // 
            this.dfMinute.Location = new System.Drawing.Point(119, 129);
            this.dfMinute.Name = "dfMinute";
            this.dfMinute.Size = new System.Drawing.Size(81, 20);
            this.dfMinute.TabIndex = 20;
            // 
            // label_Minute
            // 
            this.label_Minute.AutoSize = true;
            this.label_Minute.Location = new System.Drawing.Point(44, 132);
            this.label_Minute.Name = "label_Minute";
            this.label_Minute.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_Minute.Size = new System.Drawing.Size(69, 13);
            this.label_Minute.TabIndex = 18;
            this.label_Minute.Text = "Minute (0-59)";
            this.label_Minute.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dfTag
            // 
            this.dfTag.Location = new System.Drawing.Point(119, 177);
            this.dfTag.Name = "dfTag";
            this.dfTag.Size = new System.Drawing.Size(81, 20);
            this.dfTag.TabIndex = 24;
            // 
            // label_Tag
            // 
            this.label_Tag.AutoSize = true;
            this.label_Tag.Location = new System.Drawing.Point(57, 180);
            this.label_Tag.Name = "label_Tag";
            this.label_Tag.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_Tag.Size = new System.Drawing.Size(56, 13);
            this.label_Tag.TabIndex = 22;
            this.label_Tag.Text = "Tag (1-31)";
            this.label_Tag.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dfMonat
            // 
            this.dfMonat.Location = new System.Drawing.Point(119, 203);
            this.dfMonat.Name = "dfMonat";
            this.dfMonat.Size = new System.Drawing.Size(81, 20);
            this.dfMonat.TabIndex = 28;
            // 
            // label_Monat
            // 
            this.label_Monat.AutoSize = true;
            this.label_Monat.Location = new System.Drawing.Point(46, 206);
            this.label_Monat.Name = "label_Monat";
            this.label_Monat.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_Monat.Size = new System.Drawing.Size(67, 13);
            this.label_Monat.TabIndex = 26;
            this.label_Monat.Text = "Monat (1-12)";
            this.label_Monat.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dfJahr
            // 
            this.dfJahr.Location = new System.Drawing.Point(119, 229);
            this.dfJahr.Name = "dfJahr";
            this.dfJahr.Size = new System.Drawing.Size(81, 20);
            this.dfJahr.TabIndex = 32;
            // 
            // label_Jahr
            // 
            this.label_Jahr.AutoSize = true;
            this.label_Jahr.Location = new System.Drawing.Point(56, 232);
            this.label_Jahr.Name = "label_Jahr";
            this.label_Jahr.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_Jahr.Size = new System.Drawing.Size(57, 13);
            this.label_Jahr.TabIndex = 30;
            this.label_Jahr.Text = "Jahr (0-99)";
            this.label_Jahr.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dfVehicleType
            // 
            this.dfVehicleType.Location = new System.Drawing.Point(250, 266);
            this.dfVehicleType.Name = "dfVehicleType";
            this.dfVehicleType.ReadOnly = true;
            this.dfVehicleType.Size = new System.Drawing.Size(81, 20);
            this.dfVehicleType.TabIndex = 36;
            // 
            // label_VehicleType
            // 
            this.label_VehicleType.AutoSize = true;
            this.label_VehicleType.Location = new System.Drawing.Point(151, 269);
            this.label_VehicleType.Name = "label_VehicleType";
            this.label_VehicleType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_VehicleType.Size = new System.Drawing.Size(93, 13);
            this.label_VehicleType.TabIndex = 34;
            this.label_VehicleType.Text = "Vehicle Type (0-5)";
            this.label_VehicleType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_df09
            // 
            this.label_df09.AutoSize = true;
            this.label_df09.Location = new System.Drawing.Point(12, 272);
            this.label_df09.Name = "label_df09";
            this.label_df09.Size = new System.Drawing.Size(40, 13);
            this.label_df09.TabIndex = 41;
            this.label_df09.Text = "2.3-2.5";
            // 
            // dfLicenseType
            // 
            this.dfLicenseType.Location = new System.Drawing.Point(250, 292);
            this.dfLicenseType.Name = "dfLicenseType";
            this.dfLicenseType.ReadOnly = true;
            this.dfLicenseType.Size = new System.Drawing.Size(81, 20);
            this.dfLicenseType.TabIndex = 40;
            // 
            // df09
            // 
            this.df09.Location = new System.Drawing.Point(119, 266);
            this.df09.Name = "df09";
            this.df09.Size = new System.Drawing.Size(27, 20);
            this.df09.TabIndex = 39;
            this.df09.TextChanged += new System.EventHandler(this.df09_TextChanged);
            // 
            // label_Licenstype
            // 
            this.label_Licenstype.AutoSize = true;
            this.label_Licenstype.Location = new System.Drawing.Point(149, 295);
            this.label_Licenstype.Name = "label_Licenstype";
            this.label_Licenstype.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_Licenstype.Size = new System.Drawing.Size(95, 13);
            this.label_Licenstype.TabIndex = 38;
            this.label_Licenstype.Text = "License Type (0-5)";
            this.label_Licenstype.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_df10
            // 
            this.label_df10.AutoSize = true;
            this.label_df10.Location = new System.Drawing.Point(12, 299);
            this.label_df10.Name = "label_df10";
            this.label_df10.Size = new System.Drawing.Size(40, 13);
            this.label_df10.TabIndex = 45;
            this.label_df10.Text = "2.6-2.8";
            // 
            // dfReason
            // 
            this.dfReason.Location = new System.Drawing.Point(250, 319);
            this.dfReason.Name = "dfReason";
            this.dfReason.ReadOnly = true;
            this.dfReason.Size = new System.Drawing.Size(81, 20);
            this.dfReason.TabIndex = 44;
            // 
            // df10
            // 
            this.df10.Location = new System.Drawing.Point(119, 293);
            this.df10.Name = "df10";
            this.df10.Size = new System.Drawing.Size(27, 20);
            this.df10.TabIndex = 43;
            this.df10.TextChanged += new System.EventHandler(this.df10_TextChanged);
            // 
            // label_Reason
            // 
            this.label_Reason.AutoSize = true;
            this.label_Reason.Location = new System.Drawing.Point(176, 322);
            this.label_Reason.Name = "label_Reason";
            this.label_Reason.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_Reason.Size = new System.Drawing.Size(68, 13);
            this.label_Reason.TabIndex = 42;
            this.label_Reason.Text = "Reason (0-3)";
            this.label_Reason.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_df11
            // 
            this.label_df11.AutoSize = true;
            this.label_df11.Location = new System.Drawing.Point(12, 325);
            this.label_df11.Name = "label_df11";
            this.label_df11.Size = new System.Drawing.Size(52, 13);
            this.label_df11.TabIndex = 49;
            this.label_df11.Text = "11.5-11.6";
            // 
            // df11
            // 
            this.df11.Location = new System.Drawing.Point(119, 319);
            this.df11.Name = "df11";
            this.df11.Size = new System.Drawing.Size(27, 20);
            this.df11.TabIndex = 47;
            this.df11.TextChanged += new System.EventHandler(this.df11_TextChanged);
            // 
            // label_df12
            // 
            this.label_df12.AutoSize = true;
            this.label_df12.Location = new System.Drawing.Point(12, 351);
            this.label_df12.Name = "label_df12";
            this.label_df12.Size = new System.Drawing.Size(52, 13);
            this.label_df12.TabIndex = 53;
            this.label_df12.Text = "11.7-11.8";
            // 
            // dfGeschlecht
            // 
            this.dfGeschlecht.Location = new System.Drawing.Point(250, 348);
            this.dfGeschlecht.Name = "dfGeschlecht";
            this.dfGeschlecht.ReadOnly = true;
            this.dfGeschlecht.Size = new System.Drawing.Size(81, 20);
            this.dfGeschlecht.TabIndex = 52;
            // 
            // df12
            // 
            this.df12.Location = new System.Drawing.Point(119, 345);
            this.df12.Name = "df12";
            this.df12.Size = new System.Drawing.Size(27, 20);
            this.df12.TabIndex = 51;
            this.df12.TextChanged += new System.EventHandler(this.df12_TextChanged);
            // 
            // label_Geschlecht
            // 
            this.label_Geschlecht.AutoSize = true;
            this.label_Geschlecht.Location = new System.Drawing.Point(159, 351);
            this.label_Geschlecht.Name = "label_Geschlecht";
            this.label_Geschlecht.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_Geschlecht.Size = new System.Drawing.Size(85, 13);
            this.label_Geschlecht.TabIndex = 50;
            this.label_Geschlecht.Text = "Geschlecht (0-3)";
            this.label_Geschlecht.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_df14_18
            // 
            this.label_df14_18.AutoSize = true;
            this.label_df14_18.Location = new System.Drawing.Point(12, 416);
            this.label_df14_18.Name = "label_df14_18";
            this.label_df14_18.Size = new System.Drawing.Size(37, 13);
            this.label_df14_18.TabIndex = 61;
            this.label_df14_18.Text = "7-11.4";
            // 
            // dfOperator
            // 
            this.dfOperator.Location = new System.Drawing.Point(119, 413);
            this.dfOperator.MaxLength = 6;
            this.dfOperator.Name = "dfOperator";
            this.dfOperator.Size = new System.Drawing.Size(81, 20);
            this.dfOperator.TabIndex = 60;
            // 
            // label_Operator
            // 
            this.label_Operator.AutoSize = true;
            this.label_Operator.Location = new System.Drawing.Point(65, 416);
            this.label_Operator.Name = "label_Operator";
            this.label_Operator.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_Operator.Size = new System.Drawing.Size(48, 13);
            this.label_Operator.TabIndex = 58;
            this.label_Operator.Text = "Operator";
            this.label_Operator.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_df19_38
            // 
            this.label_df19_38.AutoSize = true;
            this.label_df19_38.Location = new System.Drawing.Point(12, 448);
            this.label_df19_38.Name = "label_df19_38";
            this.label_df19_38.Size = new System.Drawing.Size(34, 13);
            this.label_df19_38.TabIndex = 69;
            this.label_df19_38.Text = "12-26";
            // 
            // dfLoaction
            // 
            this.dfLoaction.Location = new System.Drawing.Point(119, 445);
            this.dfLoaction.MaxLength = 20;
            this.dfLoaction.Name = "dfLoaction";
            this.dfLoaction.Size = new System.Drawing.Size(331, 20);
            this.dfLoaction.TabIndex = 68;
            // 
            // label_Location
            // 
            this.label_Location.AutoSize = true;
            this.label_Location.Location = new System.Drawing.Point(65, 448);
            this.label_Location.Name = "label_Location";
            this.label_Location.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_Location.Size = new System.Drawing.Size(48, 13);
            this.label_Location.TabIndex = 66;
            this.label_Location.Text = "Location";
            this.label_Location.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pbWriteDatensatz
            // 
            this.pbWriteDatensatz.Location = new System.Drawing.Point(209, 18);
            this.pbWriteDatensatz.Name = "pbWriteDatensatz";
            this.pbWriteDatensatz.Size = new System.Drawing.Size(203, 23);
            this.pbWriteDatensatz.TabIndex = 74;
            this.pbWriteDatensatz.Text = "Datensatz in das Gerät schreiben";
            this.pbWriteDatensatz.UseVisualStyleBackColor = true;
            this.pbWriteDatensatz.Click += new System.EventHandler(this.pbWriteDatensatz_Click);
            // 
            // dfDatensatz
            // 
            this.dfDatensatz.Location = new System.Drawing.Point(135, 20);
            this.dfDatensatz.Name = "dfDatensatz";
            this.dfDatensatz.Size = new System.Drawing.Size(58, 20);
            this.dfDatensatz.TabIndex = 75;
            // 
            // dfSekunde
            // 
            this.dfSekunde.Location = new System.Drawing.Point(119, 151);
            this.dfSekunde.Name = "dfSekunde";
            this.dfSekunde.Size = new System.Drawing.Size(81, 20);
            this.dfSekunde.TabIndex = 78;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(33, 154);
            this.label2.Name = "label2";
            this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 76;
            this.label2.Text = "Sekunde (0-59)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dlgDebugMessdatensatzAustralien
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(578, 519);
            this.Controls.Add(this.dfSekunde);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dfDatensatz);
            this.Controls.Add(this.pbWriteDatensatz);
            this.Controls.Add(this.label_df19_38);
            this.Controls.Add(this.dfLoaction);
            this.Controls.Add(this.label_Location);
            this.Controls.Add(this.label_df14_18);
            this.Controls.Add(this.dfOperator);
            this.Controls.Add(this.label_Operator);
            this.Controls.Add(this.label_df12);
            this.Controls.Add(this.dfGeschlecht);
            this.Controls.Add(this.df12);
            this.Controls.Add(this.label_Geschlecht);
            this.Controls.Add(this.label_df11);
            this.Controls.Add(this.df11);
            this.Controls.Add(this.label_df10);
            this.Controls.Add(this.dfReason);
            this.Controls.Add(this.df10);
            this.Controls.Add(this.label_Reason);
            this.Controls.Add(this.label_df09);
            this.Controls.Add(this.dfLicenseType);
            this.Controls.Add(this.df09);
            this.Controls.Add(this.label_Licenstype);
            this.Controls.Add(this.dfVehicleType);
            this.Controls.Add(this.label_VehicleType);
            this.Controls.Add(this.dfJahr);
            this.Controls.Add(this.label_Jahr);
            this.Controls.Add(this.dfMonat);
            this.Controls.Add(this.label_Monat);
            this.Controls.Add(this.dfTag);
            this.Controls.Add(this.label_Tag);
            this.Controls.Add(this.dfMinute);
            this.Controls.Add(this.label_Minute);
            this.Controls.Add(this.label_df03);
            this.Controls.Add(this.dfStunde);
            this.Controls.Add(this.label_Stunde);
            this.Controls.Add(this.label_df01_02);
            this.Controls.Add(this.dfMesswert);
            this.Controls.Add(this.df02);
            this.Controls.Add(this.df01);
            this.Controls.Add(this.label_Messwert);
            this.Controls.Add(this.labelUeberschrift);
            this.Name = "dlgDebugMessdatensatzAustralien";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text = "Messdatensatz Australien";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelUeberschrift;
        private System.Windows.Forms.Label label_Messwert;
        private System.Windows.Forms.TextBox df01;
        private System.Windows.Forms.TextBox df02;
        private System.Windows.Forms.TextBox dfMesswert;
        private System.Windows.Forms.Label label_df01_02;
        private System.Windows.Forms.Label label_df03;
        private System.Windows.Forms.TextBox dfStunde;
        private System.Windows.Forms.Label label_Stunde;
        private System.Windows.Forms.TextBox dfMinute;
        private System.Windows.Forms.Label label_Minute;
        private System.Windows.Forms.TextBox dfTag;
        private System.Windows.Forms.Label label_Tag;
        private System.Windows.Forms.TextBox dfMonat;
        private System.Windows.Forms.Label label_Monat;
        private System.Windows.Forms.TextBox dfJahr;
        private System.Windows.Forms.Label label_Jahr;
        private System.Windows.Forms.TextBox dfVehicleType;
        private System.Windows.Forms.Label label_VehicleType;
        private System.Windows.Forms.Label label_df09;
        private System.Windows.Forms.TextBox dfLicenseType;
        private System.Windows.Forms.TextBox df09;
        private System.Windows.Forms.Label label_Licenstype;
        private System.Windows.Forms.Label label_df10;
        private System.Windows.Forms.TextBox dfReason;
        private System.Windows.Forms.TextBox df10;
        private System.Windows.Forms.Label label_Reason;
        private System.Windows.Forms.Label label_df11;
        private System.Windows.Forms.TextBox df11;
        private System.Windows.Forms.Label label_df12;
        private System.Windows.Forms.TextBox dfGeschlecht;
        private System.Windows.Forms.TextBox df12;
        private System.Windows.Forms.Label label_Geschlecht;
        private System.Windows.Forms.Label label_df14_18;
        private System.Windows.Forms.TextBox dfOperator;
        private System.Windows.Forms.Label label_Operator;
        private System.Windows.Forms.Label label_df19_38;
        private System.Windows.Forms.TextBox dfLoaction;
        private System.Windows.Forms.Label label_Location;
        private System.Windows.Forms.Button pbWriteDatensatz;
        private System.Windows.Forms.TextBox dfDatensatz;
        private System.Windows.Forms.TextBox dfSekunde;
        private System.Windows.Forms.Label label2;
    }
}
