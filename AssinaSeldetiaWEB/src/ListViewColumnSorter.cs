namespace AssinaSeldetiaWEB
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.Windows.Forms;

	/// <summary>
	/// Compares two rows of the list on SortColumn, as text or, for LCDate, as the
	/// "dd/MM/yyyy" dates the list shows. SortOrder.None leaves the rows as they are.
	/// </summary>
	public class ListViewColumnSorter : IComparer
	{
		public enum ColumnDataType { LCString, LCDate }

		private int _sortColumn = 0;
		private SortOrder _order = SortOrder.None;
		private ColumnDataType _sortDataType = ColumnDataType.LCString;

		public int SortColumn
		{
			get { return _sortColumn; }
			set { _sortColumn = value; }
		}

		public SortOrder Order
		{
			get { return _order; }
			set { _order = value; }
		}

		public ColumnDataType SortDataType
		{
			get { return _sortDataType; }
			set { _sortDataType = value; }
		}

		public int Compare(object x, object y)
		{
			string textoX = ((ListViewItem)x).SubItems[_sortColumn].Text;
			string textoY = ((ListViewItem)y).SubItems[_sortColumn].Text;
			int resultado;

			DateTime dataX, dataY;
			if (_sortDataType == ColumnDataType.LCDate
				&& DateTime.TryParse(textoX, new CultureInfo("pt-BR"), DateTimeStyles.None, out dataX)
				&& DateTime.TryParse(textoY, new CultureInfo("pt-BR"), DateTimeStyles.None, out dataY))
			{
				resultado = DateTime.Compare(dataX, dataY);
			}
			else
			{
				resultado = string.Compare(textoX, textoY, StringComparison.CurrentCultureIgnoreCase);
			}

			if (_order == SortOrder.Ascending) return resultado;
			if (_order == SortOrder.Descending) return -resultado;
			return 0;
		}
	}
}
