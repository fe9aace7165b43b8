/*
 * Checks a local install against a server manifest and replaces changed files, showing progress in
 * a grid. Load resolves the client configuration from the command line, a stored configuration or
 * a URL prompt. Shown downloads and parses the manifest and fills UpdateFileList with items that
 * are missing locally or differ in MD5 or file version. The update button stages every listed file
 * in a temp folder, backs up existing files, ends the main program's processes, then copies the
 * staged files over the install and rolls back on the first copy failure. The grid always shows
 * cloned EnFileDepict_View rows, and Download reads its work list from the grid's data source.
 */
using System;
using System.Collections.Generic;
using Evrinia.Update;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;
using System.Threading;
using System.IO;

namespace Evrinia.Update
{
    public partial class MainFm : Form
    {
        /// <summary>
        /// 构造一个 MainForm实例.
        /// </summary>
        public MainFm()
        {
            // Creates the grid and buttons and hooks Load, Shown and both Click handlers, so none
            // of the handlers below run before this call.
            InitializeComponent();
        }
        /// <summary>
        /// Set during Load and read by Shown and the update path; Shown returns at once while it is
        /// still null.
        /// </summary>
        EnClientCfg config;
        EnClientCfg Config { get { return config; } set { config = value; } }
        /// <summary>
        /// Filled only by Shown; its items keep their initial WillBeDownload or WillBeUpdate state,
        /// because the grid and the download loop always work on clones.
        /// </summary>
        IList<EnFileDepict_View> updateFileList;
        IList<EnFileDepict_View> UpdateFileList { get { return updateFileList; } set { updateFileList = value; } }

        private void MainFm_Load(object sender, EventArgs e)
        {
            // Only a warning; the run continues without administrator rights.
            if (!ClientCommon.IsAdministrator())
                MessageBox.Show("自动更新程序必须以管理员身份运行，否则可能更新失败");

            //环境准备
            Config = ClientCommon.GetClientCfgFromArgs();
            // A configuration from the arguments is written to UpdateClient.cfg in the current
            // directory only when it names both a main program and a URL; a write failure shows a
            // message but keeps the in-memory Config.
            if (Config != null && !string.IsNullOrEmpty(Config.MainProgramName) && !string.IsNullOrEmpty(Config.Url))
            {
                string serContent = null;
                try
                {
                    serContent = CommDefine.XmlSerializer(Config);
                    using (StreamWriter sw = new StreamWriter("UpdateClient.cfg", false, System.Text.Encoding.UTF8))
                    {
                        sw.WriteLine(serContent);
                    }
                }
                catch
                {
                    MessageBox.Show("自动更新程序须更改被更新软件，当前更改文件失败，请以管理员身份运行并去除'以受限的访问运行此程序'前的勾");
                }
            }
            // Fallback order is arguments, then ClientCommon.LoadClientCfgFile, then the URL
            // prompt below, which leaves MainProgramName empty so the later kill and restart steps
            // are skipped.
            if (Config == null)
                Config = ClientCommon.LoadClientCfgFile();

            #region begin: Config Url config
            if (Config == null)
            {
                InputUrlFm inputUrlFm = new InputUrlFm();
                if (inputUrlFm.ShowDialog() == DialogResult.OK)
                {
                    Config = new EnClientCfg();
                    Config.Url = inputUrlFm.Url;
                }
            }
            #endregion
            if (Config == null)
            {
                // When no source yields a configuration the application exits; Shown still checks
                // Config itself.
                Application.Exit();
                return;
            }
        }

        private void MainFm_Shown(object sender, EventArgs e)
        {
            if (Config == null)
                return;
            //清单文件检查
            #region begin: download manifest file
            WebClient webClient = new WebClient();
            // Sends the current Windows credentials with the request.
            webClient.UseDefaultCredentials = true;
            // The manifest sits directly under the configured base URL and is saved under a
            // relative name in the current directory, where LoadManifestFile below reads it back
            // by the same name.
            string url = Config.Url + '/' + "UpdateManifest.xml";
            try
            {
                // Pumps pending messages so the form paints before the blocking download.
                Application.DoEvents();
                webClient.DownloadFile(url, "UpdateManifest.xml");
            }
            catch (Exception exp)
            {
                MessageBox.Show("在指定URL下载清单文件:" + url + "失败，错误信息: " + exp.Message, "下载更新清单", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return;
            }
            finally
            {
                webClient.Dispose();
            }
            Application.DoEvents();
            #endregion

            #region begin: load manifest file
            // A null result ends the application without any message here.
            EnManifestFile manifestFile = CommDefine.LoadManifestFile("UpdateManifest.xml");
            if (manifestFile == null)
            {
                Application.Exit();
                return;
            }
            #endregion
           
            #region begin:每一项比较
            // Local paths are built from the executable's folder, not from the current directory.
            FileInfo appFi = new FileInfo(Application.ExecutablePath);
            string localPath = appFi.DirectoryName;
            Application.DoEvents();
            UpdateFileList = new List<EnFileDepict_View>();
            foreach (EnFileDepict manifestItem in manifestFile.Items)
            {
                string fPath = localPath + '\\' + manifestItem.FullName;
                // Each manifest name is later joined to the install folder, to UpdateClientTemp
                // and to UpdateClientBak, so it must resolve under all three; one failing entry
                // stops the whole run.
                if (!IsUnderFolder(localPath, manifestItem.FullName)
                    || !IsUnderFolder(localPath + '\\' + "UpdateClientTemp", manifestItem.FullName)
                    || !IsUnderFolder(localPath + '\\' + "UpdateClientBak", manifestItem.FullName))
                {
                    MessageBox.Show("清单文件包含无效的文件路径: " + manifestItem.FullName, "下载更新清单", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    return;
                }
                FileInfo fi = new FileInfo(fPath);
                // A missing local file is always queued; an existing one is queued only when its
                // MD5 or file version differs from the manifest entry.
                if (!fi.Exists)
                {
                    EnFileDepict_View view = new EnFileDepict_View(manifestItem);
                    view.State = UpdateState.WillBeDownload;
                    UpdateFileList.Add(view);
                }
                else
                {
                    EnFileDepict fi_Depict = CommDefine.BuildFileDepict(fi);
                    if (manifestItem.MD5Str != fi_Depict.MD5Str
                        || manifestItem.FileVersion != fi_Depict.FileVersion)
                    {
                        EnFileDepict_View view = new EnFileDepict_View(manifestItem);
                        view.State = UpdateState.WillBeUpdate;
                        UpdateFileList.Add(view);
                    }
                }
            }
            #endregion
            // An empty list closes the form; otherwise the grid is filled and the update waits for
            // the button.
            if (UpdateFileList.Count == 0)
            {
                MessageBox.Show("您的程序已经是最新版本,无需要更新. ", "更新检查", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
            else
            {
                // The grid gets clones so state changes from a download attempt never reach
                // UpdateFileList.
                List<EnFileDepict_View> showList = new List<EnFileDepict_View>();
                foreach (EnFileDepict_View item in UpdateFileList)
                {
                    showList.Add(item.Clone());
                }
                ManifestFileGrid.DataSource = showList;
            }
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Returns true when baseFolder joined with relativeName resolves inside baseFolder. With
        /// C:\App, bin\a.dll gives C:\App\bin\a.dll, which starts with root C:\App\ and passes,
        /// while ..\a.dll gives C:\a.dll and fails. Because root ends in a separator, a sibling
        /// such as C:\AppX\a.dll does not match. An empty name or any exception from path
        /// resolution counts as false.
        /// </summary>
        private static bool IsUnderFolder(string baseFolder, string relativeName)
        {
            if (string.IsNullOrEmpty(relativeName))
                return false;
            try
            {
                // Trimming and then adding one separator makes root end in exactly one separator
                // whether or not baseFolder already ended in one.
                string root = Path.GetFullPath(baseFolder).TrimEnd('\\', Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(baseFolder + '\\' + relativeName);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region begin: update
        /// <summary>
        /// 下载操作处理函数.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            // Each click rebuilds fresh clones from UpdateFileList, so a retry starts from the
            // original states; this list must be the grid's DataSource before Download runs,
            // because Download takes its items from there and writes their states into these same
            // objects.
            List<EnFileDepict_View> showList = new List<EnFileDepict_View>();
            foreach (EnFileDepict_View item in UpdateFileList)
            {
                showList.Add(item.Clone());
            }
            ManifestFileGrid.DataSource = showList;

            #region begin: check and create temp folder.
            FileInfo tempfi = new FileInfo(Application.ExecutablePath);
            string localRoot = tempfi.DirectoryName;
            string tempFolder = localRoot + '\\' + "UpdateClientTemp";
            // If the temp folder cannot be created, nothing is downloaded and no local file is
            // touched.
            if (!Directory.Exists(tempFolder))
            {
                try
                {
                    Directory.CreateDirectory(tempFolder);
                }
                catch (Exception exp)
                {
                    MessageBox.Show("创建临时文件夹失败：UpdateClientTemp, 错误信息: " + exp.Message,
                        "文件操作", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            #endregion

            //下载
            Download(tempFolder);

            // The log is written after downloading and before the failure check, so failed runs
            // are logged too.
            ClientCommon.WriteUpdateLog(showList);
            int downloadFailedCnt = 0;
            foreach (EnFileDepict_View fi in showList)
            {
                if (fi.State != UpdateState.DownloadSuccess)
                {
                    downloadFailedCnt++;
                }
            }
            // A single item not in DownloadSuccess stops the run before any backup, so the install
            // stays unchanged.
            if (downloadFailedCnt > 0)
            {
                MessageBox.Show("下载文件失败，请联系软件供应商", "文件操作", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                #region begin check bakFolder exist, if not,create it.
                string bakFolder = localRoot + '\\' + "UpdateClientBak";
                if (!Directory.Exists(bakFolder))
                {
                    try
                    {
                        Directory.CreateDirectory(bakFolder);
                    }
                    catch (Exception exp)
                    {
                        MessageBox.Show("创建备份文件夹失败：UpdateClientBak, 错误信息: " + exp.Message,
                            "文件操作", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                #endregion

                #region begin: Save activeity files to Bak folder
                // Only files that already exist are backed up, under the same relative path below
                // UpdateClientBak; any backup failure returns before an install file is
                // overwritten.
                foreach (EnFileDepict_View fi in showList)
                {
                    Application.DoEvents();
                    string fullPath = localRoot + '\\' + fi.FullName;

                    if (File.Exists(fullPath))
                    {
                        string saveToFile = localRoot + '\\' + "UpdateClientBak" + '\\' + fi.FullName;
                        FileInfo savefi = new FileInfo(saveToFile);

                        try
                        {
                            if (!Directory.Exists(savefi.DirectoryName))
                                Directory.CreateDirectory(savefi.DirectoryName);
                            File.Copy(fullPath, saveToFile, true);
                        }
                        catch (Exception exp)
                        {
                            MessageBox.Show("备份文件夹失败，错误信息: " + exp.Message,
                                "文件操作", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                #endregion

                #region begin: 杀被修改进程
                if (!string.IsNullOrEmpty(Config.MainProgramName))
                {
                    // Only the file-name part of MainProgramName is passed, so processes are
                    // matched by executable name whatever folder the configured path names.
                    FileInfo tfi = new FileInfo(Config.MainProgramName);
                    int liveProCount = ClientCommon.KillAppExe(tfi.Name);
                    if (liveProCount == 0)
                        MessageBox.Show("没有找到应用程序进程,如果当前应用程序正在运行,请手动关闭它.", "文件操作", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                    {
                        // After processes were ended the code waits three seconds before the copy
                        // loop starts overwriting files.
                        Thread.Sleep(3000);
                        Application.DoEvents();
                    }
                }
                #endregion

                #region begin: 更新文件
                // The index is kept so a failure at item i can restore items 0 to i-1, which were
                // already overwritten.
                for (int i = 0; i < showList.Count; i++)
                {
                    EnFileDepict_View fi = showList[i];
                    string srcPath = localRoot + '\\' + "UpdateClientTemp" + '\\' + fi.FullName;
                    string dstPath = localRoot + '\\' + fi.FullName;
                    FileInfo dstfi = new FileInfo(dstPath);

                    try
                    {
                        if (!Directory.Exists(dstfi.DirectoryName)) Directory.CreateDirectory(dstfi.DirectoryName);
                        File.Copy(srcPath, dstPath, true);
                    }
                    catch (Exception exp)
                    {
                        string rollbackError = null;
                        // Restores in reverse order from UpdateClientBak; each restore error is
                        // appended to rollbackError rather than stopping the loop, so a null
                        // rollbackError means every restore succeeded.
                        for (int j = i - 1; j >= 0; j--)
                        {
                            EnFileDepict_View rbfi = showList[j];
                            string bakPath = localRoot + '\\' + "UpdateClientBak" + '\\' + rbfi.FullName;
                            string tPath = localRoot + '\\' + rbfi.FullName;
                            try
                            {
                                File.Copy(bakPath, tPath, true);
                            }
                            catch (Exception rbExp)
                            {
                                rollbackError += " " + rbfi.FullName + ": " + rbExp.Message;
                            }
                        }
                        MessageBox.Show("覆盖文件失败，" + (rollbackError == null ? "操作已回滚" : "回滚失败:" + rollbackError) + "，错误信息: " + exp.Message, "文件操作", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                #endregion
                
                // The offer to start the program appears only when a main program name is known;
                // the form closes either way.
                if (!string.IsNullOrEmpty(Config.MainProgramName))
                {
                    if (MessageBox.Show("更新完成,是否立即运行?", "更新提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo(Config.MainProgramName);
                        Process.Start(startInfo);
                    }
                }

                this.Close();
            }
        }

        /// <summary>
        /// 从服务器终点进行文件下载.
        /// </summary>
        private void Download(string tempFolder)
        {
            WebClient webClient = new WebClient();
            webClient.UseDefaultCredentials = true;
            // The cast expects the List that OkBtn_Click set as DataSource; one WebClient serves
            // every file and is disposed after the loop.
            List<EnFileDepict_View> showList = ManifestFileGrid.DataSource as List<EnFileDepict_View>;
            foreach (EnFileDepict_View item in showList)
            {
                DownloadFile(tempFolder, webClient, item);
                // Repaints the grid so each row shows its new state.
                ManifestFileGrid.Refresh();
                Application.DoEvents();
            }
            webClient.Dispose();
        }

        /// <summary>
        /// 下载具体某个文件.
        /// </summary>
        private void DownloadFile(string tempFolder, WebClient webClient, EnFileDepict_View item)
        {
            // The staging path mirrors the install layout under tempFolder, so the copy step finds
            // each file by the same FullName.
            string fullPath = tempFolder + '\\' + item.FullName;
            FileInfo fi = new FileInfo(fullPath);
            // A staged file from an earlier run that already matches the manifest's MD5 and
            // version is reused without downloading; a mismatching one falls through and is
            // overwritten.
            if (fi.Exists)
            {
                EnFileDepict fi_Depict = CommDefine.BuildFileDepict(fi);
                if (item.Value.MD5Str == fi_Depict.MD5Str
                    && item.Value.FileVersion == fi_Depict.FileVersion)
                {
                    item.State = UpdateState.DownloadSuccess;
                    return;
                }
            }
            else
            {
                // Subfolders for the staged file are created here; a failure marks the item
                // DownloadError, which later blocks the update.
                if (!Directory.Exists(fi.DirectoryName))
                {
                    try
                    {
                        Directory.CreateDirectory(fi.DirectoryName);
                    }
                    catch (Exception exp)
                    {
                        item.State = UpdateState.DownloadError;
                        item.ErrorInfo = exp.Message + (exp.InnerException == null ? null : " " + exp.InnerException.Message);
                        return;
                    }
                }
            }

            // With base URL U and FullName bin\a.dll, a normal item comes from
            // U/UpdateTemplate/bin\a.dll and an extension-repair item from
            // U/ExtensionRepair/bin\a.dll.Data, yet either is saved as bin\a.dll in the staging
            // folder.
            string webUrl = Config.Url + '/';
            if (item.Value.IsExtensionRepair)
                webUrl += "ExtensionRepair" + '/' + item.FullName + ".Data";
            else
                webUrl += "UpdateTemplate" + '/' + item.FullName;
            // Marked in progress and repainted before the blocking download so the grid shows
            // which file is being fetched.
            item.State = UpdateState.AtDownload;

            ManifestFileGrid.Refresh();
            Application.DoEvents();
            try
            {
                webClient.DownloadFile(webUrl, fullPath);
                item.State = UpdateState.DownloadSuccess;
            }
            catch (Exception exp)
            {
                item.State = UpdateState.DownloadError;
                // The inner exception's message is appended when there is one; otherwise
                // concatenating null leaves only the outer message.
                item.ErrorInfo = exp.Message + (exp.InnerException == null ? null : " " + exp.InnerException.Message);
            }
        }
        #endregion
    }

    /// <summary>
    /// Shown sets WillBeDownload for missing files and WillBeUpdate for changed ones; DownloadFile
    /// moves a row to AtDownload and then to DownloadSuccess or DownloadError, and only
    /// DownloadSuccess on every row lets OkBtn_Click go on.
    /// </summary>
    public enum UpdateState
    {
        WillBeDownload,
        WillBeUpdate,
        AtDownload,
        DownloadSuccess,
        DownloadError
    }
    /// <summary>
    /// Class: EnFileDepict_View
    /// </summary>
    public class EnFileDepict_View
    {
        /// <summary>
        /// The manifest entry; its MD5 and version drive the reuse check in DownloadFile and its
        /// FullName drives every path.
        /// </summary>
        EnFileDepict value;
        UpdateState state;
        string errorInfo;
        /// <summary>
        /// Initializes a new instance of the <see cref="EnFileDepict_View"/> class.
        /// </summary>
        /// <param name="value"></param>
        public EnFileDepict_View(EnFileDepict value)
        {
            Value = value;
        }
        internal EnFileDepict Value { get { return value; } set { this.value = value; } }
        internal UpdateState State { get { return state; } set { state = value; } }
        /// <summary>
        /// FileInfo's state string.
        /// </summary>
        public string StateStr
        {
            get
            {
                // The grid's state column binds to this property by name, as the file, version,
                // size and error columns bind to the other public properties; any value outside
                // the enum yields null.
                switch (State)
                {
                    case UpdateState.WillBeDownload:
                        return "需要下载";
                    case UpdateState.WillBeUpdate:
                        return "需更新";
                    case UpdateState.AtDownload:
                        return "下载中...";
                    case UpdateState.DownloadSuccess:
                        return "已下载";
                    case UpdateState.DownloadError:
                        return "下载失败";
                }
                return null;
            }
        }
        /// <summary>
        /// FileInfo's short name.
        /// </summary>
        public string FullName { get { return Value.FullName; } }

        /// <summary>
        /// Size string.
        /// </summary>
        public string Length { get { return Value.Length.ToString("N0"); } }

        /// <summary>
        /// file version.
        /// </summary>
        public string Version { get { return Value.FileVersion; } }

        /// <summary>
        /// Gets or sets the error info.
        /// </summary>
        /// <value>The error info.</value>
        public string ErrorInfo { get { return errorInfo; } set { errorInfo = value; } }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Gives the state text, the file name with the manifest MD5 in parentheses, then the
            // error text, which adds nothing when null.
            return StateStr + " " + FullName + "(" + Value.MD5Str + ") " + ErrorInfo;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public EnFileDepict_View Clone()
        {
            // MemberwiseClone is shallow: the clone shares the same EnFileDepict Value but has its
            // own state and error text, so changing either on a clone leaves the original row as
            // it was.
            return this.MemberwiseClone() as EnFileDepict_View;
        }
    }
}
