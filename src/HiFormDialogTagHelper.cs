/*
 * Exposes HiDialogTagHelper's behavior under the hi-form-dialog element unchanged.
 */
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-form-dialog")]
public sealed class HiFormDialogTagHelper : HiDialogTagHelper;
