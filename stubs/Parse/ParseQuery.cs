// Stand-in for the Parse client's ParseQuery: filters, sorts and limits the rows of the local server file.
using System;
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

        /// <summary>
        /// Like OrderByDescending and Limit, this changes this query and returns it, unlike the
        /// Parse client's ParseQuery, whose methods leave the query unchanged and return a new one.
        /// </summary>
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
            ParseException error;
            return ParseClient.Reply(find(out error), error);
        }

        /// <summary>Faults with ObjectNotFound when no row matches.</summary>
        public Task<T> FirstAsync()
        {
            ParseException error;
            T first = find(out error).FirstOrDefault();
            return ParseClient.Reply(first, error ?? (first != null ? null :
                new ParseException(ParseException.ErrorCode.ObjectNotFound, "No results matched the query.")));
        }

        public Task<T> FirstOrDefaultAsync()
        {
            ParseException error;
            return ParseClient.Reply(find(out error).FirstOrDefault(), error);
        }

        /// <summary>Rows that can't be read give no rows and a ConnectionFailed error, as a server that can't answer.</summary>
        private IEnumerable<T> find(out ParseException error)
        {
            error = null;
            JToken table;
            try { table = ParseClient.Read()[_className]; }
            catch (Exception e)
            {
                error = new ParseException(ParseException.ErrorCode.ConnectionFailed, e.Message);
                return Enumerable.Empty<T>();
            }
            IEnumerable<JObject> rows = table == null ? Enumerable.Empty<JObject>() : table.Children<JObject>();
            // A missing key counts as null.
            rows = rows.Where(r => _where.All(w => JToken.DeepEquals(r[w.Key] ?? JValue.CreateNull(), w.Value)));
            if (_orderByDescending != null)
                rows = rows.OrderByDescending(r => (JValue)r[_orderByDescending] ?? JValue.CreateNull());
            return rows.Take(_limit).Select(r => (T)new ParseObject(_className, r)).ToList();
        }
    }
}
