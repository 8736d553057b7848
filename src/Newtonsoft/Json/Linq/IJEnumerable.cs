using System.Collections;
using System.Collections.Generic;

namespace Newtonsoft.Json.Linq
{
  /// <summary>
  /// Sequence of tokens that can be indexed by key across every item.
  /// </summary>
  public interface IJEnumerable<T> : IEnumerable<T> where T :  JToken
  {
    IJEnumerable<JToken> this[object key] { get; }
  }
}
