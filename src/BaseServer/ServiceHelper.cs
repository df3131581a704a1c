/*
 * Runs one service of type T as a console process. A start failure is written to standard error
 * and returns exit code 1. Otherwise it blocks until Ctrl+C, stops the service and returns 0.
 */
namespace Pegasus.Backend.Services.BaseServer
{
	using System;
	using System.Threading;

	public class ServiceHelper
	{
		public int RunService<T>() where T : BaseService, new()
		{
			var service = new T();
			try
			{
				service.Start();
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex);
				return 1;
			}

			var cancelled = new ManualResetEventSlim();
			Console.CancelKeyPress += (sender, e) =>
			{
				// Cancelling the default termination keeps the process alive so Stop still runs
				// after the wait ends.
				e.Cancel = true;
				cancelled.Set();
			};
			cancelled.Wait();
			service.Stop();
			return 0;
		}
	}
}
