using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报
{
    public class 查询软件用户 : 收钱快报窗口类
    {
        private 标签 标签1;
        private TextBox textBox1;
        private 按钮 按钮1;
        private 按钮 按钮修改推荐人为自己;
        private System.ComponentModel.IContainer components = null;
        public 查询软件用户()
        {
             InitializeComponent();
        }

        private void 查询软件用户_Load(object sender, EventArgs e)
        {
           
        }
        /// <summary>
        /// Shows the message, then clears and refocuses the box so the user can type the ID again.
        /// </summary>
        private void 重新输入微信号(string wx)
        {
            主窗口类.提醒(wx);
            textBox1.Clear();
            textBox1.Focus();
        }
        private void 按钮1_Click(object sender, EventArgs e)
        {
            string wx = textBox1.Text.Trim();
            // The ID is checked locally before any service call, so malformed input never reaches
            // the server.
            if (!微信.是否是微信号(wx))
            {
                重新输入微信号("请输入正确的微信号!");
                return;
            }
            var 它 = 在线服务.查询用户(wx);
            if (它 == null)
            {
                重新输入微信号("此微信未注册!");
                return;
            }
            // This changes only the returned object, so the property view shows a quoted notice
            // instead of the current account's own ID.
            if (它.推荐人wxid == 在线服务.id) 它.推荐人wxid = "\"是您自己的用户了!\"";
            收钱快报.窗口.属性 g = new 窗口.属性(它);
            g.对象属性1.自动排列容器1.Visible = false;
            切换窗口(g);
        }

        private void 按钮2_Click(object sender, EventArgs e)
        {
            string 微信号 = textBox1.Text.Trim();
            if (!微信.是否是微信号(微信号))
            {
                重新输入微信号("请输入正确的微信号!");
                return;
            }
            // The service's reply is shown as-is, so success and refusal texts both come from the
            // server.
            主窗口类.提醒(ServiceInvoke.Invoke(client => ((ServiceReference2.ServerClient)client).自助修改推荐人(在线服务.id, 微信号)));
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
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.按钮1 = new 收钱快报.按钮();
            this.按钮修改推荐人为自己 = new 收钱快报.按钮();
            this.标签1 = new 收钱快报.标签();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(88, 91);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(198, 34);
            this.textBox1.TabIndex = 1;
            // 
            // 按钮1
            // 
            this.按钮1.AutoSize = true;
            this.按钮1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮1.ForeColor = System.Drawing.Color.Black;
            this.按钮1.Location = new System.Drawing.Point(131, 167);
            this.按钮1.MinimumSize = new System.Drawing.Size(30, 20);
            this.按钮1.Name = "按钮1";
            this.按钮1.Size = new System.Drawing.Size(68, 34);
            this.按钮1.TabIndex = 2;
            this.按钮1.Text = "查询";
            this.按钮1.UseVisualStyleBackColor = true;
            this.按钮1.字体大小缩放度 = 0F;
            this.按钮1.字体样式 = System.Drawing.FontStyle.Regular;
            this.按钮1.Click += new System.EventHandler(this.按钮1_Click);
            // 
            // 按钮修改推荐人为自己
            // 
            this.按钮修改推荐人为自己.AutoSize = true;
            this.按钮修改推荐人为自己.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮修改推荐人为自己.ForeColor = System.Drawing.Color.Black;
            this.按钮修改推荐人为自己.Location = new System.Drawing.Point(88, 231);
            this.按钮修改推荐人为自己.MinimumSize = new System.Drawing.Size(30, 20);
            this.按钮修改推荐人为自己.Name = "按钮修改推荐人为自己";
            this.按钮修改推荐人为自己.Size = new System.Drawing.Size(212, 34);
            this.按钮修改推荐人为自己.TabIndex = 2;
            this.按钮修改推荐人为自己.Text = "修改成我的为用户";
            this.按钮修改推荐人为自己.UseVisualStyleBackColor = true;
            this.按钮修改推荐人为自己.字体大小缩放度 = 0F;
            this.按钮修改推荐人为自己.字体样式 = System.Drawing.FontStyle.Regular;
            this.按钮修改推荐人为自己.Click += new System.EventHandler(this.按钮2_Click);
            // 
            // 标签1
            // 
            this.标签1.AutoSize = true;
            this.标签1.Location = new System.Drawing.Point(72, 46);
            this.标签1.Name = "标签1";
            this.标签1.Size = new System.Drawing.Size(190, 24);
            this.标签1.TabIndex = 0;
            this.标签1.TabStop = true;
            this.标签1.Text = "要查询的微信号:";
            this.标签1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // 查询软件用户
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 331);
            this.Controls.Add(this.按钮修改推荐人为自己);
            this.Controls.Add(this.按钮1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.标签1);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "查询软件用户";
            this.Text = "查询软件用户";
            this.Load += new System.EventHandler(this.查询软件用户_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
