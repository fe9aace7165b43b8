using System;
using System.Collections.Generic;

namespace TorsaRen.Framework
{
    /// <summary>
    /// 功能：集合，元素不重复
    /// </summary>
    /// <typeparam name="T">元素类型</typeparam>
    public class HashSet20<T> : HashSet<T>
    {
    }
}
