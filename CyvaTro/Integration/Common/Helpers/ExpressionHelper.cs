/*
 * Builds LINQ expression trees from filters given as strings, so callers can filter or select by
 * property names known only at runtime. ToExpression walks a dotted property path. It adds a
 * not-null test for each nullable segment before the last and a comparison on the final member,
 * then joins the result to an earlier predicate. NestedExpressionProperty resolves the path,
 * ToExpressionConstant parses the operands into the member's type, and ApplyFilter maps the
 * operator text to an expression node.
 */
using CyvaTro.Integration.Common.Extensions;

using Microsoft.AspNetCore.Http;
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Claims;

namespace CyvaTro.Integration.Common.Helpers;

public static class ExpressionHelper
{
    private const string NotNull = "!null";

    /// <summary>
    /// For "Address.City", "==" and "Paris", this yields x.Address != null &amp;&amp;
    /// x.Address.City == "Paris" when Address's type can be null. The result is null when no
    /// segment adds a filter. When expr is given, the new test sits on the left.
    /// </summary>
    public static Expression<Func<T, bool>> ToExpression<T>(
        string andOrOperator,
        string propName,
        string operatorValue,
        string comparedValue,
        string? comparedValue2 = null,
        Expression<Func<T, bool>>? expr = null)
    {
        var paramExpression = Expression.Parameter(typeof(T));

        Expression? filter = null;

        //handle multi layered prop name ex prop.Name
        string? runningPropName = null;
        // Each segment is visited with the path built so far, so "A.B.C" tests "A", then "A.B",
        // then compares "A.B.C".
        var arrPropName = propName.Split('.');
        for (var i = 0; i < arrPropName.Length; i++)
        {
            Expression? nameFilter = null;
            var item = arrPropName[i];
            runningPropName = runningPropName == null ? item : $"{runningPropName}.{item}";

            #region check for nullable
            // With "!null", every segment that can be null, the last one included, gets a not-null
            // test, and the rest are skipped.
            if (operatorValue == NotNull)
            {
                var leftx = NestedExpressionProperty(paramExpression, runningPropName);
                if (leftx.Type.CanBeNull() == false)
                    continue;
                nameFilter = ApplyFilter(NotNull, leftx);
            }
            #endregion
            //result bracket ex (a.Propname.Name == "comparedvalue")
            else if (runningPropName == propName)
            {
                var left = NestedExpressionProperty(paramExpression, runningPropName);

                // For a Nullable<T> member, the text is parsed as T and then converted to T?, so
                // both sides of the comparison share left.Type.
                var unType = Nullable.GetUnderlyingType(left.Type);
                //check if enum
                var enumType = unType ?? left.Type;
                var c1 = Expression.Convert(ToExpressionConstant(enumType, comparedValue), left.Type);
                UnaryExpression? c2 = null;
                if (comparedValue2 != null)
                {
                    c2 = Expression.Convert(ToExpressionConstant(enumType, comparedValue2), left.Type);
                }
                nameFilter = ApplyFilter(operatorValue, left, c1, c2, enumType);
            }
            else
            {
                var middle = NestedExpressionProperty(paramExpression, runningPropName);
                if (middle.Type.CanBeNull() == false)
                    continue;
                nameFilter = ApplyFilter(NotNull, middle);
            }

            // AndAlso short-circuits, so a member is never read after an earlier segment proves
            // null.
            if (filter != null)
            {
                filter = Expression.AndAlso(filter, nameFilter);
            }
            else
            {
                filter = nameFilter;
            }
        }

        if (filter == null)
            return null;
        var bracket = Expression.Lambda<Func<T, bool>>(filter, paramExpression);

        if (expr == null)
            return bracket;
        // A null operator, "and" in any case, or "&&" selects And; any other text selects Or.
        if (andOrOperator == null || andOrOperator.Equals("and", StringComparison.CurrentCultureIgnoreCase) || andOrOperator == "&&")
            return bracket.And(expr);
        return bracket.Or(expr);
    }


    /// <summary>
    /// Resolves all but the last segment recursively, then reads the last one, so "a.b.c" becomes
    /// Property(Property(Property(x, a), b), c).
    /// </summary>
    private static MemberExpression NestedExpressionProperty(Expression expr, string propName)
    {
        //a.Name.ID
        var tmpProps = propName.Split('.');
        var arrLen = tmpProps.Length;
        if (arrLen <= 1)
            return Expression.Property(expr, propName);
        //get one before the last
        var first = NestedExpressionProperty(expr, tmpProps.Take(arrLen - 1).Aggregate((a, i) => a + "." + i));
        return Expression.Property(first, tmpProps[arrLen - 1]);
    }

    /// <summary>
    /// A null value gives an object-typed null constant, which the caller's Convert retypes. A bad
    /// enum name, Guid or date throws, as does a conversion ChangeType cannot make. Dates are
    /// parsed with the current culture.
    /// </summary>
    private static ConstantExpression ToExpressionConstant(Type type, string? value)
    {
        if (value == null)
            return Expression.Constant(value);

        object constantValue;

        if (type.IsEnum)
            constantValue = Enum.Parse(type, value);
        else if (type == typeof(Guid))
            constantValue = Guid.Parse(value);
        else if (type == typeof(DateTimeOffset))
            constantValue = DateTimeOffset.Parse(value, CultureInfo.CurrentCulture);
        else
            constantValue = Convert.ChangeType(value, type);

        return Expression.Constant(constantValue);
    }

    /// <summary>
    /// Unknown text gives null, and so does "between" or "!between" without an upper bound.
    /// Contains, StartsWith and EndsWith are looked up on type with one parameter of that same
    /// type, as on string. "&amp;&amp;" and "||" build non-short-circuit And and Or nodes.
    /// </summary>
    private static Expression? ApplyFilter(string operatorValue, Expression left, Expression? lower = null, Expression? upper = null, Type type = null)
    {
        return operatorValue switch
        {
            "==" or "=" => Expression.Equal(left, lower),
            "<" => Expression.LessThan(left, lower),
            ">" => Expression.GreaterThan(left, lower),
            ">=" => Expression.GreaterThanOrEqual(left, lower),
            "<=" => Expression.LessThanOrEqual(left, lower),
            "!=" => Expression.NotEqual(left, lower),
            "&&" => Expression.And(left, lower),
            "||" => Expression.Or(left, lower),
            "contains" => Expression.Call(left, type.GetMethod("Contains", new Type[] { type }), lower),
            "!contains" => Expression.Not(Expression.Call(left, type.GetMethod("Contains", new Type[] { type }), lower)),
            "starts" => Expression.Call(left, type.GetMethod("StartsWith", new Type[] { type }), lower),
            "!starts" => Expression.Not(Expression.Call(left, type.GetMethod("StartsWith", new Type[] { type }), lower)),
            "ends" => Expression.Call(left, type.GetMethod("EndsWith", new Type[] { type }), lower),
            "!ends" => Expression.Not(Expression.Call(left, type.GetMethod("EndsWith", new Type[] { type }), lower)),
            "null" => Expression.Equal(left, Expression.Constant(null, left.Type)),
            NotNull => Expression.NotEqual(left, Expression.Constant(null, left.Type)),
            "between" => upper != null ? Expression.AndAlso(Expression.GreaterThanOrEqual(left, lower), Expression.LessThanOrEqual(left, upper)) : null,
            "!between" => upper != null ? Expression.OrElse(Expression.LessThan(left, lower), Expression.GreaterThan(left, upper)) : null,
            _ => null
        };

    }

    /// <summary>
    /// Converting to object lets value-type members fit the single Func&lt;T, object&gt; shape by
    /// boxing them.
    /// </summary>
    public static Expression<Func<T, object>> PropExpr<T>(string propName)
    {
        var paramExpression = Expression.Parameter(typeof(T));

        //this handles nested props
        Expression<Func<T, object>> propExp =
            Expression.Lambda<Func<T, object>>(
                Expression.Convert(Expression.Lambda(NestedExpressionProperty(paramExpression, propName), paramExpression).Body, typeof(object)),
                paramExpression
                );
        return propExp;
    }

    /// <summary>
    /// Invoke passes expr1's parameter to expr2, so both share one parameter; expr2 runs only when
    /// expr1 is true.
    /// </summary>
    public static Expression<Func<T, TResult>> And<T, TResult>(
        this Expression<Func<T, TResult>> expr1,
        Expression<Func<T, TResult>> expr2)
    {
        var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
        return Expression
            .Lambda<Func<T, TResult>>(Expression.AndAlso(expr1.Body, invokedExpr), expr1.Parameters);
    }

    /// <summary>
    /// Here expr2 runs only when expr1 is false.
    /// </summary>
    public static Expression<Func<T, bool>> Or<T>(
        this Expression<Func<T, bool>> expr1,
        Expression<Func<T, bool>> expr2)
    {
        var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
        return Expression
            .Lambda<Func<T, bool>>
                (Expression.OrElse(expr1.Body, invokedExpr), expr1.Parameters);
    }


}
