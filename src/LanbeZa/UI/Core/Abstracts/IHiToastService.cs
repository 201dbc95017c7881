using LanbeZa.UI.Core.Models;

namespace LanbeZa.UI.Core.Abstracts;

/// <summary>The toasts a request hands to hi-toast-host.</summary>
public interface IHiToastService
{
    IReadOnlyList<ToastMessage> Messages { get; }
    void Show(ToastMessage message);
}
