/*
 * Command-line example: Employee maps to a sheet named 员工 with one titled column per property, two
 * employees are exported to the xlsx path given as the only argument, and that file is imported
 * back and printed row by row. The 在职 column is written and read as 是 or 否 instead of True or
 * False.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Excel;
using TorsaRen.Extend;
using TorsaRen.ExcelImportExport.ByAspose;

namespace TorsaRen.ExcelImportExport.Example
{
    /// <summary>
    /// 示例实体：一个Sheet，每个属性一列
    /// </summary>
    [ExcelSheet(Name = "员工")]
    public class Employee
    {
        [ExcelColumn(Title = "姓名")]
        public string Name { get; set; }

        [ExcelColumn(Title = "年龄")]
        public int Age { get; set; }

        [ExcelColumn(Title = "工资")]
        public decimal Salary { get; set; }

        [ExcelColumnBoolean(Title = "在职", TrueString = "是", FalseString = "否")]
        public bool Active { get; set; }

        [ExcelColumn(Title = "入职时间")]
        public DateTime HireDate { get; set; }
    }

    /// <summary>
    /// 示例：导出几条数据到命令行指定的xlsx文件，再导入并打印
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly one argument is required; otherwise usage is printed and 1 is returned.
            if (args.Length != 1)
            {
                Console.WriteLine("用法: Example <文件.xlsx>");
                return 1;
            }
            IExcelImportExport excel = new ExcelImportExportImpl();
            List<Employee> employees = new List<Employee>
            {
                new Employee { Name = "张三", Age = 30, Salary = 8500.5m, Active = true, HireDate = new DateTime(2020, 3, 1, 9, 0, 0) },
                new Employee { Name = "李四", Age = 45, Salary = 12000m, Active = false, HireDate = new DateTime(2011, 7, 15, 13, 30, 15) }
            };
            // Key holds the bool result and Text the accompanying message.
            KeyText<bool> exported = excel.ExportPlane(args[0], employees);
            Console.WriteLine("导出 " + args[0] + ": " + exported.Key + " " + exported.Text);

            KeyText<IList<Employee>> imported = excel.ImportPlane<Employee>(args[0]);
            Console.WriteLine("导入 " + imported.Key.Count + " 条 " + imported.Text);
            foreach (Employee employee in imported.Key)
            {
                Console.WriteLine(employee.Name + " | " + employee.Age + " | " + employee.Salary + " | "
                    + (employee.Active ? "在职" : "离职") + " | " + employee.HireDate.ToString(ExcelConst.DateTimeStyle));
            }
            // The exit code reflects the export only; conversion problems from the import appear
            // only in the printed text.
            return exported.Key ? 0 : 1;
        }
    }
}
