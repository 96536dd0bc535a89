/*
 * Contract for staging enrollment updates, then committing them with SaveAsync.
 */
using CyvaTro.Database.Entities;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace CyvaTro.Database.Abstract;

public interface IEnrollmentRepository
{
	void Update(Enrollment entity);
	Task SaveAsync();
}
