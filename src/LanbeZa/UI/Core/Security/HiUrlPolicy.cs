namespace LanbeZa.UI.Core.Security;

/// <summary>Decides whether a caller's address may be written into href, src or a form action.</summary>
public static class HiUrlPolicy
{
    /// <summary>
    /// An absolute http or https URL, or a relative path, query or fragment. Whitespace, control
    /// characters, backslashes and protocol-relative "//host" are refused, since browsers read them
    /// as another scheme or host.
    /// </summary>
    public static bool IsSafeLink(string? value)
    {
        if (string.IsNullOrWhiteSpace(value) || value.Any(c => char.IsWhiteSpace(c) || char.IsControl(c) || c == '\\') || value.StartsWith("//", StringComparison.Ordinal))
            return false;
        var end = value.IndexOfAny(['/', '?', '#']);
        var colon = value.IndexOf(':');
        if (colon < 0 || (end >= 0 && end < colon))
            return true;
        return (value.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || value.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            && Uri.TryCreate(value, UriKind.Absolute, out var uri) && uri.Host.Length > 0;
    }

    /// <summary>The link rule for a path or an http/https URL only: a bare query or fragment is not an asset.</summary>
    public static bool IsSafeAsset(string? value) => IsSafeLink(value) && value![0] is not ('?' or '#');
}
