namespace Newtonsoft.Json.ObservableSupport
{
  /// <summary>
  /// Handler for a property that is about to change.
  /// </summary>
  public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
