/*
 * Shows a file dialog limited to mp3, wav, aiff and wma files, and returns the chosen path, or
 * null when the dialog is cancelled.
 */
using System.Windows.Forms;

namespace 收钱快报
{
    /// <summary>
    /// 声音
    /// </summary>
    public class 声音
    {
        private static string SelectInputFile()
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Audio Files|*.mp3;*.wav;*.aiff;*.wma";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                return openFileDialog.FileName;
            }
            else return null;
        }
    }
}
