/*
 * DbContext helpers that undo pending tracked changes and run data-annotation validation on a
 * tracked entity, reporting any failures as text.
 */
using System.ComponentModel.DataAnnotations;
using System.Text;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace CyvaTro.Integration.Common.Extensions;

public static class ValidationExtension
{
    public static void RollBack(this DbContext context)
    {
        // The entries are copied to a list first, so the loop does not enumerate the tracker while
        // the state changes below modify it.
        List<EntityEntry> changedEntriesCopy = [.. context.ChangeTracker.Entries().Where(x => x.State != EntityState.Unchanged)];

        foreach (EntityEntry entry in changedEntriesCopy)
        {
            switch (entry.State)
            {
                case EntityState.Modified:
                    // Original values are copied back before the state is reset, so the in-memory
                    // entity also returns to its loaded values.
                    entry.CurrentValues.SetValues(entry.OriginalValues);
                    entry.State = EntityState.Unchanged;
                    break;

                case EntityState.Added:
                    entry.State = EntityState.Detached;
                    break;

                case EntityState.Deleted:
                    entry.State = EntityState.Unchanged;
                    break;
            }
        }
    }

    public static string ValidateEntity(this DbContext context, object entity)
    {
        EntityEntry entityEntry = context.Entry(entity);

        // Only added or modified entries are checked, and any other state returns null, the same
        // as a valid entity.
        if (entityEntry.State != EntityState.Added &&
            entityEntry.State != EntityState.Modified)
            return null;

        List<ValidationResult> results = [];
        ValidationContext validationContext = new(entityEntry.Entity);

        Validator.TryValidateObject(entityEntry.Entity, validationContext, results, true);

        if (results.Count == 0)
            return null;

        StringBuilder errorBuilder = new();

        foreach (ValidationResult valid in results)
        {
            string memberName = valid.MemberNames.FirstOrDefault();
            // The current value of the first member named in the result is read by reflection, so
            // message M on Name holding x gives "M Actual value: x.".
            object currentValue = memberName == null ? null : entity.GetType().GetProperty(memberName)?.GetValue(entity);
            errorBuilder.Append($"{valid.ErrorMessage} Actual value: {currentValue}.");
            errorBuilder.Append(Environment.NewLine);
        }

        // NOTE: This ought to invalidate the entity after we are finished
        entityEntry.State = EntityState.Detached;

        // A non-null result means the entity has been detached and will not be saved with the
        // context.
        return errorBuilder.ToString();
    }
}
