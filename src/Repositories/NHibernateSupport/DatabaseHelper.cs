/*
 * Builds an NHibernate configuration for MariaDB using the MySQL 5.7 dialect and the
 * MySqlConnector driver. It wraps that configuration in a SessionFactoryBuilder so mappings can be
 * added before the factory is built.
 */
namespace Pegasus.Backend.Core.Repositories.NHibernateSupport
{
	using NHibernate.Cfg;
	using NHibernate.Dialect;
	using NHibernate.Driver.MySqlConnector;

	public static class DatabaseHelper
	{
		public static SessionFactoryBuilder SelectAndSetupDefaultMariaDB()
		{
			var configuration = new Configuration();
			configuration.DataBaseIntegration(db =>
			{
				db.Dialect<MySQL57Dialect>();
				db.Driver<MySqlConnectorDriver>();
				// PEGASUS_MARIADB wins when set. The fallback is the same local connection string
				// the tests' Sql helper uses, so both reach one database.
				db.ConnectionString = System.Environment.GetEnvironmentVariable("PEGASUS_MARIADB")
									  ?? "Server=localhost;Database=pegasus;User ID=pegasus;Password=pegasus";
			});
			return new SessionFactoryBuilder(configuration);
		}
	}
}
