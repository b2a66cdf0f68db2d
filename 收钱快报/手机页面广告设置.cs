using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
namespace 收钱快报
{
    public class 手机页面广告设置 : 收钱快报窗口类
    {
        ServiceReference2.用户广告信息 va;
        bool 需要保存;
        private global::PropertyGridCn propertyGridCn1;
        private 按钮 保存;
        private System.Windows.Forms.PictureBox pictureBox1;
        private 按钮 上传图片;
        private Panel panel1;
        private IContainer components = null;
        public 手机页面广告设置()
        {
             InitializeComponent();
        }

        private void 手机页面广告设置_Load(object sender, EventArgs e)
        {
            va = 在线服务.获取用户广告信息();
            propertyGridCn1.SelectedObject = va;
            propertyGridCn1.HelpVisible = false;
            propertyGridCn1.PropertySort = PropertySort.NoSort;
            propertyGridCn1.PropertyValueChanged += new PropertyValueChangedEventHandler(this.PropertyGridCn1_PropertyValueChanged);
            刷新图片();
        }
        private void PropertyGridCn1_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            // Only a link edit reloads the preview, but any edit marks the form as unsaved and
            // relabels the button from "确定" to "保存".
            if(e.ChangedItem.Label == "广告图片链接")
            {
                刷新图片();
            }
            需要保存 = true;
            保存.Text = "保存";
        }
        private void 刷新图片()
        {
            pictureBox1.ImageLocation = va.广告图片链接;
            // The upload button stays visible only while no picture is shown or the error image is
            // shown.
            上传图片.Visible = pictureBox1.Image == null || pictureBox1.Image == pictureBox1.ErrorImage;
        }
        private void 保存_Click(object sender, EventArgs e)
        {
            // Nothing is sent unless an edit or upload has set the flag first.
            if (需要保存)
            {
                // The overload that takes the object sends it; its bool result picks the message.
                if (在线服务.获取用户广告信息(va)) 公共功能.提醒("保存成功");
                else 公共功能.提醒("保存失败");
            }
        }

        private void 上传图片_Click(object sender, EventArgs e)
        {
            string filtName = "广告图片.jpg";
            string title = "请选择广告图片";
            OpenFileDialog ofd = 功能函数.选择图片(filtName, title,this);
            // A cancelled dialog leaves FileName empty, File.Exists returns false, and nothing is
            // read.
            if (!File.Exists(ofd.FileName)) return;
            byte[] b = File.ReadAllBytes(ofd.FileName);
            // The limit is 50 × 1024 = 51200 bytes: a 51200-byte file passes and a 51201-byte file
            // is rejected.
            if(b.Length > 1024*50)
            {
                公共功能.提醒("图片不能大于50kb");
                return;
            }
            // The server name keeps the original extension, e.g. "a.png" becomes "广告图片.png".
            string wjkzm = "广告图片" + Path.GetExtension(ofd.FileName);
            string 链接 = 在线服务.上传文件(b, wjkzm);
            if (链接 == null) return;
            va.广告图片链接 = 链接;
            刷新图片();
            需要保存 = true;
            保存.Text = "保存";
        }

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
            this.保存 = new 收钱快报.按钮();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.上传图片 = new 收钱快报.按钮();
            this.panel1 = new System.Windows.Forms.Panel();
            this.propertyGridCn1 = new global::PropertyGridCn();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // 保存
            // 
            this.保存.AutoSize = true;
            this.保存.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.保存.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.保存.Location = new System.Drawing.Point(529, 45);
            this.保存.MinimumSize = new System.Drawing.Size(30, 20);
            this.保存.Name = "保存";
            this.保存.Size = new System.Drawing.Size(81, 39);
            this.保存.TabIndex = 1;
            this.保存.Text = "确定";
            this.保存.UseVisualStyleBackColor = true;
            this.保存.Click += new System.EventHandler(this.保存_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(27, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(353, 103);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.上传图片_Click);
            // 
            // 上传图片
            // 
            this.上传图片.AutoSize = true;
            this.上传图片.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.上传图片.Location = new System.Drawing.Point(152, 45);
            this.上传图片.MinimumSize = new System.Drawing.Size(30, 20);
            this.上传图片.Name = "上传图片";
            this.上传图片.Size = new System.Drawing.Size(139, 39);
            this.上传图片.TabIndex = 3;
            this.上传图片.Text = "上传图片";
            this.上传图片.UseVisualStyleBackColor = true;
            this.上传图片.Click += new System.EventHandler(this.上传图片_Click);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.保存);
            this.panel1.Controls.Add(this.上传图片);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 518);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(639, 109);
            this.panel1.TabIndex = 4;
            // 
            // propertyGridCn1
            // 
            this.propertyGridCn1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridCn1.Location = new System.Drawing.Point(0, 0);
            this.propertyGridCn1.MinimumSize = new System.Drawing.Size(300, 300);
            this.propertyGridCn1.Name = "propertyGridCn1";
            this.propertyGridCn1.Size = new System.Drawing.Size(639, 518);
            this.propertyGridCn1.TabIndex = 0;
            // 
            // 手机页面广告设置
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(15F, 29F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(639, 627);
            this.Controls.Add(this.propertyGridCn1);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.Name = "手机页面广告设置";
            this.Text = "手机页面广告设置";
            this.Load += new System.EventHandler(this.手机页面广告设置_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
