using System;

namespace Evrinia.Update
{
    /// <summary>
    /// 功能：清单中一个文件的描述
    /// </summary>
    [Serializable]
    public class EnFileDepict
    {
        string fullName;
        long length;
        string md5Str;
        string fileVersion;
        bool isExtensionRepair;

        /// <summary>
        /// 相对于程序文件夹的文件路径.
        /// </summary>
        public string FullName { get { return fullName; } set { fullName = value; } }

        /// <summary>
        /// 文件大小(字节).
        /// </summary>
        public long Length { get { return length; } set { length = value; } }

        /// <summary>
        /// 文件内容的MD5(十六进制).
        /// </summary>
        public string MD5Str { get { return md5Str; } set { md5Str = value; } }

        /// <summary>
        /// 文件版本，无版本的文件为null.
        /// </summary>
        public string FileVersion { get { return fileVersion; } set { fileVersion = value; } }

        /// <summary>
        /// 是否从 ExtensionRepair 目录下载(服务器上的文件名加 .Data).
        /// </summary>
        public bool IsExtensionRepair { get { return isExtensionRepair; } set { isExtensionRepair = value; } }
    }
}
