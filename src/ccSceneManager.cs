using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that tracks the active scene name and a stack of scenes to return to on Back.
/// </summary>
public class ccSceneManager
{
    #region Public Fields

    public event Action<string> SceneChanged;

    #endregion

    #region Private Fields

    private static ccSceneManager _instance;

    private string _activeSceneName;
    private Stack<string> _scenes = new Stack<string>();

    #endregion

	#region Constructors

    /// <summary>
    /// Construct a new instance
    /// </summary>
	private ccSceneManager(string initialScene)
	{
        _activeSceneName = initialScene;
	}

	#endregion

  #region Public Methods
    /// <summary>
    /// Initialize the Scene Manager
    /// </summary>
    /// <param name="initialScene"></param>
    public static void Init(string initialScene)
    {
        // A second Init is ignored, so the first initial scene name stays in place.
        if (_instance == null)
        {
            _instance = new ccSceneManager(initialScene);
        }
    }

    public static ccSceneManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Pushes a new scene to the stack using current scene and target scene name.
    /// </summary>
    /// <param name="currentScene">The current scene - which will trigger the transition.</param>
    /// <param name="targetScene">The name of the target scene - which WILL NOT trigger the transition.</param>
    public void Push(ccScene currentScene, string targetScene)
    {
        // A scene flagged ShouldExcludeFromSceneStack passes an empty return name, and Keep skips
        // empty names, so Back never lands on it.
        var returnScene = currentScene == null || !currentScene.ShouldExcludeFromSceneStack ? _activeSceneName : string.Empty;
        Push(currentScene, targetScene, returnScene);
    }

    /// <summary>
    /// Pushes a new scene to the stack using current scene name and target scene name.
    /// </summary>
    /// <param name="currentScene">The current scene - which will trigger the transition.</param>
    /// <param name="targetScene">The name of the target scene - which WILL NOT trigger the transition.</param>
    /// <param name="returnScene">The name of the return scene.</param>
    public void Push(ccScene currentScene, string targetScene, string returnScene)
    {
        // Pushing the already active scene or an empty name does nothing, and no transition
        // starts.
        if (string.IsNullOrEmpty(targetScene) || _activeSceneName == targetScene)
        {
            Debug.Log("SceneManager: target scene is already active!");
            return;
        }

        if (currentScene != null)
        {
            // Listen for scene transitioning events; a later request replaces an earlier one.
            currentScene.TransitionedOut = (scene) =>
                {
                    // The return scene is kept and the target loaded only after the current scene
                    // has finished transitioning out.
                    Keep(returnScene);
                    Load(targetScene);
                };
            
            //transition here, load there
            currentScene.BeginTransitionOut();
        }
        else
        { 
            Keep(returnScene);
            Load(targetScene);
        }
    }

    public void Back(ccScene currentScene)
    {
        if (_scenes.Count > 0 && _activeSceneName == _scenes.Peek())
        {
            Debug.Log("SceneManager: the scene to go back to is already active! Removing from stack.");
            _scenes.Pop();
        }

        if (currentScene != null)
        {
            // Listen for scene transitioning events; a second Back before the blinds close goes
            // back once.
            currentScene.TransitionedOut = (scene) => { back();};
          
            //transition here, load there
            currentScene.BeginTransitionOut();
        }
        else
        {
            back();
        }
    }

    #endregion

    #region Helper Methods

    private void back()
    {
        // With nothing left to return to, Back quits the application.
        if (_scenes.Count < 1)
        {
            Application.Quit();
            return;
        }

        string sceneName = _scenes.Pop();
        Load(sceneName);
    }

    private void Keep(string sceneName)
    {
        // A name already on the stack is not pushed again, so each scene appears on the stack at
        // most once.
        if (!string.IsNullOrEmpty(sceneName) && !_scenes.Contains(sceneName))
        {
            _scenes.Push(sceneName);
        }
    }

    private void Load(string sceneName)
    {
        // The active name is set before LoadLevel so that a Push or Back during loading compares
        // against the new scene.
        _activeSceneName = sceneName;

        Application.LoadLevel(sceneName);
        SceneChanged.Raise(sceneName);
    }

    #endregion
}
