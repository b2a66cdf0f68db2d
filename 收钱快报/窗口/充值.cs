/*
 * Lets the user pick a recharge plan. On load it asks the online service for a plan table, keeps
 * it in a static field, and fills four plan buttons and the read-only text box on the UI thread.
 * Clicking a plan opens a QR payment window held in a static field, which the static 完成扫码, 充值完成
 * and 取消付款 later act on. The remaining buttons hand over to card-code recharge, sharing or
 * membership-benefit windows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace 收钱快报.窗口
{
  public class 充值 : 收钱快报窗口类
  {
    /// <summary>
    /// Cached per process, not per window: a reopened 充值 fills its buttons from the last fetched
    /// table before the new fetch returns, and stays empty until the first fetch completes.
    /// </summary>
    static ServiceReference2.充值选择表类 充值选择表;

    /// <summary>
    /// Set by Button3_Click and read by the static callbacks; it stays null until a plan has been
    /// clicked.
    /// </summary>
    public static 二维码充值 二维码充值窗口;

    private 收钱快报.按钮 button1;
    private 收钱快报.按钮 button2;
    private System.Windows.Forms.TextBox label1;
    private 收钱快报.按钮 button4;
    private 收钱快报.按钮 button3;
    private 收钱快报.按钮 button5;
    private 收钱快报.按钮 button29;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    private 收钱快报.按钮 权益;
    private System.ComponentModel.IContainer components = null;

    public 充值()
    {
      InitializeComponent();
      if (充值选择表 != null)
        刷新();
    }

    /// <summary>
    /// Copies index i of 选项 and 说明 onto the button whose Tag is i, and 告知[0] into label1. If an
    /// array is too short, the throw is swallowed, so buttons already assigned keep their new text
    /// and the later ones keep their old text.
    /// </summary>
    private void 刷新()
    {
      try
      {
        label1.Text = 充值选择表.告知[0];
        button1.Text = 充值选择表.选项[0];
        button1.AccessibleDescription = 充值选择表.说明[0];

        button2.Text = 充值选择表.选项[1];
        button2.AccessibleDescription = 充值选择表.说明[1];

        button4.Text = 充值选择表.选项[2];
        button4.AccessibleDescription = 充值选择表.说明[2];


        button5.Text = 充值选择表.选项[3];
        button5.AccessibleDescription = 充值选择表.说明[3];

      }
      catch (Exception e)
      {

      }
    }
    /// <summary>
    /// All four plan buttons share this handler, and Tag picks the entry: hovering button4 (Tag 2)
    /// shows 说明[2].
    /// </summary>
    private void Button1_MouseEnter(object sender, EventArgs e)
    {
      try
      {
        if (充值选择表 != null)
          label1.Text = 充值选择表.说明[(int)((Button)sender).Tag];
      }
      catch (Exception e2)
      {
      }
    }



    public static void 充值完成(int 实际充值天数)
    {
      try
      {
        // 100 and 1000 only show a generic success and skip 充值天数完成; every other value is credited
        // as days.
        if (实际充值天数 == 100 || 实际充值天数 == 1000)
        {
          收钱快报.公共功能.提醒("充值成功");
        }
        else
        {
          收钱快报.在线服务.充值天数完成(实际充值天数);

          收钱快报.公共功能.提醒($"成功充值{实际充值天数}天");
        }


        // Reset before ending the QR window; if an earlier step throws, the catch skips both.
        在线服务.实际充值金额 = 0;
        二维码充值窗口.结束 = true;

      }
      catch (Exception)
      {
      }
    }

    internal static void 取消付款()
    {
      二维码充值窗口.结束 = true;
    }

    /// <summary>
    /// The null-conditional makes this a no-op before any plan is chosen; otherwise 扫码成功 runs
    /// through the QR window's own 开始执行.
    /// </summary>
    internal static void 完成扫码()
    {
      二维码充值窗口?.开始执行(二维码充值窗口.扫码成功);
    }


    private void Button3_Click(object sender, EventArgs e)
    {
      try
      {
        // Tag is the plan index 0–3, shared with 说明 and 选项; a missing entry or an unloaded table
        // throws here and shows the busy message instead.
        二维码充值窗口 = new 二维码充值(充值选择表.天数[(int)((Button)sender).Tag]);
        this.切换窗口(二维码充值窗口);
        // After a plan is chosen, button3 no longer opens sharing and its text becomes "完成"; its
        // DialogResult of Cancel then closes the dialog.
        button3.Click -= button3_Click_1;
        button3.Text = "完成";

      }
      catch
      {
        收钱快报.主窗口类.提醒("充值业务繁忙,请稍后再试!");
      }


    }

    private void 充值_Load(object sender, EventArgs e)
    {
      TopMost = true;
      // The callback runs off the UI thread, so 刷新 is marshalled through 开始执行.
      收钱快报.在线服务.执行(a => ((收钱快报.ServiceReference2.ServerClient)a).充值选择表(收钱快报.在线服务.id), (收钱快报.ServiceReference2.充值选择表类 b) =>
        {
          充值选择表 = b;
          开始执行(刷新);
        });



    }

    private void 充值_Shown(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Moving onto the form background puts the general notice back in place of the last plan
    /// description.
    /// </summary>
    private void 充值_MouseEnter(object sender, EventArgs e)
    {
      try
      {
        if (充值选择表 != null)
          label1.Text = 充值选择表.告知[0];
      }
      catch (Exception e2)
      {
      }
    }

    private void button3_Click_1(object sender, EventArgs e)
    {
      this.切换窗口(new 分享("收款播报"));
    }

    /// <summary>
    /// Reads the hint from the tooltip, so the text shown here and in the tooltip stay the same.
    /// </summary>
    private void button3_MouseEnter(object sender, EventArgs e)
    {
      label1.Text = toolTip.GetToolTip(button3);
    }

    private void button29_Click(object sender, EventArgs e)
    {
      // Closed and hidden first, so this window is gone once the card-code window takes over;
      // its modal loop ends after this handler and the caller's 切换窗口<充值> disposes it.
      DialogResult = DialogResult.Cancel;
      Visible = false;
     var 卡号= new 收钱快报.窗口.充值卡号();

      // Index 1 opens the card-code window on its second tab rather than the first.
      卡号.tabControl1.SelectedIndex = 1;
      this.切换窗口(卡号);
     
    }

    /// <summary>
    /// Switches through the main window's 切换窗口 rather than this dialog's.
    /// </summary>
    private void 权益_Click(object sender, EventArgs e)
    {
      
      收钱快报.主窗口类.Def.切换窗口(微信支付宝收款语音播报.Properties.Settings.选择设置配置窗口类.Def);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// button1, button2, button4 and button5 carry Tags 0–3, matching the plan indices read by the
    /// shared click and hover handlers.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.button3 = new 收钱快报.按钮();
      this.label1 = new System.Windows.Forms.TextBox();
      this.button29 = new 收钱快报.按钮();
      this.button5 = new 收钱快报.按钮();
      this.button4 = new 收钱快报.按钮();
      this.button2 = new 收钱快报.按钮();
      this.button1 = new 收钱快报.按钮();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.权益 = new 收钱快报.按钮();
      this.flowLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // button3
      // 
      this.button3.AutoSize = true;
      this.button3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button3.ForeColor = System.Drawing.Color.Black;
      this.button3.Location = new System.Drawing.Point(2, 88);
      this.button3.Margin = new System.Windows.Forms.Padding(2, 12, 2, 2);
      this.button3.MinimumSize = new System.Drawing.Size(24, 17);
      this.button3.Name = "button3";
      this.button3.Size = new System.Drawing.Size(116, 34);
      this.button3.TabIndex = 4;
      this.button3.Text = "免费获得";
      this.toolTip.SetToolTip(this.button3, "提供各种获取免费天数的方法");
      this.button3.UseVisualStyleBackColor = true;
      this.button3.字体大小缩放度 = 0F;
      this.button3.字体样式 = System.Drawing.FontStyle.Regular;
      this.button3.Click += new System.EventHandler(this.button3_Click_1);
      this.button3.MouseEnter += new System.EventHandler(this.button3_MouseEnter);
      // 
      // label1
      // 
      this.label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.label1.Location = new System.Drawing.Point(20, 132);
      this.label1.Margin = new System.Windows.Forms.Padding(2);
      this.label1.Multiline = true;
      this.label1.Name = "label1";
      this.label1.ReadOnly = true;
      this.label1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.label1.Size = new System.Drawing.Size(413, 151);
      this.label1.TabIndex = 0;
      this.toolTip.SetToolTip(this.label1, "开通会员会让我们更加强大，还是更加贫穷呢?");
      // 
      // button29
      // 
      this.button29.AutoSize = true;
      this.button29.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.button29.BackColor = System.Drawing.Color.White;
      this.button29.ForeColor = System.Drawing.Color.Black;
      this.button29.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.button29.Location = new System.Drawing.Point(4, 2);
      this.button29.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
      this.button29.MinimumSize = new System.Drawing.Size(10, 10);
      this.button29.Name = "button29";
      this.button29.Size = new System.Drawing.Size(116, 34);
      this.button29.TabIndex = 528;
      this.button29.Text = "卡号充值";
      this.toolTip.SetToolTip(this.button29, "充值卡续费,会员转让");
      this.button29.UseVisualStyleBackColor = true;
      this.button29.字体大小缩放度 = 0F;
      this.button29.字体样式 = System.Drawing.FontStyle.Regular;
      this.button29.Click += new System.EventHandler(this.button29_Click);
      // 
      // button5
      // 
      this.button5.AutoSize = true;
      this.button5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.button5.ForeColor = System.Drawing.Color.Black;
      this.button5.Location = new System.Drawing.Point(444, 31);
      this.button5.Margin = new System.Windows.Forms.Padding(2);
      this.button5.MinimumSize = new System.Drawing.Size(24, 17);
      this.button5.Name = "button5";
      this.button5.Size = new System.Drawing.Size(44, 34);
      this.button5.TabIndex = 3;
      this.button5.Tag = 3;
      this.button5.Text = "无";
      this.button5.UseVisualStyleBackColor = true;
      this.button5.字体大小缩放度 = 0F;
      this.button5.字体样式 = System.Drawing.FontStyle.Regular;
      this.button5.Click += new System.EventHandler(this.Button3_Click);
      this.button5.MouseEnter += new System.EventHandler(this.Button1_MouseEnter);
      // 
      // button4
      // 
      this.button4.AutoSize = true;
      this.button4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.button4.ForeColor = System.Drawing.Color.MediumBlue;
      this.button4.Location = new System.Drawing.Point(313, 31);
      this.button4.Margin = new System.Windows.Forms.Padding(2);
      this.button4.MinimumSize = new System.Drawing.Size(24, 17);
      this.button4.Name = "button4";
      this.button4.Size = new System.Drawing.Size(24, 17);
      this.button4.TabIndex = 3;
      this.button4.Tag = 2;
      this.button4.UseVisualStyleBackColor = true;
      this.button4.字体大小缩放度 = 0F;
      this.button4.字体样式 = System.Drawing.FontStyle.Regular;
      this.button4.Click += new System.EventHandler(this.Button3_Click);
      this.button4.MouseEnter += new System.EventHandler(this.Button1_MouseEnter);
      // 
      // button2
      // 
      this.button2.AutoSize = true;
      this.button2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.button2.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
      this.button2.Location = new System.Drawing.Point(178, 31);
      this.button2.Margin = new System.Windows.Forms.Padding(2);
      this.button2.MinimumSize = new System.Drawing.Size(24, 17);
      this.button2.Name = "button2";
      this.button2.Size = new System.Drawing.Size(24, 17);
      this.button2.TabIndex = 2;
      this.button2.Tag = 1;
      this.button2.UseVisualStyleBackColor = true;
      this.button2.字体大小缩放度 = 0F;
      this.button2.字体样式 = System.Drawing.FontStyle.Regular;
      this.button2.Click += new System.EventHandler(this.Button3_Click);
      this.button2.MouseEnter += new System.EventHandler(this.Button1_MouseEnter);
      // 
      // button1
      // 
      this.button1.AutoSize = true;
      this.button1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.button1.ForeColor = System.Drawing.Color.Black;
      this.button1.Location = new System.Drawing.Point(36, 31);
      this.button1.Margin = new System.Windows.Forms.Padding(2);
      this.button1.MinimumSize = new System.Drawing.Size(24, 17);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(24, 17);
      this.button1.TabIndex = 1;
      this.button1.Tag = 0;
      this.button1.UseVisualStyleBackColor = true;
      this.button1.字体大小缩放度 = 0F;
      this.button1.字体样式 = System.Drawing.FontStyle.Regular;
      this.button1.Click += new System.EventHandler(this.Button3_Click);
      this.button1.MouseEnter += new System.EventHandler(this.Button1_MouseEnter);
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.AutoSize = true;
      this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.flowLayoutPanel1.Controls.Add(this.button29);
      this.flowLayoutPanel1.Controls.Add(this.权益);
      this.flowLayoutPanel1.Controls.Add(this.button3);
      this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
      this.flowLayoutPanel1.Location = new System.Drawing.Point(436, 158);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(124, 124);
      this.flowLayoutPanel1.TabIndex = 529;
      // 
      // 权益
      // 
      this.权益.AutoSize = true;
      this.权益.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.权益.BackColor = System.Drawing.Color.White;
      this.权益.ForeColor = System.Drawing.Color.Black;
      this.权益.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.权益.Location = new System.Drawing.Point(4, 40);
      this.权益.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
      this.权益.MinimumSize = new System.Drawing.Size(10, 10);
      this.权益.Name = "权益";
      this.权益.Size = new System.Drawing.Size(116, 34);
      this.权益.TabIndex = 529;
      this.权益.Text = "会员权益";
      this.权益.UseVisualStyleBackColor = true;
      this.权益.字体大小缩放度 = 0F;
      this.权益.字体样式 = System.Drawing.FontStyle.Regular;
      this.权益.Click += new System.EventHandler(this.权益_Click);
      // 
      // 充值
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.ClientSize = new System.Drawing.Size(564, 294);
      this.Controls.Add(this.flowLayoutPanel1);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.button5);
      this.Controls.Add(this.button4);
      this.Controls.Add(this.button2);
      this.Controls.Add(this.button1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Margin = new System.Windows.Forms.Padding(6);
      this.Name = "充值";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "充值选择";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.充值_Load);
      this.Shown += new System.EventHandler(this.充值_Shown);
      this.MouseEnter += new System.EventHandler(this.充值_MouseEnter);
      this.flowLayoutPanel1.ResumeLayout(false);
      this.flowLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
