namespace Pegasus.Backend.Services.DataServer.Tests
{
	using System;

	using MySqlConnector;

	using Xunit;

	public class DataServerTests
	{
		[Fact]
		public void StartSeedsTheDefaultDyesOnce()
		{
			Sql("drop table if exists dye");
			for (int i = 0; i < 2; i++)
			{
				var service = new MainService();
				service.Start();
				service.Stop();
				Assert.Equal(11L, Sql("select count(*) from dye"));
			}

			Assert.Equal("μM", Sql("select Unit from dye where Name = @name", "Cy5"));
		}

		private static object Sql(string sql, string name = null)
		{
			using (var connection = new MySqlConnection(
					   Environment.GetEnvironmentVariable("PEGASUS_MARIADB")
					   ?? "Server=localhost;Database=pegasus;User ID=pegasus;Password=pegasus"))
			using (var command = new MySqlCommand(sql, connection))
			{
				connection.Open();
				command.Parameters.AddWithValue("@name", name);
				return command.ExecuteScalar();
			}
		}
	}
}
