/*
 * XML-serialisable update manifest holding the file descriptions; the list starts empty, so a new
 * manifest has zero items rather than null.
 */
using System;
using System.Collections.Generic;

namespace Evrinia.Update
{
    /// <summary>
    /// 功能：更新清单 UpdateManifest.xml
    /// </summary>
    [Serializable]
    public class EnManifestFile
    {
        List<EnFileDepict> items = new List<EnFileDepict>();

        /// <summary>
        /// 清单中的文件.
        /// </summary>
        public List<EnFileDepict> Items { get { return items; } set { items = value; } }
    }
}
