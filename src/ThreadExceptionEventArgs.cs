using System;

namespace Ixronor.Domains.Sdk.ManageDomain
{
	/// <summary>
	/// Argument of WorkerThread.ThreadException: the failure of a worker thread, and for a bulk
	/// operation the action that failed.
	/// </summary>
	public class ThreadExceptionEventArgs : EventArgs
	{
		private readonly ExceptionDetail exception;
		private readonly BulkAction action;

		public ThreadExceptionEventArgs(ExceptionDetail exception)
			: this(exception, BulkAction.None)
		{
		}

		public ThreadExceptionEventArgs(ExceptionDetail exception, BulkAction action)
		{
			this.exception = exception;
			this.action = action;
		}

		public ExceptionDetail Exception
		{
			get { return exception; }
		}

		public BulkAction Action
		{
			get { return action; }
		}
	}
}
