/*
 * Lets the user define one speech replacement. A list offers spoken texts to pick as the text to
 * replace, and the fields set what replaces it. 选择声音文件 can convert a chosen audio file to WAV
 * under 自定义语音 and use its path instead. The OK button fills the public 替换与被替换 object, which the
 * caller reads after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using 收钱快报.控件;
using 收钱快报.窗口.控件;
using NAudio.Wave;
using static 收钱快报.语音播报系统;
using static 收钱快报.语音;

namespace 收钱快报.窗口.二级窗口
{
    public partial class 添加替换 : 子窗口类
    {
        #region 创建窗口       
        /// <summary>
        /// This stays null unless 按钮1 is clicked while 字段被 is non-empty.
        /// </summary>
        public 替换语音.语音替换与被替换 替换与被替换;

        /// <summary>
        /// This is a list entry that separates texts without a replacement from texts that already
        /// have one; selecting it never copies it into 字段被.
        /// </summary>
        private const string 分割线 = "----------";

        public 添加替换(List<语音统计> s)
        {
            InitializeComponent();
            try
            {
                var 已替换的=new List<string>();
                // Texts are ordered by descending count, with unreplaced ones first. For example,
                // A(5, already replaced), B(3) and C(1) give the list B, C, separator, A.
                foreach (var item in s.OrderByDescending(a=>a.次数))
                {
                    // Find returns null when no existing replacement has this text as 被替换的文本.
                    if (替换语音.语音替换与被替换s.Find(a=>a.被替换的文本==item.语音文本)==null)
                        listBox1.Items.Add(item.语音文本);//去掉已替换的
                    else
                    {
                        已替换的.Add(item.语音文本);
                    }                           
                }               
                // The list is placed directly under the container that holds 字段被.
                listBox1.Top = 自动排列容器替换.Bottom;
                listBox1.Items.Add(分割线);
                listBox1.Focus();
                foreach (var item in 已替换的)
                {
                    listBox1.Items.Add(item);
                }
            }
            catch (Exception)
            {
            }
        }       
        #endregion
       
        #region UI事件
        private void 添加替换_Load(object sender, EventArgs e)
        {
            字段被.TextChanged += 字段被_TextChanged;
        }


        private void 字段被_TextChanged(object sender, EventArgs e)
        {
            // While the list has no focus, typing in the field hides it and clearing the field
            // shows it again.
            if (!listBox1.Focused) //如果listBox1没有焦点
                listBox1.Visible = 字段被.字段值 == "";
        }

        private void 字段1_Enter(object sender, EventArgs e)
        {
            listBox1.Visible = true;
        }

        private void 按钮1_Click(object sender, EventArgs e)
        {
            // With an empty field, 替换与被替换 is left unchanged, but the button's DialogResult still
            // closes the form.
            if (字段被.字段值 == "")
                return;
            替换与被替换 = new 替换语音.语音替换与被替换();
            替换与被替换.匹配整句 = checkBox整句匹配.Checked;
            替换与被替换.用录制好的声音文件替换 = checkBox2.Checked;
            替换与被替换.被替换的文本 = 字段被.字段值;
            替换与被替换.用于替换的文本 = 字段替换为.字段值;         
        }

        private void 被_Load(object sender, EventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// 选中字符串变更事件,选择被替换项
        /// </summary>
        private void SelectedValueChanged(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem == null)
                return;
            // Selecting the separator leaves the field as it is, but it still reveals the
            // whole-sentence checkbox.
            if (!listBox1.SelectedItem.Equals(分割线))
                字段被.字段值 = listBox1.SelectedItem.ToString();
            checkBox整句匹配.Visible = true;
        }

        /// <summary>
        /// 键盘输入事件 回车确认
        /// </summary>
        private void 键盘输入(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter only hides the list; the selection was already copied by SelectedValueChanged.
            if (e.KeyData == Keys.Return)
          //确认
                listBox1.Visible = false;
        }

        /// <summary>
        /// 确认时
        /// </summary>
        private void listBox1_确认(object sender, EventArgs e)
        {
            listBox1.Visible = false;
        }

        private void listBox1_Leave(object sender, EventArgs e)
        {
            listBox1.Visible = false;
        }

        private void 添加替换_Click(object sender, EventArgs e)
        {
            listBox1.Visible = false;
        }

        private bool 选择声音文件()
        {
            // Returns false when no file is chosen or conversion fails. On success it ticks
            // checkBox2 and puts the WAV path into 替换为.
            var Path = 选择声音文件(字段被.字段值);
            if (Path == null)
                return false;
            checkBox2.Checked = true;
            字段替换为.字段值 = Path;
            return true;
        }

        public static string 选择声音文件(string FileName)
        {
            var Dialog = new OpenFileDialog();
            try
            {
                // The current text is offered as a .wav file name; if ChangeExtension throws, the
                // dialog opens without a suggested name.
                Dialog.FileName = System.IO.Path.ChangeExtension(FileName, ".wav");
            }
            catch
            {
            }
            Dialog.Title = "请选择声音文件";
            Dialog.Filter = "声音文件|*.mp3;*.wav;*.aiff;*.wma;";
            Dialog.ShowDialog();

            var wavFileName = Dialog.FileName;
            if (System.IO.File.Exists(wavFileName))
            {
                try
                {

                    System.IO.Directory.CreateDirectory(".\\自定义语音\\");
                    // The output keeps the source file's name, so D:\x\hello.mp3 becomes the full
                    // path of .\自定义语音\hello.wav, overwriting any file with that name.
                    var Ret= System.IO.Path.GetFullPath(".\\自定义语音\\"+System.IO.Path.GetFileNameWithoutExtension(wavFileName) + ".wav");
                    // MediaFoundationReader decodes mp3, wma and the other allowed formats, so
                    // every choice is stored as WAV.
                    var cr = new MediaFoundationReader(wavFileName);
                    WaveFileWriter.CreateWaveFile(Ret, cr);                    
                    var Sound = def.路径转声音句柄(Ret);
                    Sound.sound = null;//暂时不播报
                    return Ret;
                }
                catch (Exception ex)
                {
                    // Any decode or write error is shown to the user, and the method falls through
                    // to return null.
                    公共功能.提醒("无效语音文件:"+ex.Message);
                }
            }
            return null;
        }


        private void 按钮2_Click(object sender, EventArgs e)
        {
            选择声音文件();
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            var o = sender as CheckBox;
            if (o.Focused)//当焦点在该控件上
            {
                if (o.Checked)
                {
                    //打开选择声音文件
                    o.Checked = 选择声音文件();
                }
            }
        }

        private void 字段被_Leave(object sender, EventArgs e)
        {
            // Focus moving into the list keeps it visible, so an item can still be clicked after
            // leaving the field.
            if (!listBox1.Focused)//如果isteBox1没有焦点
               listBox1.Visible = false;        
        }
    }
}
