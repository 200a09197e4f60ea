using System;

namespace Ixronor.Domains.Sdk.ManageDomain
{
	/// <summary>
	/// Subclass of EventArgs which serves to be the argument for our events.
	/// This is required by .NET for custom event arguments.
	/// </summary>
	public class RowCompletedEventArgs : EventArgs
	{
		/// <summary>
		/// These are cumulative counts reported after each row is finished.
		/// </summary>
		private readonly int total;
		private readonly int skipped;
		private readonly int errors;

		/// <summary>
		/// Initialize a new instance of the RowCompletedEventArgs class.
		/// </summary>
		/// <param name="total">Total rows</param>
		/// <param name="skipped">Total skipped rows</param>
		/// <param name="errors">Total error rows</param>
		public RowCompletedEventArgs(int total, int skipped, int errors)
		{
			this.total = total;
			this.skipped = skipped;
			this.errors = errors;
		}

		public int Total
		{
			get { return total; }
		}

		public int Skipped
		{
			get { return skipped; }
		}

		public int Errors
		{
			get { return errors; }
		}
	}
}
