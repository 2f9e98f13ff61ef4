// Stand-in for ExcelLibrary.SpreadSheet (Workbook, Worksheet, Cell), written from the program's calls
// (ExportStatusDialog.ExportExcelFile). Save writes an Excel 97-2003 .xls through NPOI (HSSF).
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ExcelLibrary.SpreadSheet
{
	public class Cell
	{
		internal readonly object Value;
		internal readonly string Format;

		public Cell(object value)
		{
			Value = value;
		}

		/// <summary>format is an Excel number format such as "mm/dd/yy hh:mm:ss".</summary>
		public Cell(object value, string format) : this(value)
		{
			Format = format;
		}
	}

	public class CellCollection
	{
		internal readonly SortedDictionary<int, SortedDictionary<int, Cell>> m_Rows = new SortedDictionary<int, SortedDictionary<int, Cell>>();

		public Cell this[int row, int col]
		{
			set
			{
				if (!m_Rows.ContainsKey(row))
					m_Rows[row] = new SortedDictionary<int, Cell>();
				m_Rows[row][col] = value;
			}
		}
	}

	public class Worksheet
	{
		internal readonly string Name;

		public Worksheet(string name)
		{
			Name = name;
		}

		public CellCollection Cells { get; } = new CellCollection();
	}

	public class Workbook
	{
		public List<Worksheet> Worksheets { get; } = new List<Worksheet>();

		/// <summary>Strings are written as text, dates and doubles as numbers, in their format where one was given.</summary>
		public void Save(string fileName)
		{
			HSSFWorkbook wb = new HSSFWorkbook();
			Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
			foreach (Worksheet ws in Worksheets)
			{
				ISheet sheet = wb.CreateSheet(ws.Name);
				foreach (KeyValuePair<int, SortedDictionary<int, Cell>> r in ws.Cells.m_Rows)
				{
					IRow row = sheet.CreateRow(r.Key);
					foreach (KeyValuePair<int, Cell> c in r.Value)
					{
						ICell cell = row.CreateCell(c.Key);
						object v = c.Value.Value;
						if (v is DateTime)
							cell.SetCellValue((DateTime)v);
						else if (v is double)
							cell.SetCellValue((double)v);
						else
							cell.SetCellValue((string)v);
						if (c.Value.Format != null)
						{
							ICellStyle style;
							if (!styles.TryGetValue(c.Value.Format, out style))
							{
								styles[c.Value.Format] = style = wb.CreateCellStyle();
								style.DataFormat = wb.CreateDataFormat().GetFormat(c.Value.Format);
							}
							cell.CellStyle = style;
						}
					}
				}
			}
			using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				wb.Write(fs);
		}
	}
}
