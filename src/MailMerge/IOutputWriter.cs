/*
 * Declares members that set column widths, write a row that may be bold, and end a document.
 */
namespace Branevik.Util
{
	public interface IOutputWriter
	{
		void InitDocument(int[] columnWidths);
		void WriteRow(string[] items, bool isBold);
		void EndDocument();
	}
}
