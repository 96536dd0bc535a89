/*
 * Checks the shared JSON options and the EF Core enum configuration against a small local record
 * and entity. The JSON test reads string-typed values into typed members, writes the result back
 * and expects a non-numeric count to throw. The database test writes through one context and reads
 * through a second over the same open in-memory SQLite connection.
 */
using System.Text.Json;
using CyvaTro.Integration.Common.Attributes;
using CyvaTro.Integration.Common.Converters;
using CyvaTro.Integration.Common.Extensions;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CyvaTro.Tests.Backend;

/// <summary>
/// The server-side helpers: the default JSON options and the EF [EnumValue] configuration.
/// </summary>
public class ServerHelperTests
{
    /// <summary>
    /// Each value carries a short code; JSON input gives the code and output is expected to use the
    /// name, while the database column is expected to hold the code.
    /// </summary>
    [EnumStringSerialize]
    public enum Shade { [EnumValue("L")] Light, [EnumValue("D")] Dark }

    public record Form(bool Flag, int Count, short? Small, Guid Id, DateOnly Day, DateOnly? NoDay, Shade Shade);

    public class Row { public int Id { get; set; } public Shade Shade { get; set; } }

    /// <summary>
    /// Both contexts take the same connection, and an in-memory SQLite database lasts only while
    /// that connection stays open.
    /// </summary>
    private class Rows(SqliteConnection connection) : DbContext
    {
        protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite(connection);

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Row>();
            EnumValueConverterConfiguration.Configure(modelBuilder);
        }
    }

    [Fact]
    public void DefaultJsonOptions_ReadLooseValuesAndWriteEnumsByName()
    {
        var options = JsonDefaultExtensions.JsonSerializerOptionsWithConverters;
        // For example, "on" becomes true, "12" becomes 12, an empty string gives null for the
        // short and Guid.Empty for the Guid, and the time of day is dropped from the date.
        var form = JsonSerializer.Deserialize<Form>(
            """{"flag":"on","count":"12","small":"","id":"","day":"2024-01-02T10:00:00","noDay":null,"shade":"D"}""", options);

        Assert.Equal(new Form(true, 12, null, Guid.Empty, new DateOnly(2024, 1, 2), null, Shade.Dark), form);
        Assert.Contains("\"shade\":\"Dark\"", JsonSerializer.Serialize(form, options));
        Assert.Throws<JsonException>(() => JsonSerializer.Deserialize<Form>("""{"count":"twelve"}""", options));
    }

    [Fact]
    public void EnumValues_AreStoredAsTheirAttributeText()
    {
        using var connection = new SqliteConnection("Data Source=:memory:");
        connection.Open();
        using (var db = new Rows(connection))
        {
            db.Database.EnsureCreated();
            db.Add(new Row { Shade = Shade.Dark });
            db.SaveChanges();
        }

        // A fresh context reads the row, so the check goes through the stored value rather than
        // the entity that was just added.
        using var read = new Rows(connection);
        // EF Core maps a scalar raw query by a column named Value, hence the alias; the raw text
        // shows the stored code rather than the name or a number.
        Assert.Equal("D", read.Database.SqlQueryRaw<string>("SELECT \"Shade\" AS \"Value\" FROM \"Row\"").Single());
        Assert.Equal(Shade.Dark, read.Set<Row>().Single().Shade);
    }
}
