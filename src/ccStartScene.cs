/*
 * Entry scene kept out of the scene stack. When a profile exists it goes straight to HomeScene,
 * otherwise it asks for one.
 */
using UnityEngine;

public class ccStartScene : ccScene
{
    public UILabel StatusLabel;

    public ccStartScene()
    {
    }

    public override void Awake()
    {
        ShouldExcludeFromSceneStack = true;
        base.Awake();
    }

    public override void Start()
    {
        if (ccProfile.IsExisting)
        {
            ccSceneManager.Instance.Push(this, "HomeScene");
        }
        else
        {
            StatusLabel.text = "Profile not found. Click to create a new profile";
        }
    }

    public override void Update()
    {
        // This input check runs whether or not a profile exists, so Enter or a left click always
        // opens TeamSelectScene.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonDown(0))
        {
            ccSceneManager.Instance.Push(this, "TeamSelectScene");
        }
    }
}
