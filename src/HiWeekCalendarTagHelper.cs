/*
 * Renders a week calendar as a section holding previous, today and next navigation buttons, a
 * status line, seven day sections and, optionally, a list of unscheduled items. Process first
 * resolves the time zone and the week's first day and checks item ids, then builds each part and
 * appends them in that order. Each day keeps only the items whose Start lies inside the UTC range
 * from HiDateTimeConversion.WeekRange and whose local date in the zone equals that day. Card
 * renders one item for both the day sections and the unscheduled list.
 */
using System.Globalization;
using LanbeZa.UI.Core.Localization;
using LanbeZa.UI.Core.Models;
using LanbeZa.UI.Core.Security;
using LanbeZa.UI.Core.Services;
using LanbeZa.UI.Mvc.Rendering;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.TagHelpers;
namespace LanbeZa.UI.Mvc.TagHelpers;
[HtmlTargetElement("hi-week-calendar")]
public sealed class HiWeekCalendarTagHelper : HiTagHelper
{
  public DateOnly WeekStart { get; set; }
  public DayOfWeek FirstDayOfWeek { get; set; } = DayOfWeek.Monday;
  public string TimeZoneId { get; set; } = "UTC";
  public IReadOnlyList<HiCalendarItem> Items { get; set; } = [];
  public Func<HiCalendarItem, IHtmlContent>? ItemTemplate { get; set; }
  public bool Busy { get; set; }
  public TimeProvider TimeProvider { get; set; } = TimeProvider.System;
  public DateOnly? Today { get; set; }
  public bool ShowUnscheduled { get; set; }
  public override void Process(TagHelperContext context, TagHelperOutput output)
  {
    TimeZoneInfo zone = HiDateTimeConversion.Validate(TimeZoneId);
    var date = HiDateTimeConversion.WeekStart(WeekStart, FirstDayOfWeek);
    var range = HiDateTimeConversion.WeekRange(date, TimeZoneId, FirstDayOfWeek);
    // Ids must be nonblank and distinct under ordinal comparison, so "a" and "A" pass but two "a"
    // items throw; an empty Items list passes.
    if (Items.Any(item => string.IsNullOrWhiteSpace(item.Id)) || Items.Select(item => item.Id).Distinct(StringComparer.Ordinal).Count() != Items.Count)
      throw new ArgumentException("Calendar keys must be nonempty and unique.");
    var text = new HiLocalizationService();
    Element(output,"section","hi-week-calendar");
    output.Attributes.SetAttribute("aria-label",text.GetText("WeekCalendar"));
    output.Attributes.SetAttribute("aria-busy",Busy.ToString().ToLowerInvariant());
    TagBuilder navigation=HiHtml.Tag("div","hi-calendar-navigation");
    // Previous and next step seven days from date. The Today target uses Today if set, else the
    // current instant from TimeProvider converted into the zone and cut to its local date, then
    // passed through WeekStart like the shown week.
    foreach(var week in new[]{("PreviousWeek",date.AddDays(-7)),("Today",HiDateTimeConversion.WeekStart(Today ?? DateOnly.FromDateTime(TimeZoneInfo.ConvertTime(TimeProvider.GetUtcNow(),zone).DateTime),FirstDayOfWeek)),("NextWeek",date.AddDays(7))})
    {
      var button=HiHtml.Tag("button","hi-button hi-button-secondary",text.GetText(week.Item1));
      // Invariant "yyyy-MM-dd" keeps the week value the same whatever the request culture is.
      button.Attributes["type"]="button"; button.Attributes["data-hi-week"]=week.Item2.ToString("yyyy-MM-dd",CultureInfo.InvariantCulture);
      if(Busy)button.Attributes["disabled"]="disabled";
      navigation.InnerHtml.AppendHtml(button);
    }
    // Shows date through date plus six days in the current culture's short date format, followed
    // by the zone id and the Loading text while Busy.
    var status=HiHtml.Tag("p",null,$"{date:d} – {date.AddDays(6):d} · {TimeZoneId}{(Busy?" "+text.GetText("Loading"):"")}");
    status.Attributes["role"]="status";
    var days=HiHtml.Tag("div","hi-calendar-days");
    for(int offset=0;offset<7;offset++)
    {
      var day=date.AddDays(offset);
      var section=HiHtml.Tag("section","hi-calendar-day");
      section.InnerHtml.AppendHtml(HiHtml.Tag("h3",null,day.ToString("dddd d MMM")));
      // A null Start makes both lifted comparisons false, so && stops before the Start!
      // dereference. Ties on Start are broken by ordinal Id so order is stable.
      var entries=Items.Where(item=>item.Start>=range.StartUtc&&item.Start<range.EndUtc&&DateOnly.FromDateTime(TimeZoneInfo.ConvertTime(item.Start!.Value,zone).DateTime)==day).OrderBy(item=>item.Start).ThenBy(item=>item.Id,StringComparer.Ordinal).ToArray();
      foreach(var item in entries)section.InnerHtml.AppendHtml(Card(item,zone));
      if(entries.Length==0)section.InnerHtml.AppendHtml(HiHtml.Tag("p","hi-muted",text.GetText("NoEvents")));
      days.InnerHtml.AppendHtml(section);
    }
    output.Content.AppendHtml(navigation).AppendHtml(status).AppendHtml(days);
    // Only items with no Start are listed, ordered by Id; the heading is written even when there
    // are none.
    if(ShowUnscheduled){var unscheduled=HiHtml.Tag("section","hi-calendar-unscheduled");unscheduled.InnerHtml.AppendHtml(HiHtml.Tag("h3",null,text.GetText("Unscheduled")));foreach(var item in Items.Where(item=>item.Start is null).OrderBy(item=>item.Id,StringComparer.Ordinal))unscheduled.InnerHtml.AppendHtml(Card(item,zone));output.Content.AppendHtml(unscheduled);}
  }
  private TagBuilder Card(HiCalendarItem item,TimeZoneInfo zone)
  {
    // Hrefs that IsSafeLink accepts become an anchor; a null or empty Href gives a button carrying
    // the item id; any other Href gives a div and the href is dropped.
    bool link=HiUrlPolicy.IsSafeLink(item.Href); var element=HiHtml.Tag(link?"a":(string.IsNullOrEmpty(item.Href)?"button":"div"),"hi-calendar-card"); if(link)element.Attributes["href"]=item.Href;else if(string.IsNullOrEmpty(item.Href)){element.Attributes["type"]="button";element.Attributes["data-hi-calendar-item"]=item.Id;}
    // The visible time is HH:mm in the zone, while the datetime attribute keeps the original
    // offset in round-trip "O" form.
    if(item.Start is DateTimeOffset start){var time=HiHtml.Tag("time",null,TimeZoneInfo.ConvertTime(start,zone).ToString("HH:mm"));time.Attributes["datetime"]=start.ToString("O");element.InnerHtml.AppendHtml(time);}
    element.InnerHtml.AppendHtml(HiHtml.Tag("strong",null,item.Title));
    if(ItemTemplate is not null)element.InnerHtml.AppendHtml(ItemTemplate(item));
    return element;
  }
}
