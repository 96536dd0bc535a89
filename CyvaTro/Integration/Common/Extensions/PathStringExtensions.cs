/*
 * Splits a request path on '/'. For "/admin/users/edit/5", the leading slash leaves index 0 empty,
 * so the area is "admin", the id is "5", the page name is "/admin/users/edit" and the page without
 * area is "users/edit".
 */
using Microsoft.AspNetCore.Http;

namespace CyvaTro.Integration.Common.Extensions;

public static class PathStringExtensions
{
    public static string GetArea(this PathString pathString)
    {
        return pathString.Value!.Split("/")[1];
    }

    public static string GetId(this PathString pathString)
    {
        string[] strings = pathString.Value!.Split("/");
        return strings[^1];
    }

    public static string GetPageName(this PathString pathString)
    {
        string[] strings = pathString.Value!.Split("/");
        int exceptLast = strings.Length - 1;
        return string.Join("/", strings[new Range(0, exceptLast)]);
    }
    
    public static string GetPageNameWithoutArea(this PathString pathString)
    {
        string[] strings = pathString.Value!.Split("/");
        int exceptLast = strings.Length - 1;
        // With exactly three parts, as in "/admin/users", the range 2..2 would be empty, so the
        // last segment "users" is kept instead.
        return exceptLast == 2 ? string.Join("/", strings[2..]) : string.Join("/", strings[new Range(2, exceptLast)]);
    }
}
