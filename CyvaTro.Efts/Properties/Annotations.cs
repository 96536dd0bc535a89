/*
 * Declares two marker attributes: one for methods, properties, fields, events, parameters and
 * delegates, and one for methods that can optionally record a parameter name.
 */
using System;

namespace CyvaTro.Efts.Properties;

[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.Delegate)]
public sealed class NotNullAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Method)]
public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
{
    public NotifyPropertyChangedInvocatorAttribute()
    {
    }

    /// <summary>
    /// ParameterName stays null when the parameterless constructor is used.
    /// </summary>
    public NotifyPropertyChangedInvocatorAttribute(string parameterName)
    {
        ParameterName = parameterName;
    }

    public string ParameterName { get; private set; }
}
