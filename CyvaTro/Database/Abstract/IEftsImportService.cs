/*
 * Imports enrollments from file paths, pairing each with a flag that marks it new.
 */
using System.Threading.Tasks;
using CyvaTro.Database.Entities;

// ReSharper disable once CheckNamespace
namespace CyvaTro.Database.Abstract;

public interface IEftsImportService
{
	Task<(Enrollment Enrollment, bool New)[]> ImportAsync(string[]? filePaths = default);
}
