/*
 * Menu scene whose only behaviour of its own is going back through ccSceneManager when back is
 * handled.
 */
using UnityEngine;

public class ccAwardsScene : ccScene
{

    public ccAwardsScene()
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

    public override void HandleBack()
    {
        ccSceneManager.Instance.Back(this);
    }
}
