namespace Table
{
    partial class Table
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Table));
            this.ConfigurationGroup = new System.Windows.Forms.GroupBox();
            this.BeginningLabel = new System.Windows.Forms.Label();
            this.StartBox = new System.Windows.Forms.TextBox();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.PathBox = new System.Windows.Forms.TextBox();
            this.TrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.ResultGrid = new System.Windows.Forms.DataGridView();
            this.ConfigurationGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResultGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // ConfigurationGroup
            // 
            this.ConfigurationGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ConfigurationGroup.Controls.Add(this.BeginningLabel);
            this.ConfigurationGroup.Controls.Add(this.StartBox);
            this.ConfigurationGroup.Controls.Add(this.BrowseButton);
            this.ConfigurationGroup.Controls.Add(this.PathBox);
            this.ConfigurationGroup.Location = new System.Drawing.Point(1, 1);
            this.ConfigurationGroup.Name = "ConfigurationGroup";
            this.ConfigurationGroup.Size = new System.Drawing.Size(543, 71);
            this.ConfigurationGroup.TabIndex = 0;
            this.ConfigurationGroup.TabStop = false;
            this.ConfigurationGroup.Text = "Configuration";
            // 
            // BeginningLabel
            // 
            this.BeginningLabel.AutoSize = true;
            this.BeginningLabel.Location = new System.Drawing.Point(6, 47);
            this.BeginningLabel.Name = "BeginningLabel";
            this.BeginningLabel.Size = new System.Drawing.Size(35, 13);
            this.BeginningLabel.TabIndex = 9;
            this.BeginningLabel.Text = "Start :";
            // 
            // StartBox
            // 
            this.StartBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StartBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.StartBox.Location = new System.Drawing.Point(43, 44);
            this.StartBox.Name = "StartBox";
            this.StartBox.Size = new System.Drawing.Size(494, 20);
            this.StartBox.TabIndex = 8;
            this.StartBox.Text = "1F29E8";
            this.StartBox.WordWrap = false;
            // 
            // BrowseButton
            // 
            this.BrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BrowseButton.Location = new System.Drawing.Point(456, 19);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(81, 20);
            this.BrowseButton.TabIndex = 1;
            this.BrowseButton.Text = "Browse";
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.SelectFolder);
            // 
            // PathBox
            // 
            this.PathBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PathBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PathBox.Location = new System.Drawing.Point(6, 19);
            this.PathBox.Name = "PathBox";
            this.PathBox.ReadOnly = true;
            this.PathBox.Size = new System.Drawing.Size(443, 20);
            this.PathBox.TabIndex = 0;
            this.PathBox.Text = "Select the client executable";
            this.PathBox.WordWrap = false;
            // 
            // TrayIcon
            // 
            this.TrayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("TrayIcon.Icon")));
            this.TrayIcon.Text = "Item table";
            this.TrayIcon.Visible = true;
            this.TrayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TrayRestore);
            // 
            // ResultGrid
            // 
            this.ResultGrid.AllowUserToAddRows = false;
            this.ResultGrid.AllowUserToDeleteRows = false;
            this.ResultGrid.AllowUserToResizeColumns = false;
            this.ResultGrid.AllowUserToResizeRows = false;
            this.ResultGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ResultGrid.Location = new System.Drawing.Point(1, 78);
            this.ResultGrid.Name = "ResultGrid";
            this.ResultGrid.ReadOnly = true;
            this.ResultGrid.ShowCellErrors = false;
            this.ResultGrid.ShowCellToolTips = false;
            this.ResultGrid.ShowEditingIcon = false;
            this.ResultGrid.ShowRowErrors = false;
            this.ResultGrid.Size = new System.Drawing.Size(543, 300);
            this.ResultGrid.TabIndex = 1;
            // 
            // Table
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 378);
            this.Controls.Add(this.ResultGrid);
            this.Controls.Add(this.ConfigurationGroup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Table";
            this.Text = "Item table 1.0.0 - by Quadaro :)";
            this.Resize += new System.EventHandler(this.TrayMinimize);
            this.ConfigurationGroup.ResumeLayout(false);
            this.ConfigurationGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResultGrid)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox ConfigurationGroup;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.TextBox PathBox;
        private System.Windows.Forms.NotifyIcon TrayIcon;
        private System.Windows.Forms.DataGridView ResultGrid;
        private System.Windows.Forms.Label BeginningLabel;
        private System.Windows.Forms.TextBox StartBox;
    }
}
