namespace Newtonsoft.Json.ObservableSupport
{
  /// <summary>
  /// Handler for changes to a collection.
  /// </summary>
  public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
}
