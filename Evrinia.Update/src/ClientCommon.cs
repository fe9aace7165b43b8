/*
 * Helpers for the update client: a Windows administrator check, the client configuration taken
 * from exactly two launch arguments or read from UpdateClient.cfg, a timestamped log line per
 * updated item appended to UpdateClient.log, and ending every process of a named program. Both
 * file names are relative, so they resolve against the process's current directory, which the
 * tests switch before each run. A null configuration means the arguments or the file were
 * unusable, so callers check for null before using either source.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Text;

namespace Evrinia.Update
{
    /// <summary>
    /// 功能：自动更新客户端的环境、配置、日志与进程处理
    /// </summary>
    public static class ClientCommon
    {
        /// <summary>
        /// 功能：当前用户是否为管理员
        /// </summary>
        public static bool IsAdministrator()
        {
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// 功能：从启动参数生成配置
        /// 说明：参数须为 &lt;主程序文件&gt; &lt;更新服务器URL&gt;，否则返回null
        /// </summary>
        public static EnClientCfg GetClientCfgFromArgs()
        {
            string[] args = Program.Args;
            // Any other count, including zero, gives null; the order is fixed, with the program
            // first and the server URL second.
            if (args == null || args.Length != 2)
                return null;
            EnClientCfg cfg = new EnClientCfg();
            cfg.MainProgramName = args[0];
            cfg.Url = args[1];
            return cfg;
        }

        /// <summary>
        /// 功能：读取 UpdateClient.cfg，没有或无法读取时返回null
        /// </summary>
        public static EnClientCfg LoadClientCfgFile()
        {
            return CommDefine.XmlDeserialize<EnClientCfg>("UpdateClient.cfg");
        }

        /// <summary>
        /// 功能：把本次更新的每一项追加写入 UpdateClient.log
        /// </summary>
        public static void WriteUpdateLog(List<EnFileDepict_View> items)
        {
            // The true argument appends, so lines from earlier runs are kept; the file is created
            // on first use.
            using (StreamWriter sw = new StreamWriter("UpdateClient.log", true, Encoding.UTF8))
            {
                foreach (EnFileDepict_View item in items)
                {
                    sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + item.ToString());
                }
            }
        }

        /// <summary>
        /// 功能：结束指定程序的所有进程
        /// </summary>
        /// <param name="exeFileName">程序文件名，可带扩展名</param>
        /// <returns>找到的进程数</returns>
        public static int KillAppExe(string exeFileName)
        {
            // Process names carry no extension, so "Demo.exe" and "Demo" both look up "Demo".
            Process[] processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(exeFileName));
            foreach (Process process in processes)
            {
                process.Kill();
                process.WaitForExit();
            }
            return processes.Length;
        }
    }
}
