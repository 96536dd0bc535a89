/*
 * Gives tests an object implementing any interface T through DispatchProxy. Each call on the proxy
 * lands in Invoke, which counts it and stores property sets. Other calls are answered from OnCall,
 * then Values, then a default for the return type.
 */
using System.Reflection;

namespace CyvaTro.Tests.UI;

/// <summary>
/// A stand-in for an interface: properties answer from <see cref="Values"/>, Task methods complete, calls are counted.
/// </summary>
public class Fake<T> : DispatchProxy where T : class
{
    public Dictionary<string, object?> Values { get; } = new();

    public Dictionary<string, int> Calls { get; } = new();

    /// <summary>
    /// Consulted before Values. A null result falls through, so one member can be overridden while
    /// the others keep their stored answers.
    /// </summary>
    public Func<string, object?>? OnCall { get; set; }

    public static (T Object, Fake<T> Fake) Create(params (string Name, object? Value)[] values)
    {
        var proxy = DispatchProxy.Create<T, Fake<T>>();
        // DispatchProxy.Create returns the generated type, which derives from Fake<T>, so this
        // cast reaches the recording side.
        var fake = (Fake<T>)(object)proxy;
        foreach (var (name, value) in values)
        {
            fake.Values[name] = value;
        }
        return (proxy, fake);
    }

    protected override object? Invoke(MethodInfo? method, object?[]? args)
    {
        // Getters are counted under the property name, while setters keep their set_ prefix in
        // Calls.
        var name = method!.Name.StartsWith("get_") ? method.Name[4..] : method.Name;
        Calls[name] = Calls.GetValueOrDefault(name) + 1;
        if (method.Name.StartsWith("set_"))
        {
            Values[method.Name[4..]] = args![0];
            return null;
        }
        if (OnCall?.Invoke(name) is { } result)
        {
            return result;
        }
        if (Values.TryGetValue(name, out var value))
        {
            return value;
        }
        if (method.ReturnType == typeof(Task))
        {
            return Task.CompletedTask;
        }
        // Task<TResult> and other reference types get null, and value types get their default,
        // such as false or 0.
        return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
    }
}
