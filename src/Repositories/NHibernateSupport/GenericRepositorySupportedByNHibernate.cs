/*
 * Implements IRepository<T> by keeping an NHibernate session factory; it adds no operations of its
 * own.
 */
namespace Pegasus.Backend.Core.Repositories.NHibernateSupport
{
	using NHibernate;

	public class GenericRepositorySupportedByNHibernate<T> : IRepository<T>
	{
		private readonly ISessionFactory _sessionFactory;

		public GenericRepositorySupportedByNHibernate(ISessionFactory sessionFactory)
		{
			this._sessionFactory = sessionFactory;
		}
	}
}
