/*
 * Debug window shown by adb.初始化. Its Get and ScreenXML buttons send device commands whose output
 * goes to adb's queue, not to this form.
 */
using System;
using System.Windows.Forms;

public partial class adb窗口 : Form
{
    public adb窗口()
    {
        InitializeComponent();
    }

    private void adb窗口_Load(object sender, EventArgs e)
    {

    }

    private void 按钮2_Click(object sender, EventArgs e)
    {
        adb.GetMacAddress();
    }

    private void 按钮3_Click(object sender, EventArgs e)
    {
        adb.ScreenXML();
    }
}
