/*
 * A ScriptableObject asset holds a Build record: an XML-serializable object with an xmlVersion and
 * a list of versions. Build's PreSerialize runs its base hook and then the same hook on every
 * version in the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using System;

public class BuildPlusSO : ScriptableObject
{
	public BuildPlus.Build build;

}

namespace BuildPlus
{
[Serializable]
public class Build : XmlSerializableData<Build>
{
	public int xmlVersion;

	[XmlIgnore]
	public string releaseNotes;

	public List<Version> versions = new List<Version>();

	/// <summary>
	/// Gets the current Version.
	/// </summary>
	public Version CurrentVersion
	{
		get
		{ 
			// CurrentVersion returns the first entry of the list, so index 0 counts as current. An
			// empty list gives null rather than throwing.
			if(versions.Count > 0)
				return versions[0];

			return null;
		}
	}

	public override void PreSerialize()
	{
		base.PreSerialize();

		foreach (var version in versions) 
		{
			version.PreSerialize();
		}
	}

}
}
