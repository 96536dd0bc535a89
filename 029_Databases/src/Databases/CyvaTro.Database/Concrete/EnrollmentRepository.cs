using System.ComponentModel.Composition;
using CyvaTro.Database.Abstract;
using CyvaTro.Database.Entities;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace CyvaTro.Database.Concrete;

[Export(typeof(IEnrollmentRepository))]
[PartCreationPolicy(CreationPolicy.Shared)]
public class EnrollmentRepository : IEnrollmentRepository
{
	private ExportFactory<EnrollmentDatabase> _enrollmentDatabaseFactory;

	[ImportingConstructor]
	public EnrollmentRepository(ExportFactory<EnrollmentDatabase> _enrollmentDatabaseFactory)
	{
		this._enrollmentDatabaseFactory = _enrollmentDatabaseFactory;
	}

	public void Update(Enrollment entity)
	{
		using (var enrollmentDatabaseLifetime = this._enrollmentDatabaseFactory.CreateExport())
		{
			enrollmentDatabaseLifetime.Value.Entry(entity).State = EntityState.Modified;
		}
	}

	public async Task SaveAsync()
	{
		var enrollmentDatabaseLifetime = this._enrollmentDatabaseFactory.CreateExport();
		try
		{
			await enrollmentDatabaseLifetime.Value.SaveChangesAsync();
		}
		finally
		{
			enrollmentDatabaseLifetime.Dispose();
		}
	}
}
