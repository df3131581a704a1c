/*
 * Engine module for dye data. It reports the assembly holding DyeMapping so its NHibernate
 * mappings can be gathered, and on Initialize it logs through an ILogger resolved from the
 * container. That resolve happens at Initialize rather than in the constructor, so the logger must
 * be registered first, as BaseService.RegisterAndRunEngines does.
 */
namespace Pegasus.Backend.Engines.DataEngine
{
	using System.Collections.Generic;
	using System.Reflection;

	using Microsoft.Extensions.Logging;

	using Pegasus.Backend.Core.Repositories.NHibernateSupport;
	using Pegasus.Common.MessagingInterfaces;

	using Unity;

	public class DataEngineModule : IEngineModule, IHasDatabaseMapping
	{
		private readonly IUnityContainer _container;

		public DataEngineModule(IUnityContainer container)
		{
			this._container = container;
		}

		public IEnumerable<Assembly> DatabaseMappingAssemblies => new[] { typeof(DyeMapping).Assembly };

		public void Initialize()
		{
			this._container.Resolve<ILogger>().LogInformation("Data Engine initialized");
		}
	}
}
