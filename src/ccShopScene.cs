/*
 * Scene that adds no behaviour beyond its ccScene base.
 */
using UnityEngine;

public class ccShopScene : ccScene
{
	public ccShopScene()
	{

	}

	public override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	public override void Start()
	{
		base.Start();
	}
}
