// Stand-in for the Parse client's ParseQuery: filters, sorts and limits the rows of the local server file.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
    public class ParseQuery<T> where T : ParseObject
    {
        private readonly string _className;
        private readonly Dictionary<string, JToken> _where = new Dictionary<string, JToken>();
        private string _orderByDescending;
        private int _limit = 100;

        internal ParseQuery(string className)
        {
            _className = className;
        }

        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            _where[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
            return this;
        }

        public ParseQuery<T> OrderByDescending(string key)
        {
            _orderByDescending = key;
            return this;
        }

        public ParseQuery<T> Limit(int count)
        {
            _limit = count;
            return this;
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            return ParseClient.Reply(find());
        }

        /// <summary>Faults with ObjectNotFound when no row matches.</summary>
        public Task<T> FirstAsync()
        {
            T first = find().FirstOrDefault();
            return ParseClient.Reply(first, first != null ? null :
                new ParseException(ParseException.ErrorCode.ObjectNotFound, "No results matched the query."));
        }

        public Task<T> FirstOrDefaultAsync()
        {
            return ParseClient.Reply(find().FirstOrDefault());
        }

        private IEnumerable<T> find()
        {
            JToken table = ParseClient.Read()[_className];
            IEnumerable<JObject> rows = table == null ? Enumerable.Empty<JObject>() : table.Children<JObject>();
            // A missing key counts as null.
            rows = rows.Where(r => _where.All(w => JToken.DeepEquals(r[w.Key] ?? JValue.CreateNull(), w.Value)));
            if (_orderByDescending != null)
                rows = rows.OrderByDescending(r => (JValue)r[_orderByDescending] ?? JValue.CreateNull());
            return rows.Take(_limit).Select(r => (T)new ParseObject(_className, r)).ToList();
        }
    }
}
