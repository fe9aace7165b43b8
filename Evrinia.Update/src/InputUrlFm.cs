using System;
using System.Windows.Forms;

namespace Evrinia.Update
{
    /// <summary>
    /// 功能：没有启动参数和配置文件时，输入更新服务器地址
    /// </summary>
    public partial class InputUrlFm : Form
    {
        /// <summary>
        /// 构造一个 InputUrlFm实例.
        /// </summary>
        public InputUrlFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 输入的更新服务器地址.
        /// </summary>
        public string Url { get { return UrlTxt.Text.Trim(); } }
    }
}
