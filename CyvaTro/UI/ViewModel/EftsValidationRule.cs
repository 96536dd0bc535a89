/*
 * Adapts a ColumnValidationFunction to WPF binding validation: Validate resolves the bound value
 * and turns the function's error text into a failed ValidationResult. With ValidationStep set to
 * UpdatedValue, Validate receives the BindingExpression, so GetBoundValue reads the value back
 * from the binding source. For the four indexer-based services, GetArgs parses index arguments
 * from the property name and the matching indexer is called by reflection.
 */
using CyvaTro.Efts.Validations.ColumnValidations;
using CyvaTro.UI.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace CyvaTro.UI.ViewModel
{
    public class EftsValidationRule : ValidationRule
    {
        public EftsValidationRule(ColumnValidationFunction validationFunction)
        {
            ValidationFunction = validationFunction;
            // UpdatedValue runs the rule after the source is updated and passes the
            // BindingExpression; ValidatesOnTargetUpdated also runs it when the target is set from
            // the source.
            ValidationStep = ValidationStep.UpdatedValue;
            ValidatesOnTargetUpdated = true;
        }

        public ColumnValidationFunction ValidationFunction { get; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string errorMessage = ValidationFunction.Validate(GetBoundValue(value));

            // A null or empty message from the function means the value is valid.
            return string.IsNullOrEmpty(errorMessage)
                   ? new ValidationResult(true, null)
                   : new ValidationResult(false, errorMessage);
        }

        private object GetBoundValue(object value)
        {
            if (value is BindingExpression expression)
            {
                Type sourceType = expression.ResolvedSource.GetType();

                // For these services the resolved property name is treated as a bracketed indexer
                // argument list rather than a property name.
                if (sourceType == typeof(TextService) ||
                    sourceType == typeof(MaskService) ||
                    sourceType == typeof(VisibilityService) ||
                    sourceType == typeof(EnabledService))
                {
                    var args = GetArgs(expression.ResolvedSourcePropertyName);

                    // Takes the first property whose index parameter types equal the parsed
                    // argument types in order, then invokes it with the parsed values. For example
                    // "[Name,2]" needs an indexer of (string, int); with no match the result is
                    // null.
                    return Array.Find(sourceType.GetProperties(), x => x.GetIndexParameters()
                                                                        .Select(y => y.ParameterType)
                                                                        .SequenceEqual(args.Select(a => a.type)))
                                ?.GetValue(expression.ResolvedSource, args.Select(x => x.value).ToArray());
                }

                // Any other source: read the named property directly, or null when no such
                // property exists.
                return sourceType.GetProperty(expression.ResolvedSourcePropertyName)?.GetValue(expression.ResolvedSource);
            }

            // Values that are not binding expressions are validated as they are.
            return value;
        }

        /// <summary>
        /// Splits the text inside the brackets on commas. Items that parse as int become int
        /// arguments, other non-empty items become strings, and empty items are dropped. For
        /// example "[Name,2]" yields (string "Name") and (int 2); text without surrounding brackets
        /// yields an empty array.
        /// </summary>
        private (Type type, object value)[] GetArgs(string args)
        {
            var list = new List<(Type type, object value)>();

            if (args[0] == '[' && args[args.Length - 1] == ']')
            {
                foreach (string item in args.Substring(1, args.Length - 2).Split(','))
                {
                    if (int.TryParse(item, out int index))
                    {
                        list.Add((typeof(int), index));
                    }
                    else if (!string.IsNullOrEmpty(item))
                    {
                        list.Add((typeof(string), item));
                    }
                }
            }

            return list.ToArray();
        }
    }
}
