namespace Newtonsoft.Json.ObservableSupport
{
  /// <summary>
  /// Raises PropertyChanging before a property value changes.
  /// </summary>
  public interface INotifyPropertyChanging
  {
    event PropertyChangingEventHandler PropertyChanging;
  }
}
