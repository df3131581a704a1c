/*
 * MassTransit publish observer that only logs. After a successful publish it logs "Published" plus
 * the message type's short name, so a Dye becomes "Published Dye". On a publish fault it logs an
 * error with the exception message, and before publishing it does nothing.
 */
namespace Pegasus.Common.MessagingExtensions.MassTransit.Filters
{
	using System;
	using System.Threading.Tasks;

	using global::MassTransit;

	using Microsoft.Extensions.Logging;

	public class PublishObserver : IPublishObserver
	{
		private readonly ILogger _logger;

		public PublishObserver(ILogger logger)
		{
			this._logger = logger;
		}

		public Task PrePublish<T>(PublishContext<T> context) where T : class => Task.CompletedTask;

		public Task PostPublish<T>(PublishContext<T> context) where T : class
		{
			this._logger.LogInformation("Published " + typeof(T).Name);
			return Task.CompletedTask;
		}

		public Task PublishFault<T>(PublishContext<T> context, Exception exception) where T : class
		{
			this._logger.LogError("Publishing " + typeof(T).Name + " failed: " + exception.Message);
			return Task.CompletedTask;
		}
	}
}
