/*
 * Adds ModelState helpers: a per-field validity check and a switch that waives validation of the
 * Recaptcha field.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace CyvaTro.Integration.Common.Extensions;

public static class ModelStateDictionaryExtensions
{
    public static bool IsValid(this ModelStateDictionary modelStateDictionary, string propertyName)
    {
        if (!modelStateDictionary.TryGetValue(propertyName, out var value))
        {
            return false;
        }

        // Missing entries count as invalid, as do Invalid and Unvalidated ones; only Valid and
        // Skipped pass.
        return value.ValidationState is ModelValidationState.Valid or ModelValidationState.Skipped;
    }

    public static void ValidateRecaptcha(this ModelStateDictionary modelStateDictionary, bool overrideRecaptcha = false)
    {
        if (EnvironmentExtensions.IsDevelopment ||
            (overrideRecaptcha && !EnvironmentExtensions.IsGreen))
        {
            // Clearing first drops any recorded errors so the entry ends up valid; this is waived
            // in development, or on request when IsGreen is false.
            modelStateDictionary.ClearValidationState("Recaptcha");
            modelStateDictionary.MarkFieldValid("Recaptcha");
        }
    }
}
