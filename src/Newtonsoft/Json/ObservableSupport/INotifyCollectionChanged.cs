namespace Newtonsoft.Json.ObservableSupport
{
  /// <summary>
  /// Raises CollectionChanged whenever the collection changes.
  /// </summary>
  public interface INotifyCollectionChanged
  {
    event NotifyCollectionChangedEventHandler CollectionChanged;
  }
}
