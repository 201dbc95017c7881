/*
 * Builds one shared app so tag helpers get the same services as in the example, then renders each
 * helper against a fresh per-view scope. View and Html cooperate through that scope: Html resolves
 * the helper's constructor services from the view's RequestServices. A test that reads the toast
 * or dialog service from the same view therefore works with the helper's own instances.
 */
using System.Net;
using System.Text.Encodings.Web;
using LanbeZa.UI.Mvc.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;

namespace LanbeZa.UI.Mvc.Tests;

/// <summary>
/// Renders tag helpers as Razor does: services from a real app with AddHiMvc, a ViewContext over a
/// request, the [ViewContext] property set, ProcessAsync, and the written HTML read back decoded.
/// </summary>
internal static class Hi
{
    /// <summary>
    /// Built once for the whole test run, when the class is first used.
    /// </summary>
    public static readonly IServiceProvider App = Build();

    private static IServiceProvider Build()
    {
        var builder = WebApplication.CreateBuilder();
        builder.Services.AddControllersWithViews();
        builder.Services.AddHiMvc();
        return builder.Build().Services;
    }

    public static ViewContext View(object? model = null, ModelStateDictionary? state = null)
    {
        var http = new DefaultHttpContext { RequestServices = App.CreateScope().ServiceProvider };
        var action = new ActionContext(http, new RouteData(), new ActionDescriptor(), state ?? new());
        // Shares the action's ModelState, so errors and attempted values in the passed dictionary
        // reach the fields.
        var viewData = new ViewDataDictionary(App.GetRequiredService<IModelMetadataProvider>(), action.ModelState) { Model = model };
        var tempData = new TempDataDictionary(http, App.GetRequiredService<ITempDataProvider>());
        // With NoView and TextWriter.Null no page is rendered; only the tag helper output is read.
        return new ViewContext(action, new NoView(), viewData, tempData, TextWriter.Null, new HtmlHelperOptions());
    }

    /// <summary>The expression Razor makes of for="Email" over the view's model.</summary>
    public static ModelExpression For<TModel>(ViewContext view, string expression) =>
        App.GetRequiredService<ModelExpressionProvider>().CreateModelExpression(new ViewDataDictionary<TModel>(view.ViewData), expression);

    public static async Task<string> Html<T>(Action<T> set, ViewContext? view = null, string child = "") where T : TagHelper
    {
        view ??= View();
        var helper = ActivatorUtilities.CreateInstance<T>(view.HttpContext.RequestServices);
        // Razor fills [ViewContext] properties itself, and doing it here before set runs lets a
        // test override the value.
        foreach (var property in typeof(T).GetProperties().Where(p => p.IsDefined(typeof(ViewContextAttribute), true)))
            property.SetValue(helper, view);
        set(helper);
        var context = new TagHelperContext([], new Dictionary<object, object>(), Guid.NewGuid().ToString("N"));
        // The child content is the given string, taken as HTML.
        var output = new TagHelperOutput("hi", [], (_, _) => Task.FromResult<TagHelperContent>(new DefaultTagHelperContent().SetHtmlContent(child)));
        // Init runs before ProcessAsync, as it does in Razor.
        helper.Init(context);
        await helper.ProcessAsync(context, output);
        using var writer = new StringWriter();
        output.WriteTo(writer, HtmlEncoder.Default);
        // Decoded so that assertions compare plain characters rather than entities.
        return WebUtility.HtmlDecode(writer.ToString());
    }

    private sealed class NoView : IView
    {
        public string Path => string.Empty;
        public Task RenderAsync(ViewContext context) => Task.CompletedTask;
    }
}
