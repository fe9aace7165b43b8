/*
 * xUnit tests for the update client: arguments turned into a configuration and round-tripped
 * through UpdateClient.cfg, null results for missing or malformed XML, manifest entries matched
 * against a stub server folder, the log line format, and process killing. Each test instance
 * creates a fresh temporary directory and makes it current, because the client reads and writes
 * its cfg and log by relative name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Evrinia.Update;
using Xunit;

namespace Evrinia.Update.Tests
{
    /// <summary>
    /// 每个测试在自己的临时目录中运行(UpdateClient.cfg、日志都写在当前目录).
    /// </summary>
    public class UpdateClientTests
    {
        readonly string dir;

        public UpdateClientTests()
        {
            // A dashless GUID keeps every test's directory distinct, so files never carry over
            // between tests.
            dir = Path.Combine(Path.GetTempPath(), "evrinia-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
        }

        static string ServerFolder()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up one parent at a time until a folder holding stubs is found; TrimEnd drops a
            // trailing separator so GetDirectoryName returns the parent rather than the same
            // folder.
            while (!Directory.Exists(Path.Combine(folder, "stubs")))
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            return Path.Combine(folder, "stubs", "update-server");
        }

        [Fact]
        public void ArgsBecomeConfigThatIsSavedAndLoadedBack()
        {
            Program.Args = new string[] { "Demo.exe", "http://127.0.0.1:8000" };
            EnClientCfg cfg = ClientCommon.GetClientCfgFromArgs();
            // 与 MainFm_Load 相同的写法
            using (StreamWriter sw = new StreamWriter("UpdateClient.cfg", false, Encoding.UTF8))
            {
                sw.WriteLine(CommDefine.XmlSerializer(cfg));
            }
            // Reading back what XmlSerializer wrote shows that the two helpers agree on the
            // format.
            EnClientCfg loaded = ClientCommon.LoadClientCfgFile();
            Assert.Equal("Demo.exe", loaded.MainProgramName);
            Assert.Equal("http://127.0.0.1:8000", loaded.Url);

            Program.Args = new string[] { "http://127.0.0.1:8000" };
            Assert.Null(ClientCommon.GetClientCfgFromArgs());
            Program.Args = new string[0];
            Assert.Null(ClientCommon.GetClientCfgFromArgs());
        }

        [Fact]
        public void MissingOrBrokenFilesLoadAsNull()
        {
            Assert.Null(ClientCommon.LoadClientCfgFile());
            Assert.Null(CommDefine.LoadManifestFile("UpdateManifest.xml"));
            // A truncated cfg and an HTML page standing in for the manifest fail just as missing
            // files do.
            File.WriteAllText("UpdateClient.cfg", "<EnClientCfg><Url>");
            File.WriteAllText("UpdateManifest.xml", "<html>not found</html>");
            Assert.Null(ClientCommon.LoadClientCfgFile());
            Assert.Null(CommDefine.LoadManifestFile("UpdateManifest.xml"));
        }

        [Fact]
        public void ServedFilesMatchTheManifestAndChangedFilesDoNot()
        {
            string server = ServerFolder();
            EnManifestFile manifest = CommDefine.LoadManifestFile(Path.Combine(server, "UpdateManifest.xml"));
            Assert.Equal(3, manifest.Items.Count);
            foreach (EnFileDepict item in manifest.Items)
            {
                // Manifest names use backslashes; they are mapped to the local separator so nested
                // paths resolve on any platform.
                string name = item.FullName.Replace('\\', Path.DirectorySeparatorChar);
                // Repair items are served from ExtensionRepair with a .Data suffix, and all other
                // items from UpdateTemplate under their own name.
                string served = item.IsExtensionRepair
                    ? Path.Combine(server, "ExtensionRepair", name + ".Data")
                    : Path.Combine(server, "UpdateTemplate", name);
                EnFileDepict depict = CommDefine.BuildFileDepict(new FileInfo(served));
                Assert.Equal(item.MD5Str, depict.MD5Str);
                Assert.Equal(item.Length, depict.Length);
                Assert.Equal(item.FileVersion, depict.FileVersion);
            }
            Assert.True(manifest.Items.Exists(delegate(EnFileDepict item) { return item.IsExtensionRepair; }));

            EnFileDepict first = manifest.Items[0];
            File.Copy(Path.Combine(server, "UpdateTemplate", first.FullName), "copy");
            Assert.Equal(first.MD5Str, CommDefine.BuildFileDepict(new FileInfo("copy")).MD5Str);
            // One appended character changes the MD5, so a modified local file no longer matches
            // its entry.
            File.AppendAllText("copy", "x");
            Assert.NotEqual(first.MD5Str, CommDefine.BuildFileDepict(new FileInfo("copy")).MD5Str);
        }

        [Fact]
        public void UpdateLogAppendsADatedLinePerItem()
        {
            EnFileDepict depict = new EnFileDepict();
            depict.FullName = "plugins\\a.dll";
            depict.MD5Str = "ABC";
            EnFileDepict_View view = new EnFileDepict_View(depict);
            view.State = UpdateState.DownloadError;
            view.ErrorInfo = "404";
            ClientCommon.WriteUpdateLog(new List<EnFileDepict_View> { view });
            // Two calls must give two lines, which shows the log is appended to rather than
            // rewritten.
            ClientCommon.WriteUpdateLog(new List<EnFileDepict_View> { view });

            string[] lines = File.ReadAllLines("UpdateClient.log");
            Assert.Equal(2, lines.Length);
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), lines[1]);
            // The expected tail shows the item's text: state, name, MD5 in parentheses, then the
            // error info.
            Assert.EndsWith("下载失败 plugins\\a.dll(ABC) 404", lines[1]);
        }

        [Fact]
        public void KillAppExeEndsTheProgramsProcessesAndCountsThem()
        {
            string name = "kt" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string program = Path.Combine(dir, name);
            // Copying /bin/sleep under the random name makes the process name unique to this test;
            // the test needs /bin/sleep and chmod to exist.
            File.Copy("/bin/sleep", program);
            Process.Start("chmod", "+x " + program).WaitForExit();
            Process process = Process.Start(program, "60");

            // The .exe suffix is stripped before lookup, and exactly one process is found and
            // ended.
            Assert.Equal(1, ClientCommon.KillAppExe(name + ".exe"));
            Assert.True(process.WaitForExit(5000));
            // With the process gone nothing matches, so the count is zero.
            Assert.Equal(0, ClientCommon.KillAppExe(name + ".exe"));
        }
    }
}
