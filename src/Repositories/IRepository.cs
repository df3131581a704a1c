/*
 * Repository contract with no members, keyed by entity type for container resolution.
 */
namespace Pegasus.Backend.Core.Repositories
{
	public interface IRepository<T>
	{
	}
}
