namespace Ixronor.Domains.Sdk.ManageDomain
{
	/// <summary>
	/// Argument of CsvParser.FileCompleted: the final totals of the import, and its log.
	/// </summary>
	public class FileCompletedEventArgs : RowCompletedEventArgs
	{
		private readonly string logPath;

		/// <summary>
		/// Initialize a new instance of the FileCompletedEventArgs class.
		/// </summary>
		/// <param name="logPath">Path of the import's log file</param>
		/// <param name="total">Total rows</param>
		/// <param name="skipped">Total skipped rows</param>
		/// <param name="errors">Total error rows</param>
		public FileCompletedEventArgs(string logPath, int total, int skipped, int errors)
			: base(total, skipped, errors)
		{
			this.logPath = logPath;
		}

		public string LogPath
		{
			get { return logPath; }
		}
	}
}
