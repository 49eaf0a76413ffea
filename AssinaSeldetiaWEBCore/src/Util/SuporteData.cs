using System;

namespace AssinaSeldetiaWEBCore.Util
{
	/// <summary>
	/// The range the document list starts with: the current month.
	/// </summary>
	public static class SuporteData
	{
		public static DateTime GetStartOfCurrentMonth()
		{
			return new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
		}

		public static DateTime GetEndOfCurrentMonth()
		{
			return GetStartOfCurrentMonth().AddMonths(1).AddDays(-1);
		}
	}
}
