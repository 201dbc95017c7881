using LanbeZa.UI.Core.Models;

namespace LanbeZa.UI.Core.Abstracts;

/// <summary>The dialog a request hands to hi-dialog-host.</summary>
public interface IHiDialogService
{
    DialogRequest? Request { get; }
    void Show(DialogRequest request);
}
