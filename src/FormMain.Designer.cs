using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using MercatorUi._BaseClasses;

namespace MercatorFileRoamingClient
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.ipAddress = new DevComponents.Editors.IpAddressInput();
            this.port = new MercatorUi._BaseClasses.IntegerInputReadOnly();
            this.textBoxLicence = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.comboBoxAppl = new MercatorUi._BaseClasses.ComboBoxExReadOnly();
            this.buttonClear = new DevComponents.DotNetBar.ButtonX();
            this.buttonSend = new DevComponents.DotNetBar.ButtonX();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.progressBarX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            ((System.ComponentModel.ISupportInitialize)(this.ipAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.port)).BeginInit();
            this.SuspendLayout();
            // 
            // ipAddress
            // 
            this.ipAddress.AutoOverwrite = true;
            this.ipAddress.BackgroundStyle.Class = "DateTimeInputBackground";
            this.ipAddress.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ipAddress.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.ipAddress.ButtonFreeText.Visible = true;
            this.ipAddress.Location = new System.Drawing.Point(8, 12);
            this.ipAddress.Name = "ipAddress";
            this.ipAddress.Size = new System.Drawing.Size(113, 20);
            this.ipAddress.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ipAddress.TabIndex = 0;
            // 
            // port
            // 
            this.port.BackgroundStyle.Class = "DateTimeInputBackground";
            this.port.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.port.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.port.Increment = 0;
            this.port.Location = new System.Drawing.Point(127, 12);
            this.port.Name = "port";
            this.port.ShowUpDown = true;
            this.port.Size = new System.Drawing.Size(80, 20);
            this.port.TabIndex = 1;
            // 
            // textBoxLicence
            // 
            this.textBoxLicence.Border.Class = "TextBoxBorder";
            this.textBoxLicence.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.textBoxLicence.Location = new System.Drawing.Point(8, 38);
            this.textBoxLicence.Name = "textBoxLicence";
            this.textBoxLicence.Size = new System.Drawing.Size(294, 20);
            this.textBoxLicence.TabIndex = 2;
            // 
            // comboBoxAppl
            // 
            this.comboBoxAppl.DisplayMember = "Text";
            this.comboBoxAppl.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxAppl.FormattingEnabled = true;
            this.comboBoxAppl.ItemHeight = 14;
            this.comboBoxAppl.Location = new System.Drawing.Point(8, 64);
            this.comboBoxAppl.Name = "comboBoxAppl";
            this.comboBoxAppl.Size = new System.Drawing.Size(113, 20);
            this.comboBoxAppl.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.comboBoxAppl.TabIndex = 3;
            // 
            // buttonClear
            // 
            this.buttonClear.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClear.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.buttonClear.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonClear.Image = ((System.Drawing.Image)(resources.GetObject("buttonClear.Image")));
            this.buttonClear.Location = new System.Drawing.Point(295, 74);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(25, 25);
            this.buttonClear.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.buttonClear.TabIndex = 4;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonSend
            // 
            this.buttonSend.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonSend.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.buttonSend.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonSend.Image = ((System.Drawing.Image)(resources.GetObject("buttonSend.Image")));
            this.buttonSend.Location = new System.Drawing.Point(326, 74);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(25, 25);
            this.buttonSend.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.buttonSend.TabIndex = 5;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // listBox1
            // 
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(8, 111);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(343, 121);
            this.listBox1.TabIndex = 6;
            // 
            // progressBarX1
            // 
            this.progressBarX1.BackgroundStyle.Class = "";
            this.progressBarX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.progressBarX1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarX1.Location = new System.Drawing.Point(0, 241);
            this.progressBarX1.Name = "progressBarX1";
            this.progressBarX1.Size = new System.Drawing.Size(361, 23);
            this.progressBarX1.TabIndex = 7;
            this.progressBarX1.Text = "progressBarX1";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(361, 264);
            this.Controls.Add(this.progressBarX1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.buttonSend);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.comboBoxAppl);
            this.Controls.Add(this.textBoxLicence);
            this.Controls.Add(this.port);
            this.Controls.Add(this.ipAddress);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MercatorFileRoamingClient";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ipAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.port)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevComponents.Editors.IpAddressInput ipAddress;
        private IntegerInputReadOnly port;
        private TextBoxX textBoxLicence;
        private ComboBoxExReadOnly comboBoxAppl;
        private ButtonX buttonClear;
        private ButtonX buttonSend;
        private System.Windows.Forms.ListBox listBox1;
        private ProgressBarX progressBarX1;
    }
}
