namespace IKC_Activator
{
    partial class ActivatorForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivatorForm));
            this.TaxYearComboBox = new System.Windows.Forms.ComboBox();
            this.TaxYear = new System.Windows.Forms.Label();
            this.IKCLabel = new System.Windows.Forms.Label();
            this.closeBtn = new System.Windows.Forms.Button();
            this.activateBtn = new System.Windows.Forms.Button();
            this.computerKey = new System.Windows.Forms.Label();
            this.IKCtextBox1 = new System.Windows.Forms.TextBox();
            this.IKCtextBox2 = new System.Windows.Forms.TextBox();
            this.IKCtextBox3 = new System.Windows.Forms.TextBox();
            this.IKCtextBox4 = new System.Windows.Forms.TextBox();
            this.IKCtextBox5 = new System.Windows.Forms.TextBox();
            this.IKCtextBox6 = new System.Windows.Forms.TextBox();
            this.computerKeyBox1 = new System.Windows.Forms.TextBox();
            this.computerKeyBox2 = new System.Windows.Forms.TextBox();
            this.computerKeyBox3 = new System.Windows.Forms.TextBox();
            this.computerKeyBox4 = new System.Windows.Forms.TextBox();
            this.radioEnglishBtn = new System.Windows.Forms.RadioButton();
            this.radioFrenchBtn = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TaxYearComboBox
            // 
            resources.ApplyResources(this.TaxYearComboBox, "TaxYearComboBox");
            this.TaxYearComboBox.FormattingEnabled = true;
            this.TaxYearComboBox.Items.AddRange(new object[] {
            resources.GetString("TaxYearComboBox.Items"),
            resources.GetString("TaxYearComboBox.Items1"),
            resources.GetString("TaxYearComboBox.Items2"),
            resources.GetString("TaxYearComboBox.Items3"),
            resources.GetString("TaxYearComboBox.Items4"),
            resources.GetString("TaxYearComboBox.Items5"),
            resources.GetString("TaxYearComboBox.Items6"),
            resources.GetString("TaxYearComboBox.Items7"),
            resources.GetString("TaxYearComboBox.Items8")});
            this.TaxYearComboBox.Name = "TaxYearComboBox";
            this.TaxYearComboBox.SelectedIndexChanged += new System.EventHandler(this.TaxYearComboBox_SelectedIndexChanged);
            // 
            // TaxYear
            // 
            resources.ApplyResources(this.TaxYear, "TaxYear");
            this.TaxYear.Name = "TaxYear";
            // 
            // IKCLabel
            // 
            resources.ApplyResources(this.IKCLabel, "IKCLabel");
            this.IKCLabel.Name = "IKCLabel";
            // 
            // closeBtn
            // 
            resources.ApplyResources(this.closeBtn, "closeBtn");
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // activateBtn
            // 
            resources.ApplyResources(this.activateBtn, "activateBtn");
            this.activateBtn.Name = "activateBtn";
            this.activateBtn.UseVisualStyleBackColor = true;
            this.activateBtn.Click += new System.EventHandler(this.activateBtn_Click);
            // 
            // computerKey
            // 
            resources.ApplyResources(this.computerKey, "computerKey");
            this.computerKey.Name = "computerKey";
            // 
            // IKCtextBox1
            // 
            this.IKCtextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.IKCtextBox1, "IKCtextBox1");
            this.IKCtextBox1.Name = "IKCtextBox1";
            this.IKCtextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.IKCtextBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            // 
            // IKCtextBox2
            // 
            this.IKCtextBox2.AcceptsTab = true;
            this.IKCtextBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.IKCtextBox2, "IKCtextBox2");
            this.IKCtextBox2.Name = "IKCtextBox2";
            this.IKCtextBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.IKCtextBox2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            // 
            // IKCtextBox3
            // 
            this.IKCtextBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.IKCtextBox3, "IKCtextBox3");
            this.IKCtextBox3.Name = "IKCtextBox3";
            this.IKCtextBox3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.IKCtextBox3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            // 
            // IKCtextBox4
            // 
            this.IKCtextBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.IKCtextBox4, "IKCtextBox4");
            this.IKCtextBox4.Name = "IKCtextBox4";
            this.IKCtextBox4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.IKCtextBox4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            // 
            // IKCtextBox5
            // 
            this.IKCtextBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.IKCtextBox5, "IKCtextBox5");
            this.IKCtextBox5.Name = "IKCtextBox5";
            this.IKCtextBox5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.IKCtextBox5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            // 
            // IKCtextBox6
            // 
            this.IKCtextBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.IKCtextBox6, "IKCtextBox6");
            this.IKCtextBox6.Name = "IKCtextBox6";
            this.IKCtextBox6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // computerKeyBox1
            // 
            this.computerKeyBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.computerKeyBox1, "computerKeyBox1");
            this.computerKeyBox1.Name = "computerKeyBox1";
            this.computerKeyBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.computerKeyBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            // 
            // computerKeyBox2
            // 
            this.computerKeyBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.computerKeyBox2, "computerKeyBox2");
            this.computerKeyBox2.Name = "computerKeyBox2";
            this.computerKeyBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.computerKeyBox2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            // 
            // computerKeyBox3
            // 
            this.computerKeyBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.computerKeyBox3, "computerKeyBox3");
            this.computerKeyBox3.Name = "computerKeyBox3";
            this.computerKeyBox3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.computerKeyBox3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            // 
            // computerKeyBox4
            // 
            this.computerKeyBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.computerKeyBox4, "computerKeyBox4");
            this.computerKeyBox4.Name = "computerKeyBox4";
            this.computerKeyBox4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // radioEnglishBtn
            // 
            resources.ApplyResources(this.radioEnglishBtn, "radioEnglishBtn");
            this.radioEnglishBtn.Name = "radioEnglishBtn";
            this.radioEnglishBtn.TabStop = true;
            this.radioEnglishBtn.UseVisualStyleBackColor = true;
            this.radioEnglishBtn.CheckedChanged += new System.EventHandler(this.radioEnglishBtn_CheckedChanged);
            // 
            // radioFrenchBtn
            // 
            resources.ApplyResources(this.radioFrenchBtn, "radioFrenchBtn");
            this.radioFrenchBtn.Name = "radioFrenchBtn";
            this.radioFrenchBtn.TabStop = true;
            this.radioFrenchBtn.UseVisualStyleBackColor = true;
            this.radioFrenchBtn.CheckedChanged += new System.EventHandler(this.radioFrenchBtn_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.computerKeyBox4);
            this.groupBox1.Controls.Add(this.computerKeyBox3);
            this.groupBox1.Controls.Add(this.computerKeyBox2);
            this.groupBox1.Controls.Add(this.IKCtextBox6);
            this.groupBox1.Controls.Add(this.IKCtextBox5);
            this.groupBox1.Controls.Add(this.IKCtextBox4);
            this.groupBox1.Controls.Add(this.IKCtextBox3);
            this.groupBox1.Controls.Add(this.IKCtextBox2);
            this.groupBox1.Controls.Add(this.computerKey);
            this.groupBox1.Controls.Add(this.computerKeyBox1);
            this.groupBox1.Controls.Add(this.IKCLabel);
            this.groupBox1.Controls.Add(this.IKCtextBox1);
            this.groupBox1.Controls.Add(this.TaxYear);
            this.groupBox1.Controls.Add(this.TaxYearComboBox);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // ActivatorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.radioFrenchBtn);
            this.Controls.Add(this.radioEnglishBtn);
            this.Controls.Add(this.activateBtn);
            this.Controls.Add(this.closeBtn);
            this.MaximizeBox = false;
            this.Name = "ActivatorForm";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox TaxYearComboBox;
        private System.Windows.Forms.Label TaxYear;
        private System.Windows.Forms.Label IKCLabel;
        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.Button activateBtn;
        private System.Windows.Forms.TextBox computerKeyBox1;
        private System.Windows.Forms.Label computerKey;
        private System.Windows.Forms.TextBox IKCtextBox1;
        private System.Windows.Forms.TextBox IKCtextBox2;
        private System.Windows.Forms.TextBox IKCtextBox3;
        private System.Windows.Forms.TextBox IKCtextBox4;
        private System.Windows.Forms.TextBox IKCtextBox5;
        private System.Windows.Forms.TextBox IKCtextBox6;
        private System.Windows.Forms.TextBox computerKeyBox2;
        private System.Windows.Forms.TextBox computerKeyBox3;
        private System.Windows.Forms.TextBox computerKeyBox4;
        private System.Windows.Forms.RadioButton radioEnglishBtn;
        private System.Windows.Forms.RadioButton radioFrenchBtn;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
