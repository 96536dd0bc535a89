/*
 * Lists enrollments as an ObservableCollection, so bound views can follow later additions and
 * removals.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CyvaTro.Database.Entities;

// ReSharper disable once CheckNamespace
namespace CyvaTro.Database.Abstract;

public interface IListEnrollmentService
{
	Task<ObservableCollection<Enrollment>> ListAsync();
}
