/*
 * Wraps EF Core query operators so an empty result raises NotFoundException with the caller's
 * message, and builds sorting and filtering from runtime inputs. The string OrderBy turns a dotted
 * property path into a null-guarded key selector and calls Queryable.OrderBy or OrderByDescending
 * through reflection. The PaginationInfo overload chains one such call per sort entry and rewrites
 * each call after the first into ThenBy or ThenByDescending. SearchBy walks a SearchBuilder tree
 * recursively, joins its criteria into one predicate and applies it as a single Where.
 */
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using CyvaTro.Integration.Common.Exceptions;
using CyvaTro.Integration.Common.Helpers;
using CyvaTro.Integration.Common.Models.Pagination;

namespace CyvaTro.Integration.Common.Extensions;

public static class IQueryableExtensions
{
    public static async Task<bool> AnyOrThrowExceptionAsync<TSource>(this IQueryable<TSource> source,
        string message, CancellationToken cancellationToken = default)
    {
        try
        {
            if (!await source.AnyAsync(cancellationToken))
            {
                throw new NotFoundException(message, true);
            }

            return true;
        }
        catch (InvalidOperationException ex)
        {
            // Only an InvalidOperationException carrying the empty-sequence message becomes
            // NotFoundException; any other one is rethrown with its stack trace intact.
            if (ex.Message == "Sequence contains no elements.")
            {
                throw new NotFoundException(message, true);
            }

            throw;
        }
    }

    public static async Task<TSource> SingleOrThrowExceptionAsync<TSource>(this IQueryable<TSource> source,
        string message, CancellationToken cancellationToken = default)
    {
        try
        {
            // SingleAsync throws both for zero rows and for several rows, but only the zero-row
            // case becomes NotFoundException; several rows stay an InvalidOperationException.
            return await source.SingleAsync(cancellationToken);
        }
        catch (InvalidOperationException ex)
        {
            if (ex.Message == "Sequence contains no elements.")
            {
                throw new NotFoundException(message, true);
            }

            throw;
        }
    }

    public static async Task<TSource> SingleOrDefaultOrThrowExceptionAsync<TSource>(this IQueryable<TSource> source,
        string message, CancellationToken cancellationToken = default)
    {
        try
        {
            return await source.SingleOrDefaultAsync(cancellationToken);
        }
        catch (InvalidOperationException ex)
        {
            if (ex.Message == "Sequence contains no elements.")
            {
                throw new NotFoundException(message, true);
            }

            throw;
        }
    }

    public static async Task<TSource> FirstOrThrowExceptionAsync<TSource>(this IQueryable<TSource> source,
        string message, CancellationToken cancellationToken = default)
    {
        try
        {
            return await source.FirstAsync(cancellationToken);
        }
        catch (InvalidOperationException ex)
        {
            if (ex.Message == "Sequence contains no elements.")
            {
                throw new NotFoundException(message, true);
            }

            throw;
        }
    }

    public static TSource SingleOrThrow<TSource>(this IEnumerable<TSource> source, string message) 
    {
        // SingleOrDefault gives default for an empty sequence and throws for more than one
        // element, so an empty sequence, or a lone null element, becomes NotFoundException.
        TSource? result = source.SingleOrDefault();

        if (result is null)
        {
            throw new NotFoundException(message, true);
        }

        return result;
    }
    
    public static TSource SingleOrThrow<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate, string message) 
    {
        TSource? result = source.SingleOrDefault(predicate);

        if (result is null)
        {
            throw new NotFoundException(message, true);
        }

        return result;
    }
    
    /// <summary>
    /// Example: path "Customer.Age", where Age is an int, builds x =&gt; (x == null || x.Customer
    /// == null) ? null : (int?)x.Customer.Age, so a missing link sorts as null instead of throwing
    /// when evaluated in memory. "asc" in any letter case picks OrderBy; any other value, null
    /// included, picks OrderByDescending.
    /// </summary>
    public static IQueryable<TSource> OrderBy<TSource>(this IQueryable<TSource> query,
        string propertyName,
        string sortOrder)
    {
        Type entityType = typeof(TSource);

        //Create x=>x.PropName
        string[] properties = propertyName.Split('.').ToArray();
        ParameterExpression arg = Expression.Parameter(entityType, "x");
        Expression expr = arg;
        Type currentType = entityType;

        Expression? anyNullValue = null;
        foreach (string propertyPart in properties)
        {
            // A null test on the object about to be dereferenced is OR-ed in before each step;
            // non-nullable value-type links add no test.
            if (CanBeNull(currentType))
            {
                BinaryExpression equal = Expression.Equal(
                    expr,
                    Expression.Constant(null, currentType));
                anyNullValue = anyNullValue == null ? equal : Expression.OrElse(anyNullValue, equal);
            }

            // Matching ignores case and covers public instance properties only; an unknown segment
            // throws NotFoundException with no message.
            PropertyInfo? pi = currentType.GetProperty(propertyPart,
                BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);

            if (pi is null)
            {
                throw new NotFoundException();
            }

            expr = Expression.Property(expr, pi);
            currentType = pi.PropertyType;
        }

        // The key is widened to a nullable type because both branches of the conditional must
        // share one type, and one branch is a null constant.
        Type nullableKeyType = GetNullableKeyType(currentType);
        Expression selectorBody = currentType == nullableKeyType
            ? expr
            : Expression.Convert(expr, nullableKeyType);

        Expression nullConstant = Expression.Constant(null, nullableKeyType);
        Expression selectorBodySafe = anyNullValue == null
            ? selectorBody
            : Expression.Condition(anyNullValue, nullConstant, selectorBody);

        Type delegateType = typeof(Func<,>).MakeGenericType(entityType, nullableKeyType);
        LambdaExpression lambda = Expression.Lambda(delegateType, selectorBodySafe, arg);

        string methodName = string.Equals(sortOrder, "asc", StringComparison.OrdinalIgnoreCase)
            ? "OrderBy"
            : "OrderByDescending";

        // Filtering on two parameters skips the overload that takes an IComparer. Reflection is
        // needed because the key type is only known at runtime.
        MethodInfo orderByMethod = typeof(Queryable)
            .GetMethods()
            .Where(m => m.Name == methodName && m.IsGenericMethodDefinition)
            .Single(m => m.GetParameters().Length == 2)
            .MakeGenericMethod(entityType, nullableKeyType);

        return (IQueryable<TSource>)orderByMethod.Invoke(null, new object[] { query, lambda })!;
    }

    private static bool CanBeNull(Type type)
    {
        return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
    }

    private static Type GetNullableKeyType(Type type)
    {
        if (CanBeNull(type))
        {
            return type;
        }

        return typeof(Nullable<>).MakeGenericType(type);
    }

    public static IQueryable<TEntity> OrderBy<TEntity>(this IQueryable<TEntity> entities, PaginationInfo paginationInfo)
        where TEntity : class, new()
    {
        // This stays null until the first entry is applied, which tells the loop whether to start
        // an ordering or extend one. With no entries, the query comes back unsorted.
        IQueryable<TEntity>? entitiesOrdered = null;
        foreach (Order order in paginationInfo.Order)
        {
            Column column = paginationInfo.Columns[order.Column];
            if (entitiesOrdered is null)
            {
                entitiesOrdered = entities.OrderBy(column.Data, order.Dir);
            }
            else
            {
                // Example: the entries (column 0 asc, column 2 desc) give
                // OrderBy(key0).ThenByDescending(key2), so earlier entries keep priority.
                entitiesOrdered = ToThenBy(entitiesOrdered.OrderBy(column.Data, order.Dir));
            }
        }

        return entitiesOrdered ?? entities;
    }

    private static IQueryable<TEntity> ToThenBy<TEntity>(IQueryable<TEntity> ordered)
    {
        // This relies on ordered coming straight from the string OrderBy, so its outermost
        // expression is that call. The previous query, the quoted selector and the generic
        // arguments are reused; only the method is swapped.
        MethodCallExpression call = (MethodCallExpression)ordered.Expression;
        string name = call.Method.Name == "OrderBy" ? "ThenBy" : "ThenByDescending";
        MethodInfo method = typeof(Queryable)
            .GetMethods()
            .Where(m => m.Name == name && m.IsGenericMethodDefinition)
            .Single(m => m.GetParameters().Length == 2)
            .MakeGenericMethod(call.Method.GetGenericArguments());
        return ordered.Provider.CreateQuery<TEntity>(Expression.Call(null, method, call.Arguments));
    }

    public static IQueryable<TEntity> SearchBy<TEntity>(this IQueryable<TEntity> entities,
        PaginationInfo paginationInfo) where TEntity : class, new()
    {
        // A missing SearchBuilder, or criteria that produce nothing, yields null, and the query is
        // returned unfiltered.
        Expression<Func<TEntity, bool>>? expression = QuerySearchBuilder<TEntity>(paginationInfo.SearchBuilder);

        return expression == null ? entities : entities.Where(expression);
    }

    private static Expression<Func<TEntity, bool>>? QuerySearchBuilder<TEntity>(SearchBuilder? searchBuilder,
        Expression<Func<TEntity, bool>>? expression = null)
    {
        if (searchBuilder == null)
        {
            return null;
        }

        // Criteria fold left to right into one predicate. A nested builder is built recursively
        // and joined using this group's Logic. A leaf is passed, with the predicate so far, to
        // QueryCriteria, and its non-null result replaces that predicate.
        foreach (Criterion criteria in searchBuilder.Criteria)
        {
            if (criteria.SearchBuilder != null)
            {
                Expression<Func<TEntity, bool>>? subExpression = QuerySearchBuilder<TEntity>(criteria.SearchBuilder);

                expression = CombineExpressions(searchBuilder.Logic, expression, subExpression);
            }
            else
            {
                Expression<Func<TEntity, bool>>? crit =
                    QueryCriteria(searchBuilder.Logic, criteria, expression);

                if (crit != null)
                {
                    expression = crit;
                }
            }
        }

        return expression;
    }

    private static Expression<Func<TEntity, bool>>? CombineExpressions<TEntity>(string logic,
        Expression<Func<TEntity, bool>>? expression, Expression<Func<TEntity, bool>>? subExpression)
    {
        if (subExpression == null)
        {
            return expression;
        }

        if (expression == null)
        {
            return subExpression;
        }

        // Logic that is null or exactly "AND" joins with And; any other value joins with Or.
        return logic switch
        {
            null or "AND" => subExpression.And(expression),
            _ => subExpression.Or(expression)
        };
    }

    private static Expression<Func<TEntity, bool>>? QueryCriteria<TEntity>(string logic, Criterion criteria,
        Expression<Func<TEntity, bool>>? expression)
    {
        if (criteria.Condition == null)
        {
            return expression;
        }

        switch (criteria.Value1)
        {
            // A missing Value1 drops the criterion, except for "null" and "!null", which need no
            // value.
            case null when criteria.Condition is not ("null" or "!null"):
                return expression;
            default:
                try
                {
                    return ExpressionHelper.ToExpression(logic, criteria.OrigData, criteria.Condition,
                        criteria.Value1, criteria.Value2, expression);
                }
                catch (Exception)
                {
                    // Any failure while building a criterion drops only that criterion and keeps
                    // the predicate built so far.
                    return expression;
                }
        }
    }
}
