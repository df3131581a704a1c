/*
 * NHibernate by-code mapping that stores Dye in the table "dye". Each listed property becomes a
 * column under its default name.
 */
namespace Pegasus.Backend.Engines.DataEngine
{
	using NHibernate.Mapping.ByCode;
	using NHibernate.Mapping.ByCode.Conformist;

	public class DyeMapping : ClassMapping<Dye>
	{
		public DyeMapping()
		{
			this.Table("dye");
			// Generators.Assigned leaves key creation to the code that builds the Dye.
			this.Id(x => x.Id, m => m.Generator(Generators.Assigned));
			this.Property(x => x.Name);
			this.Property(x => x.Coefficient);
			this.Property(x => x.WaveLength);
			this.Property(x => x.Unit);
			this.Property(x => x.Correction260);
			this.Property(x => x.Correction280);
			this.Property(x => x.IsLocked);
			this.Property(x => x.IsActive);
			this.Property(x => x.IsDefault);
			this.Property(x => x.Sequence);
		}
	}
}
