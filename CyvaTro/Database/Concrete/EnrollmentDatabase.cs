/*
 * Entity Framework Core context that stores enrollments in a SQLite file. Both constructors first
 * move any database left under ProgramData into the configured database directory, then create the
 * schema if it is absent. The move must come first, because EnsureCreated would otherwise create
 * an empty file at the new path, and that file would stop the copy.
 */
using System.ComponentModel.Composition;
using Microsoft.EntityFrameworkCore;
using CyvaTro.Database.Entities;
using CyvaTro.Abstract;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.IO;
using CyvaTro.Persistence.Concrete;
using CyvaTro.Efts;

// ReSharper disable once CheckNamespace
namespace CyvaTro.Database.Concrete;

[Export(typeof(EnrollmentDatabase))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class EnrollmentDatabase : DbContext
{
	private readonly IFileLocations _fileLocations;
	private const string DatabaseFileName = "cyvatro.db";

	[ImportingConstructor]
	public EnrollmentDatabase(IFileLocations fileLocations)
	{
		_fileLocations = fileLocations;
		TransferOldDatabase();
		Database.EnsureCreated();
	}

	public EnrollmentDatabase()
	{
		_fileLocations = new FileLocations("CyvaTro", null);
		TransferOldDatabase();
		Database.EnsureCreated();
	}

	protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
	{
		if (!optionsBuilder.IsConfigured)
		{
			string databasePath = Path.Combine(_fileLocations.DatabaseDirectory, DatabaseFileName);
			optionsBuilder
				.EnableSensitiveDataLogging() // only for development
				.UseSqlite($"Data Source={databasePath}", x =>
				{
					// Split queries load each included collection with its own SQL statement
					// rather than with one joined query.
					x.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery);
					// The timeout is sixty seconds for each command.
					x.CommandTimeout(60);
				});
		}

		base.OnConfiguring(optionsBuilder);
	}

	public DbSet<Enrollment> Enrollments { get; set; }

	public void TransferOldDatabase()
	{
		string oldDatabasePath = Path.Combine(FileLocations.ProgramData, "CyvaTro", "Database", DatabaseFileName);
		string newDatabasePath = Path.Combine(_fileLocations.DatabaseDirectory, DatabaseFileName);

		// Returns early when no old file exists or when both paths resolve to the same file, since
		// the folder deletion below would then remove the live database.
		if (!File.Exists(oldDatabasePath) || Path.GetFullPath(oldDatabasePath) == Path.GetFullPath(newDatabasePath))
			return;

		// back it up (just incase)
		if (!File.Exists($"{newDatabasePath}.bkp"))
			File.Copy(oldDatabasePath, $"{newDatabasePath}.bkp");

		// move or copy it
		if (File.Exists(oldDatabasePath) && !File.Exists(newDatabasePath))
			File.Copy(oldDatabasePath, newDatabasePath);

		// remove old data
		Directory.Delete(Path.GetDirectoryName(oldDatabasePath)!, true);
	}
}
