/*
 * Base for a hosted service. The constructor gives each instance a console logger. Start runs the
 * overridable RegisterAndRunEngines and then logs, while Stop halts the bus held in _bus. Derived
 * classes must create the bus through ConfigureBusControlWithRetry before calling
 * StartBusControlWithRetry or Stop, because both use _bus without a null check.
 */
namespace Pegasus.Backend.Services.BaseServer
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;

	using MassTransit;

	using Microsoft.Extensions.Logging;

	using Pegasus.Common.MessagingInterfaces;

	using Unity;

	public abstract class BaseService
	{
		protected readonly IUnityContainer _container = new UnityContainer();

		protected ILogger _logger;

		protected IBusControl _bus;

		protected BaseService()
		{
			this._logger = LoggerFactory.Create(b => b.AddConsole()).CreateLogger(this.GetType());
		}

		public abstract string ServiceName { get; }

		/// <summary>
		/// Defaults to 0, so Stop passes a zero timeout unless a derived class sets a value.
		/// </summary>
		public int StopSeconds { get; protected set; }

		public void Start()
		{
			this.RegisterAndRunEngines();
			this._logger.LogInformation(this.ServiceName + " started");
		}

		public void Stop()
		{
			this._bus.Stop(TimeSpan.FromSeconds(this.StopSeconds));
			this._logger.LogInformation(this.ServiceName + " stopped");
		}

		protected virtual void RegisterAndRunEngines()
		{
			// Overrides should call this so the container hands out this service's logger. A
			// logger assigned in a derived constructor replaces the default before Start and is
			// the one registered.
			this._container.RegisterInstance(this._logger);
		}

		protected void ConfigureBusControlWithRetry(IEnumerable<IEngineModule> engines)
		{
			this.WithRetry(() => this._bus = Bus.Factory.CreateUsingInMemory(cfg => { }));
			this._logger.LogInformation("Bus serves " + string.Join(", ", engines.Select(e => e.GetType().Name)));
		}

		protected void StartBusControlWithRetry()
		{
			this.WithRetry(() => this._bus.Start());
		}

		/// <summary>
		/// Runs the action at most three times. Failures on attempts 1 and 2 are logged and
		/// followed by sleeps of 1 s and then 2 s. A failure on attempt 3 escapes because the
		/// exception filter becomes false.
		/// </summary>
		private void WithRetry(Action action)
		{
			for (int attempt = 1; ; attempt++)
			{
				try
				{
					action();
					return;
				}
				catch (Exception ex) when (attempt < 3)
				{
					this._logger.LogWarning("Attempt " + attempt + " failed: " + ex.Message);
					Thread.Sleep(TimeSpan.FromSeconds(attempt));
				}
			}
		}
	}
}
