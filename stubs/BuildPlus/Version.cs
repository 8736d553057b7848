// Stand-in for the BuildPlus asset's version entry: one release's major, minor and build numbers.
using System;

namespace BuildPlus
{
	[Serializable]
	public class Version : XmlSerializableData<Version>
	{
		public int major;
		public int minor;
		public int build;
	}
}
