/*
 * Fluent wrapper that builds an NHibernate session factory. AddMappings collects mapping classes
 * into one ModelMapper and can be chained. Build compiles everything collected so far into the
 * configuration, brings the database schema up to date, and then creates the factory, so every
 * mapping must be added before Build.
 */
namespace Pegasus.Backend.Core.Repositories.NHibernateSupport
{
	using System;
	using System.Collections.Generic;

	using NHibernate;
	using NHibernate.Cfg;
	using NHibernate.Mapping.ByCode;
	using NHibernate.Tool.hbm2ddl;

	public class SessionFactoryBuilder
	{
		private readonly Configuration _configuration;

		private readonly ModelMapper _mapper = new ModelMapper();

		public SessionFactoryBuilder(Configuration configuration)
		{
			this._configuration = configuration;
		}

		public SessionFactoryBuilder AddMappings(IEnumerable<Type> mappings)
		{
			this._mapper.AddMappings(mappings);
			return this;
		}

		public ISessionFactory Build()
		{
			this._configuration.AddMapping(this._mapper.CompileMappingForAllExplicitlyAddedEntities());
			// The first argument false keeps the DDL script off the console, and true applies it
			// to the database. A dropped table is therefore recreated on the next build.
			new SchemaUpdate(this._configuration).Execute(false, true);
			return this._configuration.BuildSessionFactory();
		}
	}
}
