/*
 * Lets the user pick an image for the given type of payment code. It can come from a file dialog
 * (opened at a default folder, the desktop, the pictures folder or a WeChat folder), from the
 * clipboard, from a dropped file, from a screenshot, or from a phone upload started by a QR code.
 * Every successful path leaves the result in image, or in FileName for the dialog, and then closes
 * the form. On load it asks the online service for an upload session and shows its QR code.
 * OnClosed ends that session if one was opened.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using 收钱快报;
using 收钱快报.控件;

public partial class 选择文件 : 子窗口类
{
    /// <summary>
    /// Seeds the dialog's initial file name and holds the dialog's file name after it returns; it
    /// is assigned nowhere else in this file.
    /// </summary>
    internal string FileName;
    string 类型;
    public static 选择文件 def;
    public Image image;
    /// <summary>
    /// Stays zero until the online service returns a session id, and OnClosed treats zero as
    /// meaning there is no session to end.
    /// </summary>
    int 扫码获取文件id;
    public 选择文件(string 类型)
    {
        // Code elsewhere can reach the open form through def, which OnClosed sets back to null.
        def = this;
        this.类型 = 类型;
        InitializeComponent();
        this.Text = "请选择" + 类型 + "收款码图片";
        主窗口类.提醒(this.Text);
    }
    public void 扫码成功()
    {
        主窗口类.提醒("扫码成功");
    }
    public void 接收图片(byte[] bs)
    {
        // Decodes the uploaded bytes into an image, then closes the form through 开始执行.
        image = Image.FromStream(new MemoryStream(bs));
        主窗口类.提醒("传输成功");
        this.开始执行(Close);
    }
    protected override void OnClosed(EventArgs e)
    {
        def = null;
        base.OnClosed(e);
        if (扫码获取文件id != 0)
            在线服务.结束扫码获取文件(扫码获取文件id);
    }

    private void 选择文件_Load(object sender, EventArgs e)
    {
        收钱快报.在线服务.设置关闭倒计时时间(305);
        // The callback gets the session id, which becomes the host label of the QR URL. The group
        // box stays hidden until that QR image is set.
        在线服务.执行(a => a.申请扫码获取文件(在线服务.id, 类型, ""), o =>
        {
            扫码获取文件id = o;
            this.开始执行(() =>
            {
                pictureBox二维码.Image = BarQrCodeHelper.生成二维码("http://" + 扫码获取文件id.ToString() + ".files.example/UpF.aspx", null, 200, 200);
                分组框1.Visible = true;
            });
        });
    }

    private void 本机_Click(object sender, EventArgs e)
    {
        文件选择器();
    }

    private void 文件选择器(string Directory = null)
    {
        // The result of ShowDialog is not checked, so whatever ofd.FileName holds afterwards is
        // stored and the form closes either way.
        this.Visible = false;
        OpenFileDialog ofd = new OpenFileDialog()
        {
            FileName = FileName,
            Title = this.Text,
        };
        ofd.Filter = "任意|*.bmp;*.ico;*.gif;*.jpeg;*.jpg;*.png;*.tif;*.tiff|" +
           "Windows Bitmap(*.bmp)|*.bmp|图标(*.ico)|*.ico|" +
           "Graphics Interchange Format (*.gif)|(*.gif)|" +
           "JPEG File Interchange Format (*.jpg)|*.jpg;*.jpeg|" +
           "Portable Network Graphics (*.png)|*.png|" +
           "Tag Image File Format (*.tif)|*.tif;*.tiff";
        ofd.InitialDirectory = Directory;
        ofd.ShowDialog(this);
        FileName = ofd.FileName;
        Close();
    }
    private void 粘贴图片_Click(object sender, EventArgs e)
    {
        // Tries a bitmap first, then a file list (only its first entry), and then text treated as
        // a file path.
        IDataObject iData = Clipboard.GetDataObject();
        if (iData.GetDataPresent(DataFormats.Bitmap))
        {
            image = Clipboard.GetImage();
            Close();
        }
        else if (iData.GetDataPresent(DataFormats.FileDrop))
        {
            System.Collections.Specialized.StringCollection files = Clipboard.GetFileDropList();
            if (files.Count == 0)
            {
                return;
            }
            判断是否是图片(files[0]);
        }
        else if (iData.GetDataPresent(DataFormats.Text))
        {
            string text = (String)iData.GetData(DataFormats.Text);
            if (!判断是否是图片(text))
                主窗口类.提醒("请先复制图片！");
        }
    }

    private bool 判断是否是图片(string path)
    {
        // A path that does not exist returns false without a message. A file that fails to decode
        // shows a format error and also returns false.
        if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
        {
            主窗口类.提示("路径中包含非法字符！"); return false;
        }
        if (File.Exists(path))
        {
            try
            {
                image = Image.FromFile(path);
                Close();
                return true;
            }
            catch (Exception)
            {
                主窗口类.提示("格式错误！");
            }
        }
        return false;
    }

    private void 桌面_Click(object sender, EventArgs e)
    {
        文件选择器(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
    }

    private void 图库_Click(object sender, EventArgs e)
    {
        文件选择器(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
    }

    private void 微信文件夹_Click(object sender, EventArgs e)
    {
        string WeChat = Path.Combine(微信.微信文档目录, 微信.wxid);
        文件选择器(WeChat);
    }

    private void 截图_Click(object sender, EventArgs e)
    {
        // Minimizes the form before capturing the screen. A null result leaves the form open.
        WindowState = FormWindowState.Minimized;
        image = 自动收银.截图(this);
        激活窗口();
        if (image == null) return;
        Close();
    }

    private void 选择文件_DragDrop(object sender, DragEventArgs e)
    {
        // Only the first dropped path is used. DragEnter lets through only FileDrop data.
        string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();
        if (判断是否是图片(path))
            Close();
    }

    private void 选择文件_DragEnter(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
            e.Effect = DragDropEffects.All;
        else
            e.Effect = DragDropEffects.None;
    }
}
