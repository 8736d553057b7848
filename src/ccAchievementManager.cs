using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A persistent singleton that queues newly completed achievements and shows up to three popups
/// after scene changes.
/// </summary>
public class ccAchievementManager : MonoBehaviour
{
	public static ccAchievementManager instance { get; private set; }

	public ccAchievementPopupWidget Popup;
	public Queue<ccAchievement> ShowQueue;
	public List<string> NoPopupScenes = new List<string>() { "GameScene", "TrainingScene_1", "AchievementScene" };
	public string ActiveScene;

	public int NumPopupsToShow;

	public ccAchievementManager() { }

	public void Awake()
	{
		// Only the first instance survives. Later copies destroy themselves.
		if (instance == null)
		{
			// Create singleton instance
			instance = this;
			
			// Initialize queued achievements
			ShowQueue = new Queue<ccAchievement>();
			
			// Make this game object persist between scene changes
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// Kill other instances
			Destroy(gameObject);
		}
	}

	public void Start()
	{
		ccSceneManager.Instance.SceneChanged += (string scene) =>
		{
			if (!NoPopupScenes.Contains(scene))
			{
				// The string must match the parameterless Process, and the 2-second delay lets the
				// new scene settle.
				Invoke("Process", 2.0f);
			}

			// ActiveScene is updated after scheduling, and ShowNextPopup checks it when the popup
			// actually appears.
			ActiveScene = scene;
		};

		Popup.Hidden += (ccAchievementPopupWidget popup) => 
		{
			if (NumPopupsToShow > 0)
			{
				ShowNextPopup();
			}
		};
	}

	public void Process()
	{
		Process(true);
	}

	public void Process(bool isPopupEnabled)
	{
		// Get all achievements currently available
		List<ccAchievement> list = ccAchievements.GetAvailable();

		// Get all completed achievements
		List<int> finished = ccAchievements.GetCompleted();

		foreach (ccAchievement achievement in list)
		{
			// Determine if this achievement has been finished
			if (achievement.IsComplete() && !finished.Contains(achievement.ID) && !ShowQueue.Contains(achievement))
			{
				// Not yet completed prior to this round of check, add it to the queue
				ShowQueue.Enqueue(achievement);
			}
		}

		Debug.Log("AchievementManager: queued achievements: " + ShowQueue.Count + ", completed: " + finished.Count);

		if (ShowQueue.Count > 0)
		{
			if (isPopupEnabled)
			{
				NumPopupsToShow = ShowQueue.Count;
				// At most three popups per batch. With 5 queued, 3 show and 2 stay queued for a
				// later Process.
				NumPopupsToShow = Mathf.Clamp(NumPopupsToShow, 0, 3);
				ShowNextPopup();
			}
			else
			{
				// With popups disabled, everything queued is marked complete silently and saved
				// once.
				while (ShowQueue.Count > 0)
				{
					ccAchievement achievement = ShowQueue.Dequeue();
					ccAchievements.SetComplete(achievement);
				}

				ccAchievements.Save();
			}
		}
	}
	
	public void ShowNextPopup()
	{
		// Nothing is dequeued while a no-popup scene is active, so those achievements wait in the
		// queue.
		if (ShowQueue.Count < 1 || NoPopupScenes.Contains(ActiveScene))
		{
			Debug.Log("AchievementManager: aborting popup");
			return;
		}
		
		// Dequeue next achievement to be shown
		ccAchievement achievement = ShowQueue.Dequeue();
		
		// Show the popup
		Popup.Show(achievement);
		
		NumPopupsToShow--;
	
		// Mark completed
		ccAchievements.SetComplete(achievement);
		ccAchievements.Save();
	}
}
