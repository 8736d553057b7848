/*
 * Scene that only forwards Awake and Start to ccScene, adding no behaviour of its own.
 */
using UnityEngine;

public class ccSeasonObjectiveScene : ccScene
{

    public ccSeasonObjectiveScene()
    {
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
    }

}
