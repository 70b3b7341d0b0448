using System;
using System.Linq.Expressions;

/// <summary>
/// One language: each message's text is the field of that name in Messages.
/// </summary>
public class Localize
{
    public static readonly Localize Instance = new Localize();

    public static string GetMemberName<T>(Expression<Func<T>> member)
    {
        return ((MemberExpression)member.Body).Member.Name;
    }

    public string GetTextValue(string key)
    {
        return (string)typeof(Messages).GetField(key).GetValue(null);
    }
}
