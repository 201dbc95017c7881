/*
 * Declares the closed option sets the UI components take, such as severity, style variant, size,
 * trend, sort order, dialog action role, chart kind, and the sign-in step, code mode and
 * identifier kind.
 */
namespace LanbeZa.UI.Core.Enums;

/// <summary>Neutral comes first: it is the default and the name renderers fall back to.</summary>
public enum HiSeverity { Neutral, Info, Success, Warning, Error, Danger }

public enum HiVariant { Primary, Secondary, Danger }

public enum HiSize { Small, Medium, Large }

public enum HiTrendDirection { Flat, Up, Down }

public enum HiTrendEvaluation { Neutral, Positive, Negative }

public enum HiSortDirection { Ascending, Descending }

public enum HiDialogActionKind { Primary, Secondary, Cancel, Destructive }

public enum HiChartKind { Bar, Line, Pie, Doughnut, Gauge, Heatmap, Sparkline, TimeSeries }

public enum HiSignInStep { Primary, Totp }

public enum HiTotpMode { None, OneTimeCode, RecoveryCode }

public enum HiSignInIdentifierKind { Username, Email }
