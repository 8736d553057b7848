/*
 * Menu scene that adds nothing to ccScene's Awake and Start and goes back through ccSceneManager
 * when back is handled.
 */
using UnityEngine;

public class ccPracticeSelectScene : ccScene
{
    public ccPracticeSelectScene()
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
