/*
 * A numeric field whose constructor sets Step to "0.01", so the field steps in hundredths.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace LanbeZa.UI.Mvc.TagHelpers;

[HtmlTargetElement("hi-currency-field")]
public sealed class HiCurrencyFieldTagHelper : HiNumericFieldTagHelper
{
    public HiCurrencyFieldTagHelper(IHtmlGenerator generator, IModelMetadataProvider metadata) : base(generator, metadata) => Step = "0.01";
}
