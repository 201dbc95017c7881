using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Models;

namespace LanbeZa.UI.Core.Services;

public static class HiSignInValidation
{
    /// <summary>Throws for a null model, an undefined enum value, or a Totp step that has no TOTP mode to ask for.</summary>
    public static void Validate(HiSignInModel model, HiSignInIdentifierKind identifierKind, HiTotpMode totpMode, HiSignInStep step)
    {
        ArgumentNullException.ThrowIfNull(model);
        if (!Enum.IsDefined(identifierKind) || !Enum.IsDefined(totpMode) || !Enum.IsDefined(step))
            throw new ArgumentException("Undefined sign-in option.");
        if (step == HiSignInStep.Totp && totpMode == HiTotpMode.None)
            throw new ArgumentException("The Totp step needs a TOTP mode.");
    }
}
