// Stand-in for the Parse client's analytics: each event is stored as a row of class "Analytics".
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
    public static class ParseAnalytics
    {
        public static Task TrackAppOpenedAsync()
        {
            return TrackEventAsync("AppOpened", null);
        }

        public static Task TrackEventAsync(string name, IDictionary<string, string> dimensions)
        {
            ParseObject row = new ParseObject("Analytics");
            row["Event"] = name;
            row["Dimensions"] = dimensions;
            return row.SaveAsync();
        }
    }
}
