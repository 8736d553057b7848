// Stand-in for the Parse client's ParseObject and ParseUser: one row of a class, saved to the local server file.
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
    public class ParseObject
    {
        private readonly JObject _row;

        public ParseObject(string className) : this(className, new JObject())
        {
        }

        internal ParseObject(string className, JObject row)
        {
            ClassName = className;
            _row = row;
        }

        public string ClassName { get; private set; }
        public string ObjectId { get { return (string)_row["objectId"]; } }
        public DateTime? CreatedAt { get { return (DateTime?)_row["createdAt"]; } }

        public object this[string key]
        {
            get { return Get<object>(key); }
            set { _row[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value); }
        }

        /// <summary>The stored value converted to T; a missing key gives default(T).</summary>
        public T Get<T>(string key)
        {
            JToken value = _row[key];
            return value == null ? default(T) : value.ToObject<T>();
        }

        /// <summary>Adds the row (giving it an id and creation time) or replaces the stored row with the same id.</summary>
        public Task SaveAsync()
        {
            JObject rows = ParseClient.Read();
            JArray table = (JArray)(rows[ClassName] ?? (rows[ClassName] = new JArray()));
            JToken stored = table.FirstOrDefault(r => ObjectId != null && (string)r["objectId"] == ObjectId);
            if (stored != null)
            {
                stored.Replace(_row.DeepClone());
            }
            else
            {
                _row["objectId"] = Guid.NewGuid().ToString("N").Substring(0, 10);
                _row["createdAt"] = DateTime.UtcNow;
                table.Add(_row.DeepClone());
            }
            ParseClient.Write(rows);
            return ParseClient.Reply(true);
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className);
        }
    }

    /// <summary>A user is a row of class "_User"; signing up saves it and gives it its id.</summary>
    public class ParseUser : ParseObject
    {
        public ParseUser() : base("_User")
        {
        }

        public Task SignUpAsync()
        {
            return SaveAsync();
        }
    }
}
