/*
 * xUnit tests for the Aspose-based Excel import and export, reading the produced files back with
 * ClosedXML as an independent check. Order covers every conversion kind: int, string, decimal,
 * booleans with and without custom text, DateTime, nullable DateTime and long, and one unmapped
 * property; Customer has no sheet attribute, and OtherOrder reuses Order's sheet name. Each test
 * instance gets its own temporary directory, deleted in Dispose, and entities are compared by
 * joining all property values, so a round trip must keep every property exactly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Aspose.Cells;
using ClosedXML.Excel;
using TorsaRen.Excel;
using TorsaRen.ExcelImportExport.ByAspose;
using TorsaRen.Extend;
using Xunit;

namespace TorsaRen.ExcelImportExport.Tests
{
    [ExcelSheet(Name = "订单")]
    public class Order
    {
        [ExcelColumn(Title = "编号")]
        public int Id { get; set; }
        [ExcelColumn(Title = "名称")]
        public string Name { get; set; }
        [ExcelColumn(Title = "金额")]
        public decimal Amount { get; set; }
        /// <summary>
        /// Written and read as 是 and 否.
        /// </summary>
        [ExcelColumnBoolean(Title = "已付", TrueString = "是", FalseString = "否")]
        public bool Paid { get; set; }
        /// <summary>
        /// No custom strings, so this column uses plain True or False text.
        /// </summary>
        [ExcelColumnBoolean(Title = "加急")]
        public bool Urgent { get; set; }
        [ExcelColumn(Title = "下单时间")]
        public DateTime Created { get; set; }
        /// <summary>
        /// Nullable, so an empty cell must come back as null rather than a default date.
        /// </summary>
        [ExcelColumn(Title = "发货时间")]
        public DateTime? Shipped { get; set; }
        /// <summary>
        /// 12345678901 is beyond Int32, which checks that long values survive the round trip.
        /// </summary>
        [ExcelColumn(Title = "数量")]
        public long? Count { get; set; }
        /// <summary>
        /// No column attribute: never exported or imported, so it stays null on both sides of a
        /// comparison.
        /// </summary>
        public string NotAColumn { get; set; }
    }

    public class Customer
    {
        [ExcelColumn(Title = "客户")]
        public string Name { get; set; }
        [ExcelColumn(Title = "积分")]
        public double Points { get; set; }
    }

    /// <summary>
    /// Shares the sheet name 订单 with Order, to trigger the duplicate-name check.
    /// </summary>
    [ExcelSheet(Name = "订单")]
    public class OtherOrder
    {
        [ExcelColumn(Title = "编号")]
        public int Id { get; set; }
    }

    public class ExcelImportExportTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test, so every test has its own directory.
        /// </summary>
        readonly string dir = Directory.CreateTempSubdirectory("torsaren-test-").FullName;
        readonly ExcelImportExportImpl excel = new ExcelImportExportImpl();

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        string File(string name)
        {
            return Path.Combine(dir, name);
        }

        static string Show(object item)
        {
            // Joins every public property value with |, so Customer 赵六 with 3 points shows as
            // "赵六|3".
            return string.Join("|", item.GetType().GetProperties().Select(p => p.GetValue(item)));
        }

        static void AssertSame<T>(IEnumerable<T> expected, IEnumerable<T> actual)
        {
            // Equal rendered sequences mean the same count, order and values.
            Assert.Equal(expected.Select(i => Show(i)), actual.Select(i => Show(i)));
        }

        static List<Order> Orders()
        {
            // Edge values: a decimal 0.1, a long above Int32, the last second of 1999, and null
            // nullable fields in the second order.
            return new List<Order>
            {
                new Order { Id = 1, Name = "键盘", Amount = 199.5m, Paid = true, Urgent = false,
                    Created = new DateTime(2024, 1, 2, 3, 4, 5), Shipped = new DateTime(2024, 1, 3, 10, 20, 30), Count = 12345678901 },
                new Order { Id = 2, Name = "鼠标", Amount = 0.1m, Paid = false, Urgent = true,
                    Created = new DateTime(1999, 12, 31, 23, 59, 59), Shipped = null, Count = null }
            };
        }

        static List<Customer> Customers()
        {
            return new List<Customer> { new Customer { Name = "王五", Points = 12.25 } };
        }

        [Fact]
        public void TemplatesHaveTitlesInRowOneAndRefuseARepeatedSheetName()
        {
            Assert.True(excel.CreateTempletPlane<Order>(File("plane.xlsx")).Key);
            // Two types give two sheets, named by ExcelSheetAttribute or by the class name.
            KeyText<bool> both = excel.CreateTempletHeterogeneity(File("two.xlsx"), new List<Type> { typeof(Order), typeof(Customer) });
            Assert.True(both.Key, both.Text);

            using (XLWorkbook book = new XLWorkbook(File("two.xlsx")))
            {
                Assert.Equal(new[] { "订单", "Customer" }, book.Worksheets.Select(s => s.Name));
                // Titles come in property order, and NotAColumn is absent.
                Assert.Equal(new[] { "编号", "名称", "金额", "已付", "加急", "下单时间", "发货时间", "数量" },
                    book.Worksheet("订单").Row(1).CellsUsed().Select(c => c.GetString()));
                // A template contains the title row only.
                Assert.Equal(1, book.Worksheet("订单").LastRowUsed().RowNumber());
            }
            // The Stream overload returns a stream that opens directly as a workbook.
            using (XLWorkbook book = new XLWorkbook(excel.CreateTempletPlane<Customer>()))
            {
                Assert.Equal("积分", book.Worksheet("Customer").Cell(1, 2).GetString());
            }

            // A repeated sheet name fails before any file is written, and importing with the same
            // two types is refused too, giving a null Key.
            KeyText<bool> repeated = excel.CreateTempletHeterogeneity(File("bad.xlsx"), new List<Type> { typeof(Order), typeof(OtherOrder) });
            Assert.False(repeated.Key);
            Assert.Equal("不支持重复的Sheet名：订单", repeated.Text);
            Assert.False(System.IO.File.Exists(File("bad.xlsx")));
            Assert.Null(excel.ImportHeterogeneity(File("two.xlsx"), new List<Type> { typeof(Order), typeof(OtherOrder) }).Key);
        }

        [Fact]
        public void PlaneExportImportsBackTheSameItems()
        {
            Assert.True(excel.ExportPlane(File("plane.xlsx"), Orders()).Key);
            KeyText<IList<Order>> imported = excel.ImportPlane<Order>(File("plane.xlsx"));
            // Null Text means no conversion messages; the heterogeneity import reports the same
            // case as an empty string instead.
            Assert.Null(imported.Text);
            AssertSame(Orders(), imported.Key);

            using (XLWorkbook book = new XLWorkbook(File("plane.xlsx")))
            {
                IXLWorksheet sheet = book.Worksheet("订单");
                // Row 2 is the first data row; column 4 holds Paid, written as 是.
                Assert.Equal("是", sheet.Cell(2, 4).GetString());
                // Dates show as yyyy-MM-dd HH:mm:ss in the cell's display.
                Assert.Equal("2024-01-02 03:04:05", sheet.Cell(2, 6).GetFormattedString());
            }
        }

        [Fact]
        public void MultilayerExportImportsBackEverySheet()
        {
            // Sheets with two, one and zero orders; the empty sheet must still come back under its
            // name.
            List<SheetData<Order>> sheets = new List<SheetData<Order>>
            {
                new SheetData<Order> { SheetName = "一月", Data = Orders() },
                new SheetData<Order> { SheetName = "二月", Data = Orders().Take(1).ToList() },
                new SheetData<Order> { SheetName = "三月", Data = new List<Order>() }
            };
            Assert.True(excel.ExportMultilayer(File("multi.xlsx"), sheets).Key);

            IList<SheetData<Order>> imported = excel.ImportMultilayer<Order>(File("multi.xlsx")).Key;
            // Sheet names return in their original order.
            Assert.Equal(new[] { "一月", "二月", "三月" }, imported.Select(s => s.SheetName));
            for (int i = 0; i < sheets.Count; i++)
            {
                AssertSame(sheets[i].Data, imported[i].Data);
            }
        }

        [Fact]
        public void MultilayerImportSkipsSheetsWithoutAHeader()
        {
            // The first array row becomes the title row, so this sheet's header starts with a
            // blank cell.
            string[,] noHeader = { { "", "x" }, { "1", "2" } };
            new BindToExcelImpl().ArrayToExcel(noHeader, "无表头", File("noheader.xlsx"));
            // Reopened with Aspose to add an empty sheet, then saved over the same file; the
            // import must skip both sheets and return an empty list.
            Workbook book = new Workbook(File("noheader.xlsx"));
            book.Worksheets.Add("空");
            book.Save(File("noheader.xlsx"));

            KeyText<IList<SheetData<Order>>> imported = excel.ImportMultilayer<Order>(File("noheader.xlsx"));
            Assert.Empty(imported.Key);
        }

        [Fact]
        public void HeterogeneityExportImportsBackEachTypesList()
        {
            IList<IList> lists = new List<IList> { Orders(), Customers() };
            Assert.True(excel.ExportHeterogeneity(File("mixed.xlsx"), lists).Key);

            KeyText<IList<IList>> imported = excel.ImportHeterogeneity(File("mixed.xlsx"), new List<Type> { typeof(Order), typeof(Customer) });
            // Text is empty, not null, when every sheet converts.
            Assert.Equal("", imported.Text);
            AssertSame(Orders(), excel.FindTList<Order>(imported.Key));
            AssertSame(Customers(), excel.FindTList<Customer>(imported.Key));
            // A type that was not imported gives null.
            Assert.Null(excel.FindTList<OtherOrder>(imported.Key));

            excel.ExportPlane(File("plane.xlsx"), Orders());
            // A plane file has only the 订单 sheet: orders still import, and the missing Customer
            // sheet is named in Text instead of failing the whole call.
            KeyText<IList<IList>> missingSheet = excel.ImportHeterogeneity(File("plane.xlsx"), new List<Type> { typeof(Order), typeof(Customer) });
            AssertSame(Orders(), excel.FindTList<Order>(missingSheet.Key));
            Assert.StartsWith("Sheet[Customer]无法读取：", missingSheet.Text);
        }

        [Fact]
        public void StreamImportsReadWhatFileImportsRead()
        {
            IList<IList> lists = new List<IList> { Orders(), Customers() };
            List<Type> types = new List<Type> { typeof(Order), typeof(Customer) };
            List<SheetData<Order>> sheets = new List<SheetData<Order>> { new SheetData<Order> { SheetName = "一月", Data = Orders() } };
            excel.ExportPlane(File("plane.xlsx"), Orders());
            excel.ExportMultilayer(File("multi.xlsx"), sheets);
            excel.ExportHeterogeneity(File("mixed.xlsx"), lists);

            // Each stream import reads the matching stream export and must give the same entities
            // as the file import.
            AssertSame(excel.ImportPlane<Order>(File("plane.xlsx")).Key, excel.ImportPlane<Order>(excel.ExportPlane(Orders())).Key);
            AssertSame(excel.ImportMultilayer<Order>(File("multi.xlsx")).Key.Single().Data,
                excel.ImportMultilayer<Order>(excel.ExportMultilayer(sheets)).Key.Single().Data);
            IList<IList> fromStream = excel.ImportHeterogeneity(excel.ExportHeterogeneity(lists), types).Key;
            IList<IList> fromFile = excel.ImportHeterogeneity(File("mixed.xlsx"), types).Key;
            AssertSame(excel.FindTList<Order>(fromFile), excel.FindTList<Order>(fromStream));
            AssertSame(excel.FindTList<Customer>(fromFile), excel.FindTList<Customer>(fromStream));
            // Guards against both sides being empty and comparing equal trivially.
            Assert.NotEmpty(excel.FindTList<Customer>(fromStream));
        }

        [Fact]
        public void ACellThatCannotBeConvertedIsNamedInTheMessage()
        {
            // The first row holds the titles; 很多 cannot become a double.
            string[,] data = { { "客户", "积分" }, { "王五", "很多" }, { "赵六", "3" } };
            new BindToExcelImpl().ArrayToExcel(data, "Customer", File("bad.xlsx"));

            KeyText<IList<Customer>> imported = excel.ImportPlane<Customer>(File("bad.xlsx"));
            // Row 2 because the failing value sits at data index 0, plus 2.
            Assert.Equal("Sheet[Customer]第2行[积分]列的值[很多]无法转换；", imported.Text);
            // The failed cell leaves Points at 0 but the row is still imported, and the next row
            // converts normally.
            Assert.Equal(new[] { "王五|0", "赵六|3" }, imported.Key.Select(c => Show(c)));
        }

        [Fact]
        public void MissingFilesAndSheetsAreReported()
        {
            ExcelAccess_Aspose access = new ExcelAccess_Aspose();
            // A missing file gives a null Key and an error text rather than an exception.
            Assert.Null(access.TryListExcelSheets(File("none.xlsx")).Key);
            Assert.NotEmpty(access.TryListExcelSheets(File("none.xlsx")).Text);
            KeyText<IList<Order>> missingFile = excel.ImportPlane<Order>(File("none.xlsx"));
            Assert.Null(missingFile.Key);
            Assert.NotEmpty(missingFile.Text);

            excel.ExportPlane(File("plane.xlsx"), Orders());
            // An unknown sheet name is reported the same way.
            KeyText<DataTable> missingSheet = access.TryLoadExcelData(File("plane.xlsx"), "没有");
            Assert.Null(missingSheet.Key);
            Assert.NotEmpty(missingSheet.Text);
            // TABLE_NAME carries the sheet name.
            Assert.Equal("订单", access.TryListExcelSheets(File("plane.xlsx")).Key.Single().TABLE_NAME);
        }

        [Fact]
        public void DataSetDataTableAndArrayWritersReadBack()
        {
            DataTable people = new DataTable("人员");
            people.Columns.Add("姓名", typeof(string));
            people.Columns.Add("生日", typeof(DateTime));
            people.Columns.Add("年龄", typeof(int));
            people.Rows.Add("甲", new DateTime(1990, 5, 6, 7, 8, 9), 34);
            // DBNull cells are written empty and read back as DBNull.
            people.Rows.Add("乙", DBNull.Value, DBNull.Value);
            DataTable cities = new DataTable("城市");
            cities.Columns.Add("名称", typeof(string));
            cities.Rows.Add("北京");
            DataSet data = new DataSet();
            data.Tables.Add(people);
            data.Tables.Add(cities);
            BindToExcelImpl bind = new BindToExcelImpl();

            Assert.True(bind.DataSetToExcel(data, File("set.xlsx")).Key);
            ExcelAccess_Aspose access = new ExcelAccess_Aspose();
            Assert.Equal(new[] { "人员", "城市" }, access.TryListExcelSheets(File("set.xlsx")).Key.Select(s => s.TABLE_NAME));
            DataTable read = access.TryLoadExcelData(File("set.xlsx"), "人员").Key;
            // The reader returns text: the date formatted as yyyy-MM-dd HH:mm:ss and the integer
            // as "34".
            Assert.Equal(new object[] { "甲", "1990-05-06 07:08:09", "34" }, read.Rows[0].ItemArray);
            Assert.Equal(new object[] { "乙", DBNull.Value, DBNull.Value }, read.Rows[1].ItemArray);
            Assert.Equal("北京", access.TryLoadExcelData(File("set.xlsx"), "城市").Key.Rows[0][0]);

            using (XLWorkbook book = new XLWorkbook(bind.DataTableToExcel(people)))
            {
                // The DataTable's name becomes the sheet name.
                Assert.Equal("人员", book.Worksheet(1).Name);
                Assert.Equal("甲", book.Worksheet(1).Cell(2, 1).GetString());
            }
            using (XLWorkbook book = new XLWorkbook(bind.ArrayToExcel(new string[,] { { "a", "b" }, { "c", null } }, "表")))
            {
                IXLWorksheet sheet = book.Worksheet("表");
                // The null entry writes no cell, so only three cells are used.
                Assert.Equal("a,b,c", string.Join(",", sheet.CellsUsed().Select(c => c.GetString())));
            }
        }

        [Fact]
        public void ExcelOperateStylesLocksProtectsAndValidatesTheSheet()
        {
            // Customers export to two columns and two rows, a title row and one data row, which
            // bounds the rules checked below.
            excel.ExportPlane(File("plane.xlsx"), Customers());
            Workbook workbook = new Workbook(File("plane.xlsx"));
            Worksheet worksheet = workbook.Worksheets[0];
            ExcelOperate.SetStyle(worksheet);
            // Row and range indexes are zero-based: LockRow 1 locks sheet row 2, and LockRange(2,
            // 0, 2, 1) locks A3:B3 but not C3.
            ExcelOperate.LockRow(worksheet, 1);
            ExcelOperate.LockRange(worksheet, 2, 0, 2, 1);
            // Column index 1 is B; the whole-number rule covers the used rows B1:B2 with bounds 1
            // to 100.
            ExcelOperate.SetColumnInt32(worksheet, 1, 1, 100);
            // The decimal rule's upper bound is float.MaxValue.
            ExcelOperate.SetColumnFloat(worksheet, 2);
            ExcelOperate.SetColumnDate(worksheet, 0);
            ExcelOperate.ProtectWork(workbook);
            workbook.Save(File("styled.xlsx"));

            using (XLWorkbook book = new XLWorkbook(File("styled.xlsx")))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                // ProtectWork locks the workbook structure.
                Assert.True(book.LockStructure);
                Assert.False(sheet.ShowGridLines);
                Assert.Equal(XLBorderStyleValues.Thin, sheet.Cell(3, 1).Style.Border.LeftBorder);
                // Borders reach column 256 on row 3, beyond the used cells.
                Assert.Equal(XLBorderStyleValues.Thin, sheet.Cell(3, 256).Style.Border.BottomBorder);
                Assert.True(sheet.Cell(2, 2).Style.Protection.Locked);
                Assert.Equal(XLBorderStyleValues.Thin, sheet.Cell(1, 1).Style.Border.TopBorder);
                Assert.Equal(XLAlignmentVerticalValues.Center, sheet.Cell(1, 2).Style.Alignment.Vertical);
                Assert.True(sheet.Cell(3, 1).Style.Protection.Locked);
                Assert.True(sheet.Cell(3, 2).Style.Protection.Locked);
                Assert.False(sheet.Cell(3, 3).Style.Protection.Locked);
                IXLDataValidation[] validations = sheet.DataValidations.ToArray();
                Assert.Equal(new[] { XLAllowedValues.WholeNumber, XLAllowedValues.Decimal, XLAllowedValues.Date },
                    validations.Select(v => v.AllowedValues));
                Assert.Equal("B1:B2", validations[0].Ranges.Single().RangeAddress.ToString());
                Assert.Equal("请输入整型", validations[0].ErrorMessage);
                Assert.Equal(new[] { "1", "100" }, new[] { validations[0].MinValue, validations[0].MaxValue });
                Assert.Equal(float.MaxValue, float.Parse(validations[1].MaxValue, CultureInfo.InvariantCulture));
            }
        }

        [Fact]
        public void ExcelOperateImplStylesTheTemplateArea()
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets[0];
            // With 3 and 3 the styled area is A1:C4, the title row plus three rows over three
            // columns, as the assertions below show.
            ExcelOperateImpl operate = new ExcelOperateImpl(worksheet, 3, 3);
            // Column index 2 is C, so C4 stays locked while A4 and B4 are open for input.
            operate.LockColumn(2);
            // Locks rows 2 to 3 in columns A to B.
            operate.LockRange(1, 0, 2, 1);
            // Column A with bounds 0 to 9; the rule covers A1:A4.
            operate.SetColumnInt32(0, 0, 9);
            operate.SetColumnFloat(1);
            operate.ProtectWork(workbook);

            using (XLWorkbook book = new XLWorkbook(workbook.SaveToStream()))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                Assert.True(book.LockStructure);
                Assert.Equal(XLBorderStyleValues.Thin, sheet.Cell(1, 3).Style.Border.TopBorder);
                Assert.Equal(XLAlignmentVerticalValues.Center, sheet.Cell(1, 1).Style.Alignment.Vertical);
                Assert.True(sheet.Cell(1, 1).Style.Protection.Locked);
                Assert.True(sheet.Cell(2, 1).Style.Protection.Locked);
                Assert.True(sheet.Cell(3, 2).Style.Protection.Locked);
                Assert.False(sheet.Cell(4, 1).Style.Protection.Locked);
                Assert.False(sheet.Cell(4, 2).Style.Protection.Locked);
                Assert.True(sheet.Cell(4, 3).Style.Protection.Locked);
                // Row 5 lies outside the area: it has no border and keeps the sheet's default
                // locked state.
                Assert.Equal(XLBorderStyleValues.None, sheet.Cell(5, 1).Style.Border.TopBorder);
                Assert.True(sheet.Cell(5, 1).Style.Protection.Locked);
                IXLDataValidation[] validations = sheet.DataValidations.ToArray();
                Assert.Equal("A1:A4", validations[0].Ranges.Single().RangeAddress.ToString());
                Assert.Equal(new[] { "0", "9" }, new[] { validations[0].MinValue, validations[0].MaxValue });
                // The float rule's lower bound is float.MinValue.
                Assert.Equal(float.MinValue, float.Parse(validations[1].MinValue, CultureInfo.InvariantCulture));
            }
        }
    }
}
