// Stand-in for DevExpress.Spreadsheet.DocumentFormat: the file formats a workbook loads.
namespace DevExpress.Spreadsheet {
	public enum DocumentFormat { Undefined, Xlsx, Xls, Csv }
}
