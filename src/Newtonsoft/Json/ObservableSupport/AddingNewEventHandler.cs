namespace Newtonsoft.Json.ObservableSupport
{
  /// <summary>
  /// Handler for the adding-new event.
  /// </summary>
  public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
}
