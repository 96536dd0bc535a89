using System.Threading.Tasks;
using System;

// ReSharper disable once CheckNamespace
namespace CyvaTro.Database.Abstract;

public interface IDeleteEnrollmentService
{
	/// <summary>
	/// Deletes only the enrollment whose id matches the given Guid.
	/// </summary>
	Task DeleteAsync(Guid id);
}
