using System.Threading.Tasks;
using CyvaTro.Database.Entities;

// ReSharper disable once CheckNamespace
namespace CyvaTro.Database.Abstract;

public interface IEftsImportService
{
	Task<(Enrollment, bool)[]> ImportAsync(string[]? filePaths = default);
}
