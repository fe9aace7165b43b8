using System;
using System.Collections.Generic;

namespace TorsaRen.Excel
{
    /// <summary>
    /// 功能：导入导出的列属性与实体属性关系映射信息管理接口
    /// </summary>
    public interface IExcelColumnMng
    {
        /// <summary>
        /// 功能：实体类对应的Sheet名称
        /// </summary>
        string GetSheetName(Type type);

        /// <summary>
        /// 功能：实体类中有列属性的属性与列的映射，按声明顺序
        /// </summary>
        IList<ExcelColumnAndPropertyMap> ListClmPropertyMap(Type type);
    }
}
