using System;
using System.Collections;
using System.Threading.Tasks;
using Parse;
using UnityEngine;

/// <summary>
/// Single instance kept across scene loads that gives the player a Parse user and keeps its id in
/// the profile as PlayerId.
/// </summary>
public class ccParseLogin : MonoBehaviour
{
    // STATIC FIELDS
    private static ccParseLogin _instance;
    private bool _isLoggingIn;

    // STATIC
    public static ccParseLogin Instance
    {
        get { return _instance; }
    }

    // METHODS
    public void Awake()
    {
        // Later copies destroy themselves so Instance always points at the first one created.
        if (_instance == null)
        {
            _instance = this;
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
        }
        else
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public void Update()
    {
        // Checked every frame rather than once at Start, so a profile created during this run
        // gets its id on the next frame.
        if (ccProfile.IsExisting)
        {
            LogInUser();
        }
    }

    /// <summary>
    /// Signs the player up as a new Parse user when the profile has no id yet; a profile that has
    /// one keeps it.
    /// </summary>
    public void LogInUser()
    {
        if (_isLoggingIn || !String.IsNullOrEmpty(ccProfile.Current.PlayerId))
            return;

        StartCoroutine(logInUser());
    }

    private IEnumerator logInUser()
    {
        _isLoggingIn = true;

        ParseUser user = new ParseUser();
        Task signUp = user.SignUpAsync();
        yield return signUp.AsCoroutine();

        if (signUp.IsFaulted || signUp.IsCanceled)
        {
            // Update tries again on the next frame.
            NDebug.Log("ParseLogin", "Sign up failed");
        }
        else
        {
            // saved with the profile, so the id is kept across launches
            ccProfile.Current.PlayerId = user.ObjectId;
            ccProfile.Save();
            NDebug.Log("ParseLogin", "Logged in as " + user.ObjectId);
        }

        _isLoggingIn = false;
    }
}
