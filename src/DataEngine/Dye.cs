/*
 * Persistent dye record. Its members are virtual so NHibernate can create proxies for it, and each
 * property is stored as a column by DyeMapping.
 */
namespace Pegasus.Backend.Engines.DataEngine
{
	using System;

	public class Dye
	{
		/// <summary>
		/// The database does not generate this value because the mapping uses an assigned
		/// generator, so it must be set before saving.
		/// </summary>
		public virtual Guid Id { get; set; }

		public virtual string Name { get; set; }

		public virtual double Coefficient { get; set; }

		public virtual double WaveLength { get; set; }

		public virtual string Unit { get; set; }

		public virtual double Correction260 { get; set; }

		public virtual double Correction280 { get; set; }

		public virtual bool IsLocked { get; set; }

		public virtual bool IsActive { get; set; }

		public virtual bool IsDefault { get; set; }

		public virtual int Sequence { get; set; }
	}
}
