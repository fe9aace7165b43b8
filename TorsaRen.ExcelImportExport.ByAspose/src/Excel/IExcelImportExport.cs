/*
 * Excel import and export in four shapes: templates holding only the title row, plane (one entity
 * list on one sheet), multilayer (several named sheets of one entity type) and heterogeneity (one
 * sheet per entity type). Most operations have a file form returning KeyText and a Stream form for
 * in-memory use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TorsaRen.Extend;

namespace TorsaRen.Excel
{
    /// <summary>
    /// 功能：导入导出Excel接口：模版、平面(单表)、多表、异构(多实体)
    /// </summary>
    public interface IExcelImportExport
    {
        KeyText<bool> CreateTempletPlane<T>(string fileName);
        Stream CreateTempletPlane<T>();
        KeyText<bool> ExportPlane<T>(string fileName, IList<T> values) where T : class, new();
        Stream ExportPlane<T>(IList<T> values) where T : class, new();
        KeyText<IList<T>> ImportPlane<T>(string fileName) where T : class, new();
        KeyText<IList<T>> ImportPlane<T>(Stream stream) where T : class, new();
        KeyText<bool> ExportMultilayer<T>(string fileName, IList<SheetData<T>> values) where T : class, new();
        Stream ExportMultilayer<T>(IList<SheetData<T>> values) where T : class, new();
        KeyText<IList<SheetData<T>>> ImportMultilayer<T>(string fileName) where T : class, new();
        KeyText<IList<SheetData<T>>> ImportMultilayer<T>(Stream stream) where T : class, new();
        KeyText<bool> CreateTempletHeterogeneity(string fileName, IList<Type> temples);
        Stream CreateTempletHeterogeneity(IList<Type> temples);
        KeyText<IList<IList>> ImportHeterogeneity(string fileName, IList<Type> temples);
        KeyText<IList<IList>> ImportHeterogeneity(Stream stream, IList<Type> temples);
        KeyText<bool> ExportHeterogeneity(string fileName, IList<IList> values);
        Stream ExportHeterogeneity(IList<IList> values);
        /// <summary>
        /// FindTList picks the list for type T out of a heterogeneity result, or gives null when
        /// none is present.
        /// </summary>
        IList<T> FindTList<T>(IList<IList> values);
    }
}
