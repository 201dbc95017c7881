/*
 * Checks each feature area of the UI library against exact HTML fragments. Most tests render one
 * tag helper through Hi and compare the decoded markup, so attribute order and spacing in the
 * output matter. The date-time and grid tests instead call the example app over HTTP through the
 * WebApplicationFactory fixture, which drives HomeController's GET and POST actions.
 */
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using LanbeZa.UI.Core.Abstracts;
using LanbeZa.UI.Core.Enums;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Services;
using LanbeZa.UI.Mvc.TagHelpers;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;

namespace LanbeZa.UI.Mvc.Tests;

/// <summary>One test for each job in shared/JOBS.md, numbered as there.</summary>
public sealed class JobTests(WebApplicationFactory<Program> example) : IClassFixture<WebApplicationFactory<Program>>
{
    /// <summary>
    /// Model for the field tests: the Display name becomes the label text, and Active feeds the
    /// switch.
    /// </summary>
    public sealed class Account
    {
        [Display(Name = "E-mail")] public string Email { get; set; } = string.Empty;
        public bool Active { get; set; }
    }

    /// <summary>
    /// Yields every data-hi-row value in document order; these are the row keys, and the example
    /// uses names as keys.
    /// </summary>
    private static IEnumerable<string> Rows(string html) => Regex.Matches(html, "data-hi-row=\"([^\"]+)\"").Select(m => m.Groups[1].Value);

    /// <summary>
    /// Posts the two parts the date-time binder reads for the when parameter, the local text and an
    /// offset in minutes, and returns the decoded page.
    /// </summary>
    private async Task<string> Post(string local, string offset = "")
    {
        var response = await example.CreateClient().PostAsync("/", new FormUrlEncodedContent([new("when.Local", local), new("when.Offset", offset)]));
        return WebUtility.HtmlDecode(await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Job01_ButtonsAndLinks_LinkOnlyToSafeEnabledTargets()
    {
        // Given an Href, the button becomes an anchor, and the trailing space in the class list is
        // part of the expected markup.
        var button = await Hi.Html<HiButtonTagHelper>(b => { b.Text = "Open"; b.Href = "/orders?tab=open"; b.Variant = HiVariant.Danger; });
        Assert.Equal("<a class=\"hi-button hi-button-danger hi-size-medium \" href=\"/orders?tab=open\" aria-busy=\"false\">Open</a>", button);
        // A javascript: target is refused, so the link loses its href and becomes a span marked
        // aria-disabled.
        Assert.Equal("<span class=\"hi-link\" aria-disabled=\"true\">Bad</span>", await Hi.Html<HiLinkTagHelper>(l => { l.Text = "Bad"; l.Href = "javascript:alert(1)"; }));
        // Group items with an Href become anchors, and the others become buttons carrying their
        // Id; Disabled adds the disabled attribute.
        var group = await Hi.Html<HiButtonGroupTagHelper>(g => g.Items = [new() { Id = "edit", Label = "Edit", Href = "/edit" }, new() { Id = "archive", Label = "Archive", Disabled = true }]);
        Assert.Contains("<a class=\"hi-button hi-button-secondary\" href=\"/edit\">Edit</a>", group);
        Assert.Contains("data-hi-action=\"archive\" disabled=\"disabled\" type=\"button\">Archive</button>", group);
        // Disabling the split button disables the primary action, the menu summary and every item,
        // even an item with an Href, which then renders as a button.
        var split = await Hi.Html<HiSplitButtonTagHelper>(s => { s.Text = "Save"; s.Items = [new() { Id = "draft", Label = "Save draft", Href = "/draft" }]; s.Disabled = true; });
        Assert.Contains("data-hi-action=\"primary\" disabled=\"disabled\"", split);
        Assert.Contains("aria-disabled=\"true\" class=\"hi-button hi-button-secondary\">Actions</summary>", split);
        Assert.Contains("data-hi-action=\"draft\" disabled=\"disabled\" type=\"button\">Save draft</button>", split);
    }

    [Fact]
    public async Task Job02_FormFields_BindLabelHintModelStateErrorsAndCompanions()
    {
        // The error goes into the ModelState the view wraps, so the field finds it under its For
        // name.
        var state = new ModelStateDictionary();
        state.AddModelError("Email", "Email is taken");
        var view = Hi.View(new Account { Email = "ala@example.pl", Active = true }, state);
        var email = await Hi.Html<HiEmailFieldTagHelper>(f => { f.For = Hi.For<Account>(view, "Email"); f.Hint = "Work address"; }, view);
        Assert.Contains("<label for=\"Email\">E-mail</label>", email);
        // Hint and error ids are joined in aria-describedby with the hint first, and any error
        // sets aria-invalid.
        Assert.Contains("aria-describedby=\"Email-hint Email-errors\" aria-invalid=\"true\"", email);
        Assert.Contains("name=\"Email\" type=\"email\" value=\"ala@example.pl\"", email);
        Assert.Contains("<ul class=\"hi-field-errors\" id=\"Email-errors\"><li>Email is taken</li></ul>", email);
        var active = await Hi.Html<HiSwitchTagHelper>(f => f.For = Hi.For<Account>(view, "Active"), view);
        Assert.Contains("aria-checked=\"true\"", active);
        // The hidden false input lets an unchecked switch still post a value, as MVC checkboxes
        // do.
        Assert.Contains("<input name=\"Active\" type=\"hidden\" value=\"false\" />", active);
        // A text field with neither For nor Name set throws.
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiTextFieldTagHelper>(_ => { }));
    }

    [Fact]
    public async Task Job03_DateTimePicker_PostsLocalTimeThatBindsToAnInstant()
    {
        // In winter Warsaw is one hour ahead of UTC, so the posted local time comes back one hour
        // earlier.
        Assert.Contains("Scheduled at 2026-03-10 08:15 UTC", await Post("2026-03-10T09:15"));
        // This local time occurs twice when the clocks go back, and the posted offset of 60
        // minutes picks one of them: 02:30 local becomes 01:30 UTC.
        Assert.Contains("Scheduled at 2026-10-25 01:30 UTC", await Post("2026-10-25T02:30", "60"));
        // A local time skipped when the clocks go forward has no instant. The page shows the
        // status message, keeps the typed value in the input and shows no scheduled text.
        var gap = await Post("2026-03-29T02:30");
        Assert.Contains("role=\"status\">This local time does not exist in the time zone.</div>", gap);
        Assert.Contains("value=\"2026-03-29T02:30\"", gap);
        Assert.DoesNotContain("Scheduled at", gap);
    }

    [Fact]
    public async Task Job04_LoginForm_CarriesAntiforgeryFieldsAndItsOwnErrors()
    {
        var state = new ModelStateDictionary();
        state.AddModelError("Login.Password", "Wrong password");
        state.AddModelError("Other.Field", "Not this form");
        // Only errors under the form's Prefix reach the form, so the Other.Field error must stay
        // out.
        var html = await Hi.Html<HiLoginFormTagHelper>(f => { f.Prefix = "Login"; f.Action = "/account/login"; f.Model = new() { Email = "ala@example.pl", Password = "secret" }; }, Hi.View(state: state));
        Assert.StartsWith("<form class=\"hi-identity-form\" method=\"post\" data-hi-identity=\"true\" aria-busy=\"false\" action=\"/account/login\">", html);
        Assert.Contains("name=\"__RequestVerificationToken\" type=\"hidden\"", html);
        Assert.Contains("name=\"Login.Email\" required=\"required\" type=\"email\" value=\"ala@example.pl\"", html);
        Assert.Contains("name=\"Login.RememberMe\"", html);
        // The model's password is never written back into the page.
        Assert.DoesNotContain("secret", html);
        Assert.Contains("<li>Wrong password</li>", html);
        Assert.DoesNotContain("Not this form", html);
        Assert.Contains("type=\"submit\">Sign in</button>", html);
        // A refused action URL makes the form throw instead of rendering.
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiForgotPasswordFormTagHelper>(f => f.Action = "javascript:alert(1)"));
    }

    [Fact]
    public async Task Job05_DataGrid_PagesSortsFiltersAndSelects()
    {
        var client = example.CreateClient();
        // Eight names sorted descending, shown on page 2 at the controller's size of 3: skip 3 and
        // take 3, which gives the fourth to sixth names.
        var sorted = WebUtility.HtmlDecode(await client.GetStringAsync("/?Page=2&Sorts[0].Field=Name&Sorts[0].Direction=Descending"));
        Assert.Equal(["Ewa", "Dawid", "Celina"], Rows(sorted));
        // The active sort's header links back to page 1 with the direction flipped to Ascending,
        // while aria-sort and the arrow show the current direction.
        Assert.Contains("<th aria-sort=\"descending\" scope=\"col\"><a class=\"hi-sort-header\" href=\"/?Page=1&PageSize=3&Sorts%5B0%5D.Field=Name&Sorts%5B0%5D.Direction=Ascending\">Name ↓</a>", sorted);
        // HasMore holds because 2 × 3 = 6 < 8, so a next link to page 3 follows the page number
        // and total.
        Assert.Contains("<span>Page 2 · Total: 8</span><a class=\"hi-button hi-button-secondary\" href=\"/?Page=3&", sorted);
        Assert.Equal(["Dawid"], Rows(WebUtility.HtmlDecode(await client.GetStringAsync("/?Filters[0].Field=Name&Filters[0].Value=DA"))));
        var grid = await Hi.Html<HiDataGridTagHelper>(g =>
        {
            // SelectedKeys decides which checkboxes are checked, and each checkbox posts its row
            // key under the name SelectedKeys.
            g.Href = "/people"; g.Selectable = true; g.SelectedKeys = new HashSet<string> { "b" };
            g.Columns = [new() { Key = "Name", Label = "Name" }];
            g.Result = new() { Items = [new() { Key = "a", Values = new Dictionary<string, string?> { ["Name"] = "Ann" } }, new() { Key = "b" }] };
        });
        Assert.Contains("<input aria-label=\"Select a\" name=\"SelectedKeys\" type=\"checkbox\" value=\"a\" /></td><td>Ann</td>", grid);
        Assert.Contains("<input aria-label=\"Select b\" checked=\"checked\" name=\"SelectedKeys\" type=\"checkbox\" value=\"b\" /></td><td></td>", grid);
    }

    [Fact]
    public async Task Job06_Charts_WriteTheDataAsAnAccessibleTable()
    {
        // The second Sales value is NaN, so the table shows No data and the JSON payload carries
        // null.
        var model = new ChartModel { Labels = ["Jan", "Feb"], Unit = "PLN", Series = [new() { Label = "Sales", Values = [4, double.NaN] }, new() { Label = "Costs", Values = [2, 3] }] };
        var html = await Hi.Html<HiBarChartTagHelper>(c => { c.Id = "sales"; c.Model = model; c.AccessibleSummary = "Monthly sales"; });
        Assert.Contains("<figcaption id=\"sales-summary\">Monthly sales PLN</figcaption>", html);
        Assert.Contains("<th scope=\"col\">Sales</th><th scope=\"col\">Costs</th>", html);
        Assert.Contains("<th scope=\"row\">Jan</th><td>4</td><td>2</td></tr><tr><th scope=\"row\">Feb</th><td>No data</td><td>3</td>", html);
        Assert.Contains("\"values\":[4,null]", html);
        // The same model without an AccessibleSummary throws. The pie chart rule test renders with
        // only a summary set, so the summary is the missing requirement here.
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiLineChartTagHelper>(c => c.Model = model));
    }

    [Fact]
    public async Task Job07_DialogHost_OpensTheRequestGivenToTheDialogService()
    {
        var view = Hi.View();
        var dialogs = view.HttpContext.RequestServices.GetRequiredService<IHiDialogService>();
        dialogs.Show(new DialogRequest { Title = "Delete order?", Body = "It can't be undone.", Actions = [new() { Id = "keep", Label = "Keep", Kind = HiDialogActionKind.Cancel }, new() { Id = "delete", Label = "Delete", Kind = HiDialogActionKind.Destructive }] });
        var html = await Hi.Html<HiDialogHostTagHelper>(h => { h.Id = "order"; h.Request = dialogs.Request; }, view);
        // The Id prefixes the title and body ids that the ARIA attributes point at, and a present
        // request marks the dialog open.
        Assert.Contains("aria-describedby=\"order-body\" aria-labelledby=\"order-title\" class=\"hi-dialog\" data-hi-dialog=\"true\" data-hi-dialog-open=\"true\"", html);
        Assert.Contains("<h2 id=\"order-title\">Delete order?</h2>", html);
        // The Cancel action gets autofocus and is marked as cancel, and the Destructive action
        // gets the danger style.
        Assert.Contains("autofocus=\"autofocus\" class=\"hi-button hi-button-secondary\" data-hi-dialog-action=\"keep\" data-hi-dialog-cancel=\"true\"", html);
        Assert.Contains("class=\"hi-button hi-button-danger\" data-hi-dialog-action=\"delete\" data-hi-dialog-cancel=\"false\"", html);
        // Given only a title, the confirm dialog supplies its own Cancel and Confirm buttons.
        var confirm = await Hi.Html<HiConfirmDialogTagHelper>(d => d.Request = new() { Title = "Proceed?" });
        Assert.Contains(">Cancel</button>", confirm);
        Assert.Contains("data-hi-dialog-action=\"confirm\" data-hi-dialog-cancel=\"false\" type=\"button\">Confirm</button>", confirm);
    }

    [Fact]
    public async Task Job08_Notifications_ToastHostAndStatusFromTheToastService()
    {
        var view = Hi.View();
        var toasts = view.HttpContext.RequestServices.GetRequiredService<IHiToastService>();
        // Three toasts share a DedupKey, so they render as one card showing the last Id, save-2,
        // and ×3; with the error toast that makes two articles.
        for (var i = 0; i < 3; i++) toasts.Show(new ToastMessage { Id = $"save-{i}", DedupKey = "saved", Title = "Saved", Severity = HiSeverity.Success });
        toasts.Show(new ToastMessage { Id = "failed", Title = "Failed", Severity = HiSeverity.Error });
        var html = await Hi.Html<HiToastHostTagHelper>(h => h.Messages = toasts.Messages, view);
        Assert.Equal(2, Regex.Matches(html, "<article").Count);
        Assert.Contains("data-hi-duration=\"6000\" data-hi-toast=\"save-2\" role=\"status\"><div class=\"hi-toast-body\"><strong>Saved ×3</strong>", html);
        // The success toast carries a duration and role status, while the error toast gets
        // duration 0 and role alert.
        Assert.Contains("data-hi-duration=\"0\" data-hi-toast=\"failed\" role=\"alert\"", html);
        var status = await Hi.Html<HiSystemStatusTagHelper>(s => { s.Severity = HiSeverity.Danger; s.Title = "Outage"; s.Message = "Payments are down"; s.Action = new() { Label = "Details", Href = "javascript:x" }; });
        // The status action's javascript: href is dropped, and the expected markup has no action
        // at all.
        Assert.Equal("<div class=\"hi-alert-container\"><section class=\"hi-alert hi-severity-danger\" role=\"alert\"><strong>Outage</strong><p>Payments are down</p></section></div>", status);
    }

    [Fact]
    public async Task Job09_PageStates_ShowTitleReferenceAndRetry()
    {
        // No heading is set, so the default text is used, and the correlation id is shown in code
        // as a reference.
        var html = await Hi.Html<HiErrorStateTagHelper>(s => { s.Id = "load"; s.CorrelationId = "abc-123"; s.RetryAction = new() { Id = "retry", Label = "Retry", Href = "/orders" }; });
        Assert.Contains("role=\"alert\" aria-busy=\"false\" aria-labelledby=\"load-title\" id=\"load\"><h2 id=\"load-title\">Something went wrong</h2>", html);
        Assert.Contains("Reference: <code>abc-123</code>", html);
        Assert.Contains("<a class=\"hi-button hi-button-secondary\" href=\"/orders\">Retry</a>", html);
        // A refused retry href turns the action into a button that carries its Id.
        var unsafeRetry = await Hi.Html<HiSessionExpiredTagHelper>(s => s.RetryAction = new() { Id = "login", Label = "Sign in", Href = "javascript:login()" });
        Assert.Contains("<button class=\"hi-button hi-button-secondary\" data-hi-action=\"login\" type=\"button\">Sign in</button>", unsafeRetry);
        Assert.Equal(8, Regex.Matches(await Hi.Html<HiSkeletonTagHelper>(s => s.Lines = 20), "hi-skeleton-line").Count);
        Assert.Contains("role=\"status\" aria-busy=\"false\"", await Hi.Html<HiLoadingStateTagHelper>(s => s.Busy = false));
    }

    [Fact]
    public async Task Job10_CardsAndMetrics_ShowValuesTrendsAndSafeLinks()
    {
        var kpi = await Hi.Html<HiMetricCardTagHelper>(k => { k.Label = "Uptime"; k.ValueText = "99.9"; k.Unit = "%"; k.TrendText = "+0.1"; k.Evaluation = HiTrendEvaluation.Positive; k.Severity = HiSeverity.Success; });
        // Value and Unit are joined with a space, Evaluation gives the trend its is-positive
        // class, and Severity becomes data-hi-severity.
        Assert.Equal("<article class=\"hi-card hi-kpi-card\" data-hi-severity=\"success\"><h3 class=\"hi-kpi-label\">Uptime</h3><p class=\"hi-kpi-value hi-number\">99.9 %</p><span class=\"hi-trend is-positive\">+0.1</span></article>", kpi);
        var card = await Hi.Html<HiServiceCardTagHelper>(c => { c.Title = "Orders"; c.Href = "data:text/html,x"; c.Icon = "/icons/orders.svg"; });
        // The data: href is refused, so the card is not a link, while the icon path is accepted
        // and rendered with an empty alt.
        Assert.Equal("<article class=\"hi-card\"><img alt=\"\" class=\"hi-card-icon\" src=\"/icons/orders.svg\"></img><h3>Orders</h3></article>", card);
        // An undefined severity falls back to the neutral class.
        Assert.Contains("hi-badge hi-severity-neutral", await Hi.Html<HiStatusBadgeTagHelper>(b => { b.Text = "Odd"; b.Severity = (HiSeverity)42; }));
        // Value 150 is clamped to Max 120, and the 20..120 range is rescaled to 0..100: (120 − 20)
        // / 100 × 100 = 100.
        var progress = await Hi.Html<HiProgressBarTagHelper>(p => { p.Label = "Upload"; p.Min = 20; p.Max = 120; p.Value = 150; });
        Assert.Contains("max=\"100\" value=\"100\"", progress);
    }

    [Fact]
    public async Task Job11_Navigation_LinksGroupsBreadcrumbsAndTheUserMenu()
    {
        // Each nav link's aria-label is the label's first letter followed by the label. The active
        // item gets aria-current, the javascript: item becomes a disabled span, and a parent with
        // Children becomes a details group.
        var nav = await Hi.Html<HiNavMenuTagHelper>(n => n.Items = [new() { Label = "Orders", Href = "/orders", IsActive = true }, new() { Label = "Evil", Href = "javascript:x" }, new() { Label = "Admin", Children = [new() { Label = "Users", Href = "/admin/users" }] }]);
        Assert.Contains("<a aria-current=\"page\" aria-label=\"O Orders\" class=\"hi-nav-link is-active\" href=\"/orders\" title=\"Orders\">", nav);
        Assert.Contains("<span aria-disabled=\"true\" aria-label=\"E Evil\" class=\"hi-nav-link\" title=\"Evil\">", nav);
        Assert.Contains("<details class=\"hi-nav-group\"><summary>Admin</summary><ul><li class=\"hi-nav-item\"><a aria-label=\"U Users\" class=\"hi-nav-link\" href=\"/admin/users\"", nav);
        // Of five crumbs, the ordered list starts at the second and stops before the last, which
        // is written as the current-page span.
        var crumbs = await Hi.Html<HiBreadcrumbsTagHelper>(b => b.Links = new[] { "Home", "Shop", "Books", "Poetry", "Szymborska" }.Select(l => new HiLinkItem { Label = l, Href = "/" + l }).ToArray());
        Assert.Contains("<ol><li><a href=\"/Shop\">Shop</a></li><li><a href=\"/Books\">Books</a></li><li><a href=\"/Poetry\">Poetry</a></li></ol>", crumbs);
        Assert.Contains("<span aria-current=\"page\">Szymborska</span>", crumbs);
        // The refused avatar URL gives a text avatar showing the name's first letter. Options with
        // an Href become links, and the other option becomes a button.
        var menu = await Hi.Html<HiUserMenuTagHelper>(m => { m.User = new() { DisplayName = "Łucja Nowak", AvatarUrl = "javascript:x" }; m.Options = [new() { Id = "profile", Label = "Profile", Href = "/me" }, new() { Id = "logout", Label = "Sign out" }]; });
        Assert.Contains("<span class=\"hi-avatar\" role=\"img\" aria-label=\"Łucja Nowak\"><span aria-hidden=\"true\">Ł</span></span>", menu);
        Assert.Contains("<summary class=\"hi-button hi-button-secondary\">Łucja Nowak</summary><ul><li><a class=\"hi-button hi-button-secondary\" href=\"/me\">Profile</a></li><li><button class=\"hi-button hi-button-secondary\" data-hi-action=\"logout\" type=\"button\">Sign out</button>", menu);
        // With Allowed false, an accepted avatar URL shows as an image, and options render as
        // disabled buttons even when they have an Href.
        var locked = await Hi.Html<HiUserMenuTagHelper>(m => { m.User = new() { DisplayName = "Ala", AvatarUrl = "/a.png" }; m.Options = [new() { Id = "profile", Label = "Profile", Href = "/me" }]; m.Allowed = false; });
        Assert.Contains("<img alt=\"Ala\" src=\"/a.png\"></img>", locked);
        Assert.Contains("data-hi-action=\"profile\" disabled=\"disabled\"", locked);
    }

    [Fact]
    public async Task Job12_StructuredData_NestsExpandedItemsAndBoundsLists()
    {
        HiKeyValueItem[] items = [new() { Key = "order", Label = "Order", Value = "#12", Children = [new() { Key = "total", Label = "Total", Value = "40 PLN" }] }, new() { Key = "status", Label = "Status", Value = "Paid" }];
        // Only keys in ExpandedIds render open, and children nest as an inner key-value list.
        var list = await Hi.Html<HiKeyValueListTagHelper>(l => { l.Items = items; l.ExpandedIds = new HashSet<string> { "order" }; });
        Assert.Contains("<dt>Order</dt><dd><details open=\"open\"><summary>#12</summary><dl class=\"hi-key-value-list\"><div><dt>Total</dt><dd>40 PLN</dd></div></dl></details></dd>", list);
        Assert.Contains("<dt>Status</dt><dd>Paid</dd>", list);
        var tree = await Hi.Html<HiTreeViewTagHelper>(t => t.Items = items);
        // The generated labelledby id is matched by a pattern, and nodes start collapsed, so the
        // child group is hidden.
        Assert.Matches("<li aria-expanded=\"false\" aria-labelledby=\"[^\"]+\" aria-level=\"1\" aria-posinset=\"1\" aria-selected=\"false\" aria-setsize=\"2\" data-hi-key=\"order\"", tree);
        Assert.Contains("<ul hidden=\"hidden\" role=\"group\">", tree);
        var timeline = await Hi.Html<HiTimelineTagHelper>(t => t.Items = Enumerable.Range(0, 150).Select(i => new HiKeyValueItem { Key = $"k{i}", Label = $"Event {i}" }).ToArray());
        Assert.Equal(100, Regex.Matches(timeline, "<li>").Count);
        // Key b appears both as a child and as a root, and the tree rejects it.
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiTreeViewTagHelper>(t => t.Items = [new() { Key = "a", Children = [new() { Key = "b" }] }, new() { Key = "b" }]));
    }

    [Fact]
    public async Task Job13_WeekCalendar_PlacesItemsByLocalDateInTheZone()
    {
        var html = await Hi.Html<HiWeekCalendarTagHelper>(c =>
        {
            // The given start is a Wednesday, and the week shown starts on the Monday before it.
            // Previous goes back seven days from that Monday, while both Today and Next lead to
            // the following Monday, the week that contains Today.
            c.TimeZoneId = "Europe/Warsaw"; c.WeekStart = new DateOnly(2026, 3, 25); c.Today = new DateOnly(2026, 4, 2); c.ShowUnscheduled = true;
            c.Items = [new() { Id = "late", Title = "Late call", Start = DateTimeOffset.Parse("2026-03-28T23:30:00Z") }, new() { Id = "next", Title = "Next week", Start = DateTimeOffset.Parse("2026-03-29T22:00:00Z") }, new() { Id = "todo", Title = "Someday" }];
        });
        Assert.Contains("data-hi-week=\"2026-03-16\" type=\"button\">Previous week</button><button class=\"hi-button hi-button-secondary\" data-hi-week=\"2026-03-30\" type=\"button\">Today</button><button class=\"hi-button hi-button-secondary\" data-hi-week=\"2026-03-30\"", html);
        var days = html.Split("<section class=\"hi-calendar-day\">")[1..];
        Assert.Equal(7, days.Length);
        // 23:30 UTC falls after local midnight at +1, so the call lands in the last day and shows
        // 00:30.
        Assert.Contains("<time datetime=\"2026-03-28T23:30:00.0000000+00:00\">00:30</time><strong>Late call</strong>", days[6]);
        Assert.All(days[..6], day => Assert.Contains("No events", day));
        // The second item starts at 22:00 UTC, which is local midnight at +2 after the clocks
        // change. That is the start of the next week, so the item is left out.
        Assert.DoesNotContain("Next week</strong>", html);
        // An item without Start shows as an unscheduled card because ShowUnscheduled is on.
        Assert.Contains("<button class=\"hi-calendar-card\" data-hi-calendar-item=\"todo\" type=\"button\"><strong>Someday</strong>", html);
        await Assert.ThrowsAsync<ArgumentException>(() => Hi.Html<HiWeekCalendarTagHelper>(c => c.Items = [new() { Id = "a" }, new() { Id = "a" }]));
    }

    [Fact]
    public async Task Job14_Services_AreRegisteredAndTextsFollowTheUiCulture()
    {
        using var scope = Hi.App.CreateScope();
        Assert.IsType<HiLocalizationService>(scope.ServiceProvider.GetRequiredService<IHiLocalizationService>());
        Assert.IsType<HiToastService>(scope.ServiceProvider.GetRequiredService<IHiToastService>());
        Assert.IsType<HiDialogService>(scope.ServiceProvider.GetRequiredService<IHiDialogService>());
        // The UI culture is saved and restored in finally, so the change does not leak into later
        // code on this thread.
        var culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("en-GB");
            Assert.Contains("<h2 id=\"s-title\">Loading</h2>", await Hi.Html<HiLoadingStateTagHelper>(s => s.Id = "s"));
            CultureInfo.CurrentUICulture = new CultureInfo("pl-PL");
            Assert.Contains("<h2 id=\"s-title\">Ładowanie</h2>", await Hi.Html<HiLoadingStateTagHelper>(s => s.Id = "s"));
            // An unknown key comes back unchanged.
            Assert.Equal("NoSuchKey", scope.ServiceProvider.GetRequiredService<IHiLocalizationService>().GetText("NoSuchKey"));
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
