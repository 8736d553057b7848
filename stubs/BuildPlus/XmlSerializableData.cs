// Stand-in for the BuildPlus asset's serializable base: the hooks run around XML writing and reading.
namespace BuildPlus
{
	public abstract class XmlSerializableData<T> : IXmlSerializableData
	{
		public virtual void PreSerialize() {}

		public virtual void PostDeserialize() {}
	}
}
