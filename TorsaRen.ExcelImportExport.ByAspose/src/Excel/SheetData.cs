using System;
using System.Collections.Generic;

namespace TorsaRen.Excel
{
    /// <summary>
    /// 功能：一个Sheet的数据
    /// </summary>
    /// <typeparam name="T">数据类型</typeparam>
    public class SheetData<T>
    {
        /// <summary>
        /// 属性：Sheet名称
        /// </summary>
        public string SheetName { get; set; }

        /// <summary>
        /// 属性：数据集合
        /// </summary>
        public IList<T> Data { get; set; }
    }
}
