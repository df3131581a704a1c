/*
 * Integration tests that run the service against a real MariaDB instance, reached through the same
 * environment variable as DatabaseHelper. The Sql helper opens a fresh connection per call and
 * returns the first column of the first row.
 */
namespace Pegasus.Backend.Services.DataServer.Tests
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using MassTransit;

	using Microsoft.Extensions.Logging;

	using MySqlConnector;

	using Pegasus.Backend.Core.Repositories;
	using Pegasus.Backend.Core.Repositories.NHibernateSupport;
	using Pegasus.Backend.Engines.DataEngine;

	using Unity;

	using Xunit;

	public class DataServerTests
	{
		[Fact]
		public void StartSeedsTheDefaultDyesOnce()
		{
			// Starting from no table forces the schema update to recreate "dye" on the first
			// start.
			Sql("drop table if exists dye");
			for (int i = 0; i < 2; i++)
			{
				var service = new MainService();
				service.Start();
				service.Stop();
				// Checking after each of two runs proves the second start adds no rows: 11 stays
				// 11, not 22. COUNT(*) comes back as a long, hence 11L.
				Assert.Equal(11L, Sql("select count(*) from dye"));
			}

			Assert.Equal("μM", Sql("select Unit from dye where Name = @name", "Cy5"));
		}

		[Fact]
		public async Task FailedSeedingIsLoggedAndTheServerStillRuns()
		{
			var seeded = new MainService();
			seeded.Start();
			seeded.Stop();
			// Removing one seeded row makes the next start log a seeding failure instead of
			// throwing.
			Sql("delete from dye where Name = @name", "Alexa Fluor 555");
			var service = new RecordingService();
			service.Start();
			Assert.Contains(service.Messages, m => m.StartsWith("InitializeDyeData failed"));
			// Publishing afterwards shows the bus still started despite the failed seeding.
			await service.Bus.Publish(new Dye());
			Assert.Contains("Published Dye", service.Messages);
			Assert.IsType<GenericRepositorySupportedByNHibernate<Dye>>(service.Container.Resolve<IRepository<Dye>>());
			service.Stop();
		}

		private static object Sql(string sql, string name = null)
		{
			using (var connection = new MySqlConnection(
					   Environment.GetEnvironmentVariable("PEGASUS_MARIADB")
					   ?? "Server=localhost;Database=pegasus;User ID=pegasus;Password=pegasus"))
			using (var command = new MySqlCommand(sql, connection))
			{
				connection.Open();
				// @name is bound even when name is null; queries without the parameter ignore it.
				command.Parameters.AddWithValue("@name", name);
				return command.ExecuteScalar();
			}
		}

		/// <summary>
		/// Service whose logger records every formatted message in Messages. It swaps itself in
		/// after the base constructor and before Start, so the container registers it too, and
		/// IsEnabled returning true means messages of every level are kept.
		/// </summary>
		private class RecordingService : MainService, ILogger
		{
			public readonly List<string> Messages = new List<string>();

			public RecordingService()
			{
				this._logger = this;
			}

			public IBusControl Bus => this._bus;

			public IUnityContainer Container => this._container;

			public IDisposable BeginScope<TState>(TState state) => null;

			public bool IsEnabled(LogLevel logLevel) => true;

			public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
			{
				this.Messages.Add(formatter(state, exception));
			}
		}
	}
}
