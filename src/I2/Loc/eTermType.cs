/*
 * Eight term kinds numbered 0 to 7, from Text through Object.
 */
using UnityEngine;

namespace I2.Loc
{
	public enum eTermType { Text, Font, Texture, AudioClip, GameObject, UIAtlas, UIFont, Object}
}
