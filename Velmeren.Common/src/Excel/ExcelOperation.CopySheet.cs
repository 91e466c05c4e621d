/*
 * Copies, names and deletes worksheets, addressed by 1-based index or by name. The CopySheetFirst
 * and CopySheetLast overloads choose the first or last sheet as the anchor and pass it to
 * CopySheet. CopySheet hands the source and anchor sheets to copySheet, which places the copy
 * before or after the anchor, works out the copy's index, then renames and optionally selects it.
 * Sheets fetched here are added to a ComStack scoped to the call.
 */
using System;
using System.Reflection;

namespace Velmeren.Common.Excel
{
	public partial class ExcelOperation : IDisposable
	{
		public void CopySheet(string name1, string name2, string copyName, bool after, bool selected = true)
		{
			using (ComStack c = new ComStack())
			{
				copySheet(c.Add(excelSheets[name1]), c.Add(excelSheets[name2]), copyName, after, selected);
			}
		}

		/// <summary>
		/// Uses the active sheet as the source and inserts the copy before sheet 1.
		/// </summary>
		public void CopySheetFirst(string copyName, bool selected = true)
		{
			CopySheet(ActiveSheetIndex, 1, copyName, false, selected);
		}
		public void CopySheetFirst(int index, string copyName, bool selected = true)
		{
			CopySheet(index, 1, copyName, false, selected);
		}

		public void CopySheetFirst(string name, string copyName, bool selected = true)
		{
			CopySheet(name, GetFirstSheetName(), copyName, false, selected);
		}

		public void CopySheetLast(string copyName, bool selected = true)
		{
			CopySheet(ActiveSheetIndex, GetSheetsCount(), copyName, true, selected);
		}
		public void CopySheetLast(int index, string copyName, bool selected = true)
		{
			CopySheet(index, GetSheetsCount(), copyName, true, selected);
		}
		public void CopySheetLast(string name, string copyName, bool selected = true)
		{
			CopySheet(name, GetLastSheetName(), copyName, true, selected);
		}

		private void copySheet(dynamic sheet1, dynamic sheet2, string copyName, bool after, bool selected = true)
		{
			int index = 0;
			if (after) { sheet1.Copy(Type.Missing, sheet2); index++; }
			else { sheet1.Copy(sheet2, Type.Missing); index--; }
			// Index is read after Copy, so the anchor's new position is used. If the anchor is at
			// 3 and the copy goes before it, the anchor moves to 4 and index is 4-1=3. If the copy
			// goes after it, the anchor stays at 3 and index is 3+1=4.
			index += ((IConvertible)sheet2.Index).ToInt32(null);

			if (!string.IsNullOrEmpty(copyName))
				SetSheetName(index, copyName);

			if (selected) SelectSheet(index, true);
		}

		public string GetSheetName()
		{
			return excelSheet.Name;
		}

		public string GetSheetName(int index)
		{
			return excelSheets[index].Name;
		}

		public string GetFirstSheetName()
		{
			return GetSheetName(1);
		}

		public string GetLastSheetName()
		{
			return GetSheetName(GetSheetsCount());
		}

		public void SetSheetName(string name)
		{
			excelSheet.Name = name;
		}

		public void SetSheetName(int index, string name)
		{
			excelSheets[index].Name = name;
		}

		public void DeleteSheet()
		{
			excelSheet.Delete();
			// setWorkSheet runs after the delete because the sheet excelSheet referred to no
			// longer exists.
			setWorkSheet();
		}

		public void DeleteSheet(int index)
		{
			using (ComStack c = new ComStack())
			{
				c.Add(excelSheets[index]).Delete();
				setWorkSheet();
			}
		}

		public void DeleteSheet(string name)
		{
			using (ComStack c = new ComStack())
			{
				c.Add(excelSheets[name]).Delete();
				setWorkSheet();
			}
		}
	}
}
