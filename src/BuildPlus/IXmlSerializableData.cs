/*
 * Declares two parameterless hooks, PreSerialize and PostDeserialize, for implementing types.
 */
namespace BuildPlus
{
  public interface IXmlSerializableData 
  {
    void PostDeserialize();
    void PreSerialize();
  }; 
}
