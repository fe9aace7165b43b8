/*
 * Shared XML and file-description helpers: objects become XML text with XmlSerializer, and typed
 * XML files such as the client configuration and the update manifest are read back, with any
 * failure turned into null. BuildFileDepict describes a local file with the same fields a manifest
 * item carries, so a served or local file can be compared with its manifest entry field by field.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Evrinia.Update
{
    /// <summary>
    /// 功能：清单与文件描述的公共方法
    /// </summary>
    public static class CommDefine
    {
        /// <summary>
        /// 功能：把对象序列化为XML文本
        /// </summary>
        public static string XmlSerializer(object obj)
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(obj.GetType());
            using (StringWriter sw = new StringWriter())
            {
                serializer.Serialize(sw, obj);
                return sw.ToString();
            }
        }

        /// <summary>
        /// 功能：读取XML文件为对象
        /// 说明：文件不存在或不是该类型的XML时返回null
        /// </summary>
        internal static T XmlDeserialize<T>(string path) where T : class
        {
            // Every exception, whether from a missing file, broken XML or a different root
            // element, becomes null, so callers cannot tell these apart.
            try
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
                {
                    return serializer.Deserialize(sr) as T;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 功能：读取更新清单文件，不是有效清单时返回null
        /// </summary>
        public static EnManifestFile LoadManifestFile(string path)
        {
            return XmlDeserialize<EnManifestFile>(path);
        }

        /// <summary>
        /// 功能：生成本地文件的描述：文件名、大小、内容MD5和文件版本
        /// </summary>
        public static EnFileDepict BuildFileDepict(FileInfo fi)
        {
            EnFileDepict depict = new EnFileDepict();
            depict.FullName = fi.Name;
            depict.Length = fi.Length;
            using (MD5 md5 = MD5.Create())
            using (FileStream fs = fi.OpenRead())
            {
                // BitConverter gives upper-case hex pairs joined by dashes; removing the dashes
                // leaves 32 hex characters for the 16-byte hash.
                depict.MD5Str = BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "");
            }
            depict.FileVersion = FileVersionInfo.GetVersionInfo(fi.FullName).FileVersion;
            return depict;
        }
    }
}
