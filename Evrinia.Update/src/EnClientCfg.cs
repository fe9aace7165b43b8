using System;

namespace Evrinia.Update
{
    /// <summary>
    /// 功能：自动更新客户端配置，保存在 UpdateClient.cfg 中
    /// </summary>
    [Serializable]
    public class EnClientCfg
    {
        string mainProgramName;
        string url;

        /// <summary>
        /// 被更新的主程序文件名.
        /// </summary>
        public string MainProgramName { get { return mainProgramName; } set { mainProgramName = value; } }

        /// <summary>
        /// 更新服务器地址.
        /// </summary>
        public string Url { get { return url; } set { url = value; } }
    }
}
