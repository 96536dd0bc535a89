using Microsoft.AspNetCore.JsonPatch;

namespace CyvaTro.Integration.Common.Services;

public static class JsonPatchDocumentGenerator
{
    /// <summary>
    /// A patch document replacing each public property whose value differs between the original and the current object.
    /// </summary>
    public static JsonPatchDocument Generate<T>(T original, T current) where T : class
    {
        var document = new JsonPatchDocument();
        // Indexers are skipped because GetValue needs index arguments; only properties of T are
        // compared, not those of a subclass.
        foreach (var property in typeof(T).GetProperties().Where(x => x.CanRead && x.GetIndexParameters().Length == 0))
        {
            // A null original turns every non-null current value into a replace.
            var originalValue = original is null ? null : property.GetValue(original);
            // current must not be null.
            var currentValue = property.GetValue(current);
            // object.Equals compares arrays and lists by reference, so an equal but distinct
            // collection still yields a replace.
            if (!Equals(originalValue, currentValue))
                document.Replace("/" + property.Name, currentValue);
        }
        return document;
    }
}
