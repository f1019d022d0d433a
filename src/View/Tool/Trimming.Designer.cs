namespace CyviVo.View.Tool
{
    partial class Trimming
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
            this.SuspendLayout();
            // 
            // Trimming
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.SpringGreen;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Trimming";
            this.Opacity = 0.5D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Trimming_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Trimming_MouseDown);
            this.MouseLeave += new System.EventHandler(this.Trimming_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Trimming_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Trimming_MouseUp);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
