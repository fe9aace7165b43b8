/*
 * Creates Excel templates, exports entity lists to Excel and imports them back, using Aspose.Cells
 * and an IExcelColumnMng that gives each entity type its sheet name and ordered column-to-property
 * maps. Most public operations come as a file-name form and a stream form, and each pair calls one
 * private worker where a null or empty file name means "use the stream". Export and template
 * workers build a new workbook, clear its default sheets, write a header row with SetExcelColumns,
 * write data from row 1, then save. Import workers open a workbook and pass its sheets to
 * ExcelAccess_Aspose and ExcelDataMap to build entities. Exceptions raised while opening or saving
 * come back as message text in a KeyText instead of being thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Aspose.Cells;
using TorsaRen.Extend;
using TorsaRen.Excel;

namespace TorsaRen.ExcelImportExport.ByAspose
{
    /// <summary>
    /// 功能：基于Aspose导入导出Excel实现类
    /// </summary>
    public class ExcelImportExportImpl : IExcelImportExport
    {
        /// <summary>
        /// 私有属性：导入导出的列属性与实体属性关系映射信息管理接口
        /// </summary>
        private IExcelColumnMng _excelColumnMng;

        /// <summary>
        /// 构造方法
        /// </summary>
        public ExcelImportExportImpl()
            : this(null)
        {

        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public ExcelImportExportImpl(IExcelColumnMng excelColumnMng)
        {
            // A null argument, which is what the parameterless constructor passes, gives a default
            // manager built on an attribute provider.
            if (excelColumnMng == null) ExcelColumnMng = new ExcelColumnMngImpl(new AttributeProviderOrmProperty2ExcelColumn());
            else ExcelColumnMng = excelColumnMng;
        }

        /// <summary>
        /// 属性：导入导出的列属性与实体属性关系映射信息管理接口
        /// </summary>
        public IExcelColumnMng ExcelColumnMng
        {
            get { return _excelColumnMng; }
            // The setter is private, so the manager is fixed once construction ends.
            private set { _excelColumnMng = value; }
        }

        #region IExcelImportExportImpl 成员
        #region 平面结构、单表

        /// <summary>
        /// 根据ORM层方法生成平面Excel导入模版
        /// </summary>
        /// <typeparam name="T">ORM操作的实体类</typeparam>
        /// <param name="fileName">导入Excel模版名称</param>
        /// <returns>表头写入成功的文件名称</returns>
        public KeyText<bool> CreateTempletPlane<T>(string fileName)
        {
            // No stream is wanted here: with a non-empty file name the worker saves to disk and
            // leaves this local null.
            Stream stream = null;
            // A single-entity template is a one-type heterogeneous template, so its one sheet
            // takes T's mapped sheet name.
            return CreateTempletHeterogeneity(fileName, ref stream, new List<Type> { typeof(T) });
        }

        /// <summary>
        /// 根据ORM层方法生成平面Excel导入模版
        /// </summary>
        /// <typeparam name="T">ORM操作的实体类</typeparam>
        /// <returns>表头写入成功的文件名称</returns>
        public Stream CreateTempletPlane<T>()
        {
            Stream stream = null;
            // A null file name makes the worker save into the stream variable.
            CreateTempletHeterogeneity(null, ref stream, new List<Type> { typeof(T) });
            // The worker sets the stream to null first, so a save failure returns null here.
            return stream;
        }

        #endregion

        #region 平面结构、单表 导出

        /// <summary>
        /// 导出数据到Excel(指定文件名称)
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="fileName">文件名</param>
        /// <param name="values">数据集合</param>
        /// <returns>错误信息</returns>
        public KeyText<bool> ExportPlane<T>(string fileName, IList<T> values) where T : class, new()
        {
            Stream stream = null;
            // The list is exported as a one-sheet heterogeneous export. The sheet's element type
            // comes from the first item, or from the list's generic argument when the list is
            // empty.
            return ExportHeterogeneity(fileName, ref stream, new List<IList> { values as IList });
        }

        /// <summary>
        /// 导出数据到Excel(直接输出文件流)
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="values">数据集合</param>
        /// <returns>文件流</returns>
        public Stream ExportPlane<T>(IList<T> values) where T : class, new()
        {
            Stream stream = null;
            ExportHeterogeneity(null, ref stream, new List<IList> { values as IList });
            // This stays null if saving fails, because the worker's KeyText result is dropped.
            return stream;
        }

        #endregion

        #region 平面结构、单表 导入

        /// <summary>
        /// 数据导入(传入文件名)
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="fileName">文件名称</param>
        /// <returns>导入数据集合</returns>
        public KeyText<IList<T>> ImportPlane<T>(string fileName) where T : class, new()
        {
            // Passes a null stream, so the file name decides the source.
            return ImportPlane<T>(fileName, null);
        }

        /// <summary>
        /// 数据导入(传入文件流)
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="stream">数据Excel流</param>
        /// <returns>导入数据集合</returns>
        public KeyText<IList<T>> ImportPlane<T>(Stream stream) where T : class, new()
        {
            // Passes a null file name, so the worker opens the workbook from the stream.
            return ImportPlane<T>(null, stream);
        }

        /// <summary>
        /// 数据导入
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="fileName">文件名称</param>
        /// <param name="stream">文件流</param>
        /// <returns>导入数据集合</returns>
        private KeyText<IList<T>> ImportPlane<T>(string fileName, Stream stream) where T : class, new()
        {
            Workbook workbook = null;
            try
            {
                // A non-empty file name takes precedence; only a null or empty name falls back to
                // the stream.
                if (string.IsNullOrEmpty(fileName)) workbook = new Workbook(stream);
                else workbook = new Workbook(fileName);
            }
            catch (Exception ex)
            {
                // If opening fails, the result holds a null list and the exception message.
                return new KeyText<IList<T>>(null, ex.Message);
            }
            //找到一个和实体表名一样的Sheet。如果没有，就尝试第一个；如果有重名的，取第一个
            string sheetName = ExcelColumnMng.GetSheetName(typeof(T));
            string message = null;
            // Names are compared exactly and case-sensitively, and the loop returns at the first
            // match, so a later sheet with the same name is never read.
            foreach (Worksheet worksheet in workbook.Worksheets)
            {
                if (worksheet.Name == sheetName)
                {
                    var exl = new ExcelAccess_Aspose();
                    // The sheet data is loaded from the workbook opened above, from a file or a
                    // stream alike.
                    var ki = exl.TryLoadExcelData(workbook, sheetName);
                    // If the sheet cannot be loaded into a DataTable, the loader's message is
                    // passed on with a null list.
                    if (ki.Key == null) return new KeyText<IList<T>>(null, ki.Text);
                    // ImportData_Sheet may write notes into message, and they are returned
                    // alongside the list. The "as" cast yields null if the returned list is not an
                    // IList<T>.
                    var list = ExcelDataMap.ImportData_Sheet(ki.Key, typeof (T), ExcelColumnMng, ref message);
                    return new KeyText<IList<T>>(list as IList<T>, message);
                }
            }
            {
                // This block runs only when no sheet name matched, and it reads the workbook's
                // first sheet instead.
                var exl = new ExcelAccess_Aspose();
                var ki = exl.TryLoadExcelData(workbook, workbook.Worksheets[0].Name);
                if (ki.Key == null) return new KeyText<IList<T>>(null, ki.Text);
                var list = ExcelDataMap.ImportData_Sheet(ki.Key, typeof (T), ExcelColumnMng, ref message);
                return new KeyText<IList<T>>(list as IList<T>, message);
            }
        }

        #endregion
        #region 平面结构、多表 导出

        /// <summary>
        /// 平面结构、多表 导出：导出数据到Excel(指定文件名称)
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="fileName">文件名</param>
        /// <param name="values">数据集合</param>
        /// <returns>错误信息</returns>
        public KeyText<bool> ExportMultilayer<T>(string fileName, IList<SheetData<T>> values) where T : class, new()
        {
            Stream mem = null;
            // Saves to the named file, so the stream local stays null.
            return ExportMultilayer<T>(fileName, ref mem, values);
        }

        /// <summary>
        /// 平面结构、多表 导出：导出数据到Excel(直接输出文件流)
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="values">数据集合</param>
        /// <returns>文件流</returns>
        public Stream ExportMultilayer<T>(IList<SheetData<T>> values) where T : class, new()
        {
            Stream mem = null;
            // A null file name routes the save into mem. mem stays null if saving fails.
            ExportMultilayer<T>(null, ref mem, values);
            return mem;
        }

        /// <summary>
        /// 导出数据到Excel
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="fileName">文件名</param>
        /// <param name="values">数据集合</param>
        /// <param name="stream">文件流</param>
        /// <returns>错误信息</returns>
        private KeyText<bool> ExportMultilayer<T>(string fileName, ref Stream stream, IList<SheetData<T>> values) where T : class, new()
        {
            // The default sheets are cleared so that the saved workbook holds only the sheets
            // built below.
            Workbook workbook = new Workbook();
            workbook.Worksheets.Clear();
            // The map is built once from T, so every sheet gets the same columns in the same
            // order.
            IList<ExcelColumnAndPropertyMap> clmPropertyMapList = ExcelColumnMng.ListClmPropertyMap(typeof(T));
            foreach (SheetData<T> item in values)
            {
                int index = workbook.Worksheets.Add();//创建一个Sheet
                Worksheet worksheet = workbook.Worksheets[index];
                // The sheet name comes from each SheetData item as given, not from the entity
                // mapping.
                worksheet.Name = item.SheetName;
                SetExcelColumns(clmPropertyMapList, worksheet);
                // Data starts at row 1 because SetExcelColumns has already written the titles into
                // row 0.
                int i = 1;
                foreach (T row in item.Data)
                {
                    // Column index j follows map order, the same order used for the header, so
                    // each value lines up under its title.
                    int j = 0;
                    foreach (var clmPropertyMap in clmPropertyMapList)
                    {
                        var value = GetPropertyValue(row, clmPropertyMap);
                        worksheet.Cells[i, j].PutValue(value);
                        // Only properties of exactly type DateTime get the date-time style. A
                        // DateTime? property does not match this test.
                        if (clmPropertyMap.PropertyInfo.PropertyType == typeof(DateTime))
                        {
                            worksheet.Cells[i, j].SetStyle(
                                    new Style { Custom = ExcelConst.DateTimeStyle });//设置为长日期+时间
                        }
                        j++;
                    }
                    i++;
                }
            }

            try
            {
                // Exactly one output is produced: the stream when the file name is null or empty,
                // otherwise the file.
                if (string.IsNullOrEmpty(fileName)) stream = workbook.SaveToStream();
                else workbook.Save(fileName);
            }
            catch (Exception ex)
            {
                // Exceptions are caught only around the save; errors while filling cells are not
                // caught here.
                return new KeyText<bool>(false, ex.Message);
            }

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 获取实体属性在Excel中的输出值，布尔列按定义的真/假文本输出
        /// </summary>
        /// <param name="obj">实体对象</param>
        /// <param name="clmPropertyMap">列属性与实体属性关系映射信息</param>
        /// <returns>输出值</returns>
        private static object GetPropertyValue(object obj, ExcelColumnAndPropertyMap clmPropertyMap)
        {
            // Reads the mapped property through reflection. For every column that is not a boolean
            // column, this raw value is what gets written.
            object value = clmPropertyMap.PropertyInfo.GetValue(obj, null);
            if (!(clmPropertyMap.ColumnInfo is ExcelColumnBooleanAttribute)) return value;

            ExcelColumnBooleanAttribute booleanColumn = clmPropertyMap.ColumnInfo as ExcelColumnBooleanAttribute;
            // Example: TrueString "Y" and FalseString empty. A true value writes "Y"; a false
            // value writes the FalseString as it stands, null or empty.
            bool noTrueString = string.IsNullOrEmpty(booleanColumn.TrueString);
            bool noFalseString = string.IsNullOrEmpty(booleanColumn.FalseString);
            bool boolValue = (bool)value;
            // When neither text is set, the bool itself is written and Excel shows its own TRUE or
            // FALSE.
            if (noTrueString && noFalseString) return boolValue;
            return boolValue ? booleanColumn.TrueString : booleanColumn.FalseString;
        }

        #endregion
        #region 平面结构、多表 导入

        /// <summary>
        /// 平面结构、多表 导入
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="fileName">文件名称</param>
        /// <returns>导入数据集合</returns>
        public KeyText<IList<SheetData<T>>> ImportMultilayer<T>(string fileName) where T : class, new()
        {
            return ImportMultilayer<T>(fileName, null);
        }

        /// <summary>
        /// 平面结构、多表 导入
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="stream">数据Excel流</param>
        /// <returns>导入数据集合</returns>
        public KeyText<IList<SheetData<T>>> ImportMultilayer<T>(Stream stream) where T : class, new()
        {
            return ImportMultilayer<T>(null, stream);
        }

        /// <summary>
        /// 平面结构、多表导入
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="fileName">文件名称</param>
        /// <param name="stream">文件流</param>
        /// <returns>导入数据集合</returns>
        private KeyText<IList<SheetData<T>>> ImportMultilayer<T>(string fileName, Stream stream) where T : class, new()
        {
            Workbook workbook = null;
            try
            {
                // Uses the same source rule as ImportPlane: the stream is used only when the file
                // name is null or empty.
                if (string.IsNullOrEmpty(fileName)) workbook = new Workbook(stream);
                else workbook = new Workbook(fileName);
            }
            catch (Exception ex)
            {
                return new KeyText<IList<SheetData<T>>>(null, ex.Message);
            }

            List<SheetData<T>> results = new List<SheetData<T>>();
            // One map from T is used for every sheet, so all sheets are read as the same entity
            // type.
            IList<ExcelColumnAndPropertyMap> clmPropertyMapList = ExcelColumnMng.ListClmPropertyMap(typeof(T));

            foreach (Worksheet worksheet in workbook.Worksheets)
            {

                // The SheetData is built before the skip check below and is thrown away if the
                // sheet is skipped.
                SheetData<T> sheetData = new SheetData<T>();
                sheetData.Data=new List<T>();
                sheetData.SheetName = worksheet.Name;
                ExcelAccess_Aspose exl = new ExcelAccess_Aspose();
                KeyText<DataTable> sheetTable = exl.TryLoadExcelData(workbook, worksheet.Name);
                // A sheet is skipped when loading fails or when its first column is named "f1",
                // compared case-insensitively.
                if (sheetTable.Key == null || sheetTable.Key.Columns[0].ColumnName.ToLower() == "f1") continue;
                for (int i = 0; i < sheetTable.Key.Rows.Count; i++)
                {
                    T item = new T();
                    // Each DataRow becomes a new T whose properties are filled from the row
                    // through the shared column map.
                    ExcelDataMap.LoadPropertyValues(item, sheetTable.Key.Rows[i], clmPropertyMapList);
                    sheetData.Data.Add(item);
                }

                results.Add(sheetData);
            }

            // Always reports success once the workbook opens. The list is empty if every sheet was
            // skipped.
            return new KeyText<IList<SheetData<T>>>(results);
        }

        #endregion
        #region 异构结构、多表导入

        /// <summary>
        /// 根据ORM层方法生成异构Excel导入模版
        /// </summary>
        /// <param name="fileName">模板Excel文件名</param>
        /// <param name="temples">ORM层方法实体类集合</param>
        /// <returns>表头写入成功的文件名称</returns>
        public KeyText<bool> CreateTempletHeterogeneity(string fileName, IList<Type> temples)
        {
            Stream stream = null;
            return CreateTempletHeterogeneity(fileName, ref stream, temples);
        }

        /// <summary>
        /// 根据ORM层方法生成异构Excel导入模版
        /// </summary>
        /// <param name="temples">ORM层方法实体类集合</param>
        public Stream CreateTempletHeterogeneity(IList<Type> temples)
        {
            Stream stream = null;
            CreateTempletHeterogeneity(null, ref stream, temples);
            return stream;
        }

        /// <summary>
        /// 根据ORM层方法生成异构Excel导入模版
        /// </summary>
        /// <param name="fileName">模板Excel文件名</param>
        /// <param name="stream">文件流</param>
        /// <param name="temples">ORM层方法实体类集合</param>
        /// <returns>表头写入成功的文件名称</returns>
        private KeyText<bool> CreateTempletHeterogeneity(string fileName, ref Stream stream, IList<Type> temples)
        {
            // Resetting the stream means callers get null whenever the save branch does not run or
            // fails.
            stream = null;
            //[1] 创建Excel工作簿
            Workbook workbook = new Workbook();
            workbook.Worksheets.Clear();//【注意】要先清除sheet
            // Sheet names must be unique in the workbook, so each type's mapped name is checked
            // against those already used.
            HashSet<string> sheetNames = new HashSet<string>();
            foreach (Type current in temples)
            {
                //[2] 获取Sheet名称，重复校验
                string sheetName = ExcelColumnMng.GetSheetName(current);
                // On a duplicate name the method returns before saving, so neither a file nor a
                // stream is produced.
                if (sheetNames.Contains(sheetName)) return new KeyText<bool>(false, "不支持重复的Sheet名：" + sheetName);

                sheetNames.Add(sheetName);
                //[3] 创建Sheet
                Worksheet worksheet = workbook.Worksheets.Add(sheetName);
                //[4] 获取导入导出的列属性与实体属性关系映射信息集合
                IList<ExcelColumnAndPropertyMap> clmPropertyMapList = ExcelColumnMng.ListClmPropertyMap(current);
                //[5] 根据列属性定义创建Excel工作簿某个Sheet的表格的表头，第一行
                SetExcelColumns(clmPropertyMapList, worksheet);
            }
            try
            {
                // With a null or empty file name the workbook goes to the stream; otherwise it is
                // written to the file.
                if (string.IsNullOrEmpty(fileName)) stream = workbook.SaveToStream();
                else workbook.Save(fileName);
            }
            catch (Exception ex)
            {
                return new KeyText<bool>(false, ex.Message);
            }
            return new KeyText<bool>(true);
        }

        #endregion
        #region 异构结构、多表导入

        /// <summary>
        /// 根据给定的实体类类型集合，解析给定文件名中的数据到数据集合中
        /// </summary>
        /// <param name="fileName">多实体类Excel模板的名称</param>
        /// <param name="temples">实体类类型集合</param>
        /// <returns>数据集合</returns>
        public KeyText<IList<IList>> ImportHeterogeneity(string fileName, IList<Type> temples)
        {
            return ImportHeterogeneity(fileName, null, temples);
        }

        /// <summary>
        /// 根据给定的实体类类型集合，解析给定文件流中的数据到数据集合中
        /// </summary>
        /// <param name="stream">流</param>
        /// <param name="temples">实体类类型集合</param>
        /// <returns>数据集合</returns>
        public KeyText<IList<IList>> ImportHeterogeneity(Stream stream, IList<Type> temples)
        {
            return ImportHeterogeneity(null, stream, temples);
        }

        /// <summary>
        /// 根据给定的实体类类型集合，解析给定文件名中的数据到数据集合中
        /// </summary>
        /// <param name="fileName">多实体类Excel模板的名称</param>
        /// <param name="stream">文件流</param>
        /// <param name="temples">实体类类型集合</param>
        /// <returns>数据集合</returns>
        private KeyText<IList<IList>> ImportHeterogeneity(string fileName, Stream stream, IList<Type> temples)
        {
            // The dictionary is used here to reject two types that map to the same sheet name.
            // This check runs before the workbook is opened.
            Dictionary<string, Type> sheetNamesWithType = new Dictionary<string, Type>();
            foreach (Type current in temples)
            {
                //[2] 获取Sheet名称，重复校验
                string sheetName = ExcelColumnMng.GetSheetName(current);
                if (sheetNamesWithType.ContainsKey(sheetName)) return new KeyText<IList<IList>>(null, "不支持重复的Sheet名称：" + sheetName);

                sheetNamesWithType.Add(sheetName, current);
            }
            Workbook workbook = null;
            try
            {
                // The stream is used only when the file name is null or empty, as in the other
                // import workers.
                if (string.IsNullOrEmpty(fileName)) workbook = new Workbook(stream);
                else workbook = new Workbook(fileName);
            }
            catch (Exception ex)
            {
                // If opening fails, the result holds a null list and the exception message.
                return new KeyText<IList<IList>>(null, ex.Message);
            }
            // The data is read from the workbook opened above with the type list.
            return new ExcelAccess_Aspose().ImportData(workbook, ExcelColumnMng, temples);
        }

        #endregion
        #region 异构结构、多表导出

        /// <summary>
        /// 根据给定的数据集合，解析数据生成相应的Excel文件
        /// </summary>
        /// <param name="fileName">Excel电子表格的名称</param>
        /// <param name="values">数据集合</param>
        /// <returns>数据信息</returns>
        public KeyText<bool> ExportHeterogeneity(string fileName, IList<IList> values)
        {
            Stream stream = null;
            return ExportHeterogeneity(fileName, ref stream, values);
        }

        /// <summary>
        /// 根据给定的数据集合，解析数据生成相应的Excel文件
        /// </summary>
        /// <param name="values">数据集合</param>
        /// <returns>数据信息</returns>
        public Stream ExportHeterogeneity(IList<IList> values)
        {
            Stream stream = null;
            ExportHeterogeneity(null, ref stream, values);
            return stream;
        }
        
        /// <summary>
        /// 根据给定的数据集合，解析数据生成相应的Excel文件
        /// </summary>
        /// <param name="fileName">Excel电子表格的名称</param>
        /// <param name="stream">文件流</param>
        /// <param name="values">数据集合，必须是List 或IList<T>的类型</param>
        /// <returns>数据信息</returns>
        private KeyText<bool> ExportHeterogeneity(string fileName, ref Stream stream, IList<IList> values)
        {
            //[1] 创建Excel工作簿
            Workbook workbook = new Workbook();
            workbook.Worksheets.Clear();//【注意】要先清除sheet
            HashSet<string> sheetNames = new HashSet<string>();
            foreach (IList list in values)
            {
                // The element type drives the column map and the sheet name for this list.
                Type objItemT = null;//IList<T>的泛型T
                // Example: for a List<Order> with items, the runtime type of the first item is
                // used, which may be a subclass of Order.
                if (list.Count > 0) objItemT = list[0].GetType();//适用于有数据的情况
                else if (list.GetType().IsGenericType) objItemT = list.GetType().GetGenericArguments()[0];//适用于无数据，表头的情况
                // An empty non-generic list has no type to map, so no sheet is created for it.
                if (objItemT == null)
                {
                    continue;
                }
                //[3] 创建Sheet
                IList<ExcelColumnAndPropertyMap> clmPropertyMapList = ExcelColumnMng.ListClmPropertyMap(objItemT);
                Worksheet worksheet = workbook.Worksheets[workbook.Worksheets.Add()];
                // Unlike ExportMultilayer, the sheet name comes from the type mapping rather than
                // from the caller.
                worksheet.Name = ExcelColumnMng.GetSheetName(objItemT);
                SetExcelColumns(clmPropertyMapList, worksheet);
                // Row 0 holds the header, so data rows start at 1 and column j follows map order.
                int i = 1;
                foreach (var row in list)
                {
                    int j = 0;
                    foreach (var clmPropertyMap in clmPropertyMapList)
                    {
                        // Boolean columns become their mapped true or false text through
                        // GetPropertyValue.
                        worksheet.Cells[i, j].PutValue(GetPropertyValue(row, clmPropertyMap));
                        if (clmPropertyMap.PropertyInfo.PropertyType == typeof(DateTime))
                        {
                            worksheet.Cells[i, j].SetStyle(
                                    new Style { Custom = ExcelConst.DateTimeStyle });//设置为长日期+时间
                        }
                        j++;
                    }
                    i++;
                }
            }
            try
            {
                if (string.IsNullOrEmpty(fileName)) stream = workbook.SaveToStream();
                else workbook.Save(fileName);
            }
            catch (Exception ex)
            {
                return new KeyText<bool>(false, ex.Message);
            }
            return new KeyText<bool>(true);
        }
        #endregion
        #endregion

        #region IExcelImportExportImpl 成员
        /// <summary>
        /// 功能:获取 ExportExportExcel类列表，并转化成泛型数组
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="values"></param>
        /// <returns></returns>
        public IList<T> FindTList<T>(IList<IList> values)
        {
            // Returns the first list in input order that implements IList<T>, or null if none
            // does.
            foreach (IList objValue in values)
            {
                // IList<T> is invariant, so a List<Derived> does not match when T is its base
                // type.
                if (objValue is IList<T>) return objValue as IList<T>;

            }
            return null;
        }



        #endregion

        #region 给Excel中填充标题 与 计算列值

        /// <summary>
        /// Excel导出时，向工作簿的Sheet表格中写入属性列的头
        /// </summary>
        /// <param name="clmPropertyMapList">导入导出的列属性与实体属性关系映射信息集合</param>
        /// <param name="worksheet"></param>
        private static void SetExcelColumns(IList<ExcelColumnAndPropertyMap> clmPropertyMapList, Worksheet worksheet)
        {
            // j is the zero-based column index, in the order of the map.
            int j = 0;
            // 表格的第一行设置为表头，并设置列宽
            foreach (ExcelColumnAndPropertyMap clmPropertyMap in clmPropertyMapList)
            {
                // Row 0 gets each column's title, and the data writers start at row 1 to match.
                worksheet.Cells[0, j].PutValue(clmPropertyMap.ColumnInfo.Title);
                // DateTime columns get a built-in number format on the column style. Cells written
                // later with the date-time custom style carry their own format.
                if (clmPropertyMap.PropertyInfo.PropertyType == typeof(DateTime)) worksheet.Cells.Columns[j].Style.Number = 14;
                j++;
            }
        }
        #endregion
    }
}
