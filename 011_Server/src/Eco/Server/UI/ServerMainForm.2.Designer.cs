namespace Eco.Server.UI
{
  using System;
  using System.Windows.Forms;
  using Eco.Server.UI.Controls;

  partial class ServerMainForm
  {
      /// <summary>
      ///  Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      private MenuStrip windowMenuStrip;
      private EcoToolStripMenuItem fileToolStripMenuItem;
      private EcoToolStripMenuItem saveToolStripMenuItem;
      private EcoToolStripMenuItem saveAsToolStripMenuItem;
      private EcoToolStripMenuItem saveStatsToolStripMenuItem;
      private EcoToolStripMenuItem openToolStripMenuItem;
      private EcoTabPage defaultEcoTabPage;
      private EcoTabControl pluginCategoriesControl;
      private ToolStripMenuItem forgetLoginDetailsToolStripMenuItem;

      /// <summary>
      ///  Clean up any resources being used.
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
      ///  Required method for Designer support - do not modify
      ///  the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerMainForm));
            this.windowMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new Eco.Server.UI.Controls.EcoToolStripMenuItem();
            this.openToolStripMenuItem = new Eco.Server.UI.Controls.EcoToolStripMenuItem();
            this.saveToolStripMenuItem = new Eco.Server.UI.Controls.EcoToolStripMenuItem();
            this.saveAsToolStripMenuItem = new Eco.Server.UI.Controls.EcoToolStripMenuItem();
            this.forgetLoginDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveStatsToolStripMenuItem = new Eco.Server.UI.Controls.EcoToolStripMenuItem();
            this.defaultEcoTabPage = new Eco.Server.UI.Controls.EcoTabPage();
            this.pluginCategoriesControl = new Eco.Server.UI.Controls.EcoTabControl();
            this.windowMenuStrip.SuspendLayout();
            this.pluginCategoriesControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // windowMenuStrip
            // 
            this.windowMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.windowMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.windowMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.windowMenuStrip.Name = "windowMenuStrip";
            this.windowMenuStrip.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
            this.windowMenuStrip.Size = new System.Drawing.Size(1056, 24);
            this.windowMenuStrip.TabIndex = 10;
            this.windowMenuStrip.Text = "windowMenuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { 
            this.openToolStripMenuItem, 
            this.saveToolStripMenuItem, 
            this.saveAsToolStripMenuItem,
            this.forgetLoginDetailsToolStripMenuItem});
            this.fileToolStripMenuItem.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.fileToolStripMenuItem.LocalizedText = "File";
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
            this.fileToolStripMenuItem.Text = "File";
            this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.FIleToolStripMenuItem_DropDownOpening);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.LocalizedText = "Open...";
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.openToolStripMenuItem.Text = "Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.LoadToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.LocalizedText = "Save";
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.LocalizedText = "Save As...";
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.SaveAsToolStripMenuItem_Click);
            // 
            // forgetLoginDetailsToolStripMenuItem
            // 
            this.forgetLoginDetailsToolStripMenuItem.Name = "forgetLoginDetailsToolStripMenuItem";
            this.forgetLoginDetailsToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.forgetLoginDetailsToolStripMenuItem.Text = "Forget Login Details";
            this.forgetLoginDetailsToolStripMenuItem.Click += new System.EventHandler(this.ForgetLoginDetailsToolStripMenuItem_Click);
            // 
            // saveStatsToolStripMenuItem
            // 
            this.saveStatsToolStripMenuItem.LocalizedText = null;
            this.saveStatsToolStripMenuItem.Name = "saveStatsToolStripMenuItem";
            this.saveStatsToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // defaultEcoTabPage
            // 
            this.defaultEcoTabPage.Location = new System.Drawing.Point(4, 34);
            this.defaultEcoTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.defaultEcoTabPage.Name = "defaultEcoTabPage";
            this.defaultEcoTabPage.Size = new System.Drawing.Size(1048, 478);
            this.defaultEcoTabPage.TabIndex = 0;
            this.defaultEcoTabPage.Text = "defaultEcoTabPage";
            // 
            // pluginCategoriesControl
            // 
            this.pluginCategoriesControl.Controls.Add(this.defaultEcoTabPage);
            this.pluginCategoriesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pluginCategoriesControl.ItemSize = new System.Drawing.Size(120, 30);
            this.pluginCategoriesControl.Location = new System.Drawing.Point(0, 24);
            this.pluginCategoriesControl.Margin = new System.Windows.Forms.Padding(0);
            this.pluginCategoriesControl.Multiline = true;
            this.pluginCategoriesControl.Name = "pluginCategoriesControl";
            this.pluginCategoriesControl.Padding = new System.Drawing.Point(0, 0);
            this.pluginCategoriesControl.SelectedIndex = 0;
            this.pluginCategoriesControl.Size = new System.Drawing.Size(1056, 516);
            this.pluginCategoriesControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.pluginCategoriesControl.TabIndex = 11;
            // 
            // ServerMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1056, 540);
            this.Controls.Add(this.pluginCategoriesControl);
            this.Controls.Add(this.windowMenuStrip);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.windowMenuStrip;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MinimumSize = new System.Drawing.Size(1072, 579);
            this.Name = "ServerMainForm";
            this.Text = "Eco Server";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ServerMainForm_Closing);
            this.Load += new System.EventHandler(this.ServerMainForm_Load);
            this.Resize += new System.EventHandler(this.ServerMainForm_Resize);
            this.Disposed += new System.EventHandler(this.ServerMainForm_Disposed);
            this.windowMenuStrip.ResumeLayout(false);
            this.windowMenuStrip.PerformLayout();
            this.pluginCategoriesControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

      }

      #endregion
  }
}
