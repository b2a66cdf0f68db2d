/*
 * A form derived from 收钱快报窗口类 whose setup sets only its size, scaling, margin, name and title; its
 * Load handler does nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报 {
	public class 统计操作扩展 : 收钱快报窗口类 {
		private System.ComponentModel.IContainer components = null;
		public 统计操作扩展() {
			InitializeComponent();
		}
		private void 统计操作扩展_Load(object sender, EventArgs e) {

		}
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(747, 754);
			this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.Name = "统计操作扩展";
			this.Text = "统计操作扩展";
			this.Load += new System.EventHandler(this.统计操作扩展_Load);
			this.ResumeLayout(false);
		}
	}
}
