namespace Pegasus.Backend.Core.Repositories.NHibernateSupport
{
	using System.Collections.Generic;
	using System.Reflection;

	/// <summary>
	/// Lets a module name the assemblies that hold its NHibernate mappings.
	/// </summary>
	public interface IHasDatabaseMapping
	{
		IEnumerable<Assembly> DatabaseMappingAssemblies { get; }
	}
}
