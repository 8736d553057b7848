// Stand-in for the Parse client's connection to its server: the server's rows live in one local JSON file.
using System;
using System.Collections;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
    /// <summary>
    /// The file holds { "ClassName": [ row, ... ] }; each row has "objectId" and "createdAt" besides its
    /// own keys. It is read again for every request, so rows added by hand are seen.
    /// </summary>
    public static class ParseClient
    {
        private static string _dataFile;

        /// <summary>The JSON file of rows; by default parse.json in the data folder.</summary>
        public static string DataFile
        {
            get { return _dataFile ?? Path.Combine(UnityEngine.Application.persistentDataPath, "parse.json"); }
            set { _dataFile = value; }
        }

        internal static JObject Read()
        {
            return File.Exists(DataFile) ? JObject.Parse(File.ReadAllText(DataFile)) : new JObject();
        }

        internal static void Write(JObject rows)
        {
            File.WriteAllText(DataFile, rows.ToString());
        }

        /// <summary>The request is done at once; its answer (or error) comes at the end of the frame, as over a network.</summary>
        internal static Task<T> Reply<T>(T result, Exception error = null)
        {
            var answer = new TaskCompletionSource<T>();
            Action reply = null;
            reply = () =>
            {
                UnityEngine.Engine.FrameEnded -= reply;
                if (error != null) answer.SetException(error);
                else answer.SetResult(result);
            };
            UnityEngine.Engine.FrameEnded += reply;
            return answer.Task;
        }
    }

    public static class ParseExtensions
    {
        /// <summary>A coroutine that waits, frame by frame, until the task is done.</summary>
        public static IEnumerator AsCoroutine(this Task t)
        {
            while (!t.IsCompleted)
                yield return null;
        }
    }
}
