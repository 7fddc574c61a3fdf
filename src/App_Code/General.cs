using System;
using System.Globalization;

/// <summary>Helpers shared by the pages.</summary>
public class General
{
    static readonly string[] PageDateFormats = { "dd/MM/yyyy", "d/M/yyyy", "dd-MM-yyyy", "dd-MMM-yyyy", "d-MMM-yyyy", "yyyy-MM-dd" };

    /// <summary>Turns a date typed or picked on a page (dd/MM/yyyy, dd-MMM-yyyy, ...) into the
    /// data layer's yyyy-MM-dd; an empty date stays empty.</summary>
    public static string DateConversion(string PageDate)
    {
        if (string.IsNullOrEmpty(PageDate) || PageDate.Trim().Length == 0)
            return "";
        return DateTime.ParseExact(PageDate.Trim(), PageDateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None).ToString("yyyy-MM-dd");
    }

    /// <summary>"dell INDIA ltd" becomes "Dell India Ltd".</summary>
    public static string ToProperCase(string Text)
    {
        return Text == null ? null : CultureInfo.InvariantCulture.TextInfo.ToTitleCase(Text.Trim().ToLowerInvariant());
    }

    /// <summary>The current time in India (UTC+05:30).</summary>
    public static DateTime ConvertUTCTimeToIndianTime()
    {
        return DateTime.UtcNow.AddMinutes(330);
    }
}
