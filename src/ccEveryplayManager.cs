/*
 * Wraps the Everyplay recording service in a single instance kept across scenes, with a user
 * on/off switch saved in PlayerPrefs. Recording calls are skipped unless IsRecordingAvailable,
 * which needs both that switch and device support. The ReadyForRecording callback refreshes the
 * support flags and raises EveryplayReady when recording becomes usable. EndRecording attaches
 * match metadata before stopping.
 */
using System;

using UnityEngine;

/// <summary>
/// Everyplay manager.
/// </summary>
public class ccEveryplayManager : MonoBehaviour {
    private const string EVERYPLAY_KEY = "everyplay:enabled";

    public static ccEveryplayManager Instance {
        get {
            return _instance;
        }
    }

    public static bool IsEnabled {
        get {
            // With no saved choice, the switch defaults to device support, which reads the
            // instance, so one must exist.
            if (PlayerPrefs.HasKey(EVERYPLAY_KEY)) {
                return PlayerPrefs.GetInt(EVERYPLAY_KEY) != 0;
            } else {
                return _instance.IsSupported;
            }
        }
        set {
            PlayerPrefs.SetInt(EVERYPLAY_KEY, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public bool IsRecordingActive {
        get {
            return IsSupported && IsRecordingAvailable && Everyplay.IsRecording();
        }
    }

    public bool IsSupported { get; private set; }

    public bool IsRecordingAvailable {
        get {
            // A cached false is re-queried on each read, while a cached true stays; the result is
            // still gated by IsEnabled.
            if (!_isRecordingAvailable) {
                _isRecordingAvailable = Everyplay.IsRecordingSupported();
            }
            return IsEnabled && _isRecordingAvailable;
        }
        private set {
            _isRecordingAvailable = value;
        }
    }

    public Action EveryplayReady;
    private bool _isRecordingAvailable;

    private static ccEveryplayManager _instance;

    public void Awake() {
        // The first instance survives scene loads; later copies destroy their own GameObject.
        if (_instance == null) {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        } else {
            Destroy(this.gameObject);
        }
    }

    public void Start() {
        // This is subscribed before the initial checks below, so a later ready notification
        // overrides their values.
        Everyplay.ReadyForRecording += (enabled) => {
            IsSupported = Everyplay.IsSupported();
            IsRecordingAvailable = enabled;
            Debug.Log("EveryplayManager: is recording available: " + IsRecordingAvailable);

            if (IsRecordingAvailable) {
                EveryplayReady.Raise();
            }
        };

        IsSupported = Everyplay.IsSupported();
        IsRecordingAvailable = Everyplay.IsRecordingSupported();

        Everyplay.SetDisableSingleCoreDevices(true);
		Everyplay.SetThumbnailWidth (200);

        Debug.Log("EveryplayManager: is supported: " + IsSupported);
    }

    public void StartRecording() {
        if (!IsRecordingAvailable) return;

        // A paused recording is resumed rather than a new one started.
        if (Everyplay.IsPaused()) {
            Everyplay.ResumeRecording();
        } else {
            Everyplay.StartRecording();
        }
    }

    public void PauseRecording() {
        if (!IsRecordingAvailable) return;

        Everyplay.PauseRecording();
    }

    public void EndRecording(ccMatchResult result) {
        if (!IsRecordingAvailable) return;
        // Nothing is stopped unless a recording is actually running.
        if (!Everyplay.IsRecording()) return;

        // The difficulty comes from the away country in the result.
        ccCountry country = result.GetCountry(ccSide.Away);

        string difficulty = country.GetDifficultyName();
        Everyplay.SetMetadata("difficulty", difficulty);

        string matchComment = result.GetMatchOutcomeComment();
        Everyplay.SetMetadata("match_title", matchComment);

        string score = result.GetScoreComment();
        Everyplay.SetMetadata("match_score", score);

        if (result.MatchType == ccMatchType.Season) {
            string competition = ccSeason.Instance.GetDivisionName();
            Everyplay.SetMetadata("competition", competition);
        }

        Everyplay.StopRecording();
    }

    public void Show() {
        Everyplay.Show();
    }

    public void ShowFeed() {
        Everyplay.ShowWithPath("/feed/game");
    }

    public void ShowSharing() {
        Everyplay.ShowSharingModal();
    }

    public void ShowReplay() {
        Everyplay.PlayLastRecording();
    }
}
