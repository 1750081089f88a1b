/*
 * Renders every row of a print-log DataTable as one HTML table row, taking the ten fields in
 * Columns order under the captions in Headers, and then appends a summary line. Cell values and
 * the currency are HTML-encoded, while the headers are written as they stand.
 */
using System;
using System.Data;
using System.Net;
using System.Text;

namespace ReportBuilder
{
	/// <summary>
	/// Builds the HTML report of the print jobs held in a table of the print log.
	/// </summary>
	public class HtmlReport
	{
		/// <summary>
		/// Columns and Headers pair by index, so any change to one needs the same change at the
		/// same position in the other.
		/// </summary>
		private static readonly string[] Columns = { "Submitted", "PrinterName", "UserName",
			"MachineName", "Document", "TotalPages", "Copies", "JobCost", "Denied", "DenialReason" };
		private static readonly string[] Headers = { "Submitted", "Printer", "User",
			"Machine", "Document", "Pages", "Copies", "Cost", "Denied", "Reason" };

		public static string Build(DataTable PrintLog, string Currency)
		{
			StringBuilder SB = new StringBuilder();
			SB.Append("<html><head><title>Printer Peer Report</title></head><body>");
			SB.Append("<h2>Printer Peer Report</h2>");
			SB.Append("<p>The print jobs status at the time of generation (" +
				WebUtility.HtmlEncode(DateTime.Now.ToString()) + ").</p>");
			SB.Append("<table border=\"1\"><tr>");
			foreach (string h in Headers)
			{
				SB.Append("<th>" + h + "</th>");
			}
			SB.Append("</tr>");

			int Pages = 0;
			double Cost = 0;
			foreach (DataRow dr in PrintLog.Rows)
			{
				SB.Append("<tr>");
				foreach (string c in Columns)
				{
					SB.Append("<td>" + WebUtility.HtmlEncode(Convert.ToString(dr[c])) + "</td>");
				}
				SB.Append("</tr>");
				// Denied jobs are listed and counted in Jobs but add no pages or cost. Pages count
				// every copy, so 3 pages with 2 copies adds 6. A DBNull in any of these four
				// fields makes Convert throw.
				if (!Convert.ToBoolean(dr["Denied"]))
				{
					Pages += Convert.ToInt32(dr["TotalPages"]) * Convert.ToInt32(dr["Copies"]);
					Cost += Convert.ToDouble(dr["JobCost"]);
				}
			}
			SB.Append("</table>");
			SB.Append("<p>Jobs: " + PrintLog.Rows.Count + ". Pages printed: " + Pages +
				". Total cost: " + WebUtility.HtmlEncode(Currency) + " " + Cost + ".</p>");
			SB.Append("</body></html>");
			return SB.ToString();
		}
	}
}
