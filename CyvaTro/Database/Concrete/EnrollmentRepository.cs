/*
 * Batches enrollment updates into one pending context made by a MEF export factory. Update creates
 * that context on first use and attaches each entity for update. SaveAsync commits the context and
 * disposes it, so the next Update starts a new one.
 */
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

	private ExportLifetimeContext<EnrollmentDatabase>? _pending;

	public void Update(Enrollment entity)
	{
		_pending ??= this._enrollmentDatabaseFactory.CreateExport();
		_pending.Value.Update(entity);
	}

	public async Task SaveAsync()
	{
		var enrollmentDatabaseLifetime = _pending ?? this._enrollmentDatabaseFactory.CreateExport();
		// Cleared before saving, so a failing save still leaves the next call a fresh context.
		_pending = null;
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
