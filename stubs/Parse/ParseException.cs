// Stand-in for the Parse client's error: the server's error code and message.
using System;

namespace Parse
{
    public class ParseException : Exception
    {
        public enum ErrorCode
        {
            ConnectionFailed = 100,
            ObjectNotFound = 101,
            InvalidSessionToken = 209
        }

        public ParseException(ErrorCode code, string message) : base(message)
        {
            Code = code;
        }

        public ErrorCode Code { get; private set; }
    }
}
