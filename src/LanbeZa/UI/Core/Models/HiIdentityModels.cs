namespace LanbeZa.UI.Core.Models;

/// <summary>Field and submit labels for the identity forms; null means the localized default.</summary>
public sealed class HiIdentityLabels
{
    public string? Email { get; set; }
    public string? Password { get; set; }
    public string? RememberMe { get; set; }
    public string? ConfirmPassword { get; set; }
    public string? Submit { get; set; }
}

public sealed class HiLoginModel
{
    public string Email { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
    public bool RememberMe { get; set; }
}

public sealed class HiMfaModel
{
    public string Code { get; set; } = string.Empty;
}

public sealed class HiForgotPasswordModel
{
    public string Email { get; set; } = string.Empty;
}

public sealed class HiResetPasswordModel
{
    public string Password { get; set; } = string.Empty;
    public string ConfirmPassword { get; set; } = string.Empty;
}

/// <summary>The sign-in form reads Identifier and RememberMe, and posts Password and TotpCode under the same prefix.</summary>
public sealed class HiSignInModel
{
    public string Identifier { get; set; } = string.Empty;
    public string? Password { get; set; }
    public bool RememberMe { get; set; }
    public string? TotpCode { get; set; }
}
