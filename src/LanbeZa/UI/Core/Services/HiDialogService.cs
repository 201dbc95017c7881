/*
 * Keeps only the latest request, because each Show replaces the one before.
 */
using LanbeZa.UI.Core.Abstracts;
using LanbeZa.UI.Core.Models;

namespace LanbeZa.UI.Core.Services;

public sealed class HiDialogService : IHiDialogService
{
    public DialogRequest? Request { get; private set; }
    public void Show(DialogRequest request) => Request = request;
}
