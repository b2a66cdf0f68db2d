/*
 * Lets the user pick the speaker used for announcements. The list starts with only the saved
 * device and fills with all devices when opened. A user's choice stores the device id and reopens
 * the current player on that device.
 */
using 收钱快报.控件;
using NAudio.Wave;
using System;
using System.Windows.Forms;

namespace 收钱快报
{
    public class 扬声器选择控件 : global::自动布局面板
    {
        private 组合列表框 comboBoxWaveOutDevice;

        public 扬声器选择控件()
        {
            comboBoxWaveOutDevice = new 组合列表框();
            comboBoxWaveOutDevice.DropDown += ComboBoxWaveOutDevice_DropDown;
            this.Controls.Add(comboBoxWaveOutDevice);
            string s = "默认扬声器";
            try
            {
                // -1 stands for the default speaker. A saved id whose lookup throws is reset to
                // -1.
                if (主窗口类.软件设置.扬声器DeviceId != -1) s = WaveOut.GetCapabilities(主窗口类.软件设置.扬声器DeviceId).ProductName;
            }
            catch (Exception)
            {
                主窗口类.软件设置.扬声器DeviceId = -1;
            }
            comboBoxWaveOutDevice.Items.Add(s);
           
            comboBoxWaveOutDevice.SelectedItem = s;
            
            comboBoxWaveOutDevice.SelectedValueChanged += ComboBoxWaveOutDevice_SelectedIndexChanged;
        }

        private void ComboBoxWaveOutDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only changes made by the user count. Selection changes made in code while the list
            // is built are ignored.
            if (comboBoxWaveOutDevice.Focused)
            {
                // Item 0 is 默认扬声器, so item 0 maps to -1 and item 2 maps to device 1.
                int i = comboBoxWaveOutDevice.SelectedIndex - 1 ;
                主窗口类.软件设置.扬声器DeviceId = i;
                var ps = 声音播放类.def;
                if (ps != null)
                {
                    ps.Dispose();
                    // The disposed player's format is read before 创建 replaces def, so the new
                    // device opens in the same format.
                    声音播放类.创建(声音播放类.def.音频格式);
                }
            }
        }

        private void ComboBoxWaveOutDevice_DropDown(object sender, EventArgs e)
        {
            InitialiseDeviceCombo();
        }
        private void InitialiseDeviceCombo()
        {
            // The handler is detached while the items are replaced, so clearing and reselecting do
            // not store a device.
            comboBoxWaveOutDevice.SelectedValueChanged -= ComboBoxWaveOutDevice_SelectedIndexChanged;
            var selectedItem = comboBoxWaveOutDevice.SelectedItem;
            comboBoxWaveOutDevice.Items.Clear();
            if (WaveOut.DeviceCount <= 0) return;
            comboBoxWaveOutDevice.Items.Add("默认扬声器");
            for (int device = 0; device < WaveOut.DeviceCount; device++)
            {
                WaveOutCapabilities capabilities = WaveOut.GetCapabilities(device);
                comboBoxWaveOutDevice.Items.Add(capabilities.ProductName);
            }
           
            comboBoxWaveOutDevice.SelectedItem = selectedItem;
            comboBoxWaveOutDevice.SelectedValueChanged += ComboBoxWaveOutDevice_SelectedIndexChanged;
        }
    }
}
