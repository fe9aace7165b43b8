using System;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 功能：带说明的结果
    /// 说明：Key 为结果值，Text 为说明，通常是错误信息
    /// </summary>
    /// <typeparam name="T">结果值类型</typeparam>
    public class KeyText<T>
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public KeyText(T key)
            : this(key, null)
        {
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public KeyText(T key, string text)
        {
            Key = key;
            Text = text;
        }

        /// <summary>
        /// 属性：结果值
        /// </summary>
        public T Key { get; set; }

        /// <summary>
        /// 属性：说明
        /// </summary>
        public string Text { get; set; }
    }
}
