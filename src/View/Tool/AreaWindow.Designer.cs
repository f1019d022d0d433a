namespace CyviVo.View.Tool
{
    partial class AreaWindow
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button1 = new System.Windows.Forms.Button();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemNoLimit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemWorkingA = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemSize = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("メイリオ", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button1.Location = new System.Drawing.Point(61, 168);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(153, 53);
            this.button1.TabIndex = 0;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.button1_KeyDown);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.menuItemNoLimit,
            this.menuItemPScreen,
            this.menuItemWorkingA,
            this.toolStripSeparator1,
            this.menuItemSize});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(153, 142);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Enabled = false;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem1.Text = "移動制限";
            // 
            // menuItemNoLimit
            // 
            this.menuItemNoLimit.Checked = true;
            this.menuItemNoLimit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuItemNoLimit.Name = "menuItemNoLimit";
            this.menuItemNoLimit.Size = new System.Drawing.Size(152, 22);
            this.menuItemNoLimit.Tag = "";
            this.menuItemNoLimit.Text = "制限なし";
            this.menuItemNoLimit.Click += new System.EventHandler(this.MovingLimitItems_Click);
            // 
            // menuItemPScreen
            // 
            this.menuItemPScreen.Name = "menuItemPScreen";
            this.menuItemPScreen.Size = new System.Drawing.Size(152, 22);
            this.menuItemPScreen.Tag = "";
            this.menuItemPScreen.Text = "画面";
            this.menuItemPScreen.Click += new System.EventHandler(this.MovingLimitItems_Click);
            // 
            // menuItemWorkingA
            // 
            this.menuItemWorkingA.Name = "menuItemWorkingA";
            this.menuItemWorkingA.Size = new System.Drawing.Size(152, 22);
            this.menuItemWorkingA.Tag = "";
            this.menuItemWorkingA.Text = "作業エリア";
            this.menuItemWorkingA.Click += new System.EventHandler(this.MovingLimitItems_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(58, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 18);
            this.label1.TabIndex = 1;
            this.label1.Text = "label1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // menuItemSize
            // 
            this.menuItemSize.Enabled = false;
            this.menuItemSize.Name = "menuItemSize";
            this.menuItemSize.Size = new System.Drawing.Size(152, 22);
            this.menuItemSize.Text = "サイズ";
            // 
            // AreaWindow
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(284, 263);
            this.ContextMenuStrip = this.contextMenu;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AreaWindow";
            this.Opacity = 0.7D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "AreaWindow";
            this.TopMost = true;
            this.Move += new System.EventHandler(this.AreaWindow_Move);
            this.Resize += new System.EventHandler(this.AreaWindow_Resize);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuItemNoLimit;
        private System.Windows.Forms.ToolStripMenuItem menuItemPScreen;
        private System.Windows.Forms.ToolStripMenuItem menuItemWorkingA;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuItemSize;
    }
}
