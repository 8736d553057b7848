// Stand-in for the Everyplay SDK: keeps the recording state the game reads and prints what it would show.
using System;
using System.Collections.Generic;

public static class Everyplay
{
	public delegate void ReadyForRecordingDelegate(bool enabled);

	// Recording is available from the start here, so readiness never changes and this is not raised.
	public static event ReadyForRecordingDelegate ReadyForRecording;

	private static bool _isRecording;
	private static bool _isPaused;
	private static bool _hasRecording;
	private static Dictionary<string, object> _metadata = new Dictionary<string, object>();

	/// <summary>
	/// Support is a fixed true in this stub, unlike the Everyplay SDK, which asks its native
	/// plugin.
	/// </summary>
	public static bool IsSupported() { return true; }
	public static bool IsRecordingSupported() { return true; }
	public static bool IsRecording() { return _isRecording; }
	public static bool IsPaused() { return _isPaused; }

	/// <summary>
	/// Both settings are ignored here, while the SDK hands them to its native plugin.
	/// </summary>
	public static void SetDisableSingleCoreDevices(bool disable) {}
	public static void SetThumbnailWidth(int width) {}

	public static void StartRecording()
	{
		if (_isRecording) return;
		_isRecording = true;
		_isPaused = false;
		_metadata.Clear();
		Console.WriteLine("Everyplay: recording");
	}

	public static void PauseRecording()
	{
		if (!_isRecording) return;
		_isPaused = true;
		Console.WriteLine("Everyplay: recording paused");
	}

	public static void ResumeRecording()
	{
		_isPaused = false;
		Console.WriteLine("Everyplay: recording resumed");
	}

	public static void StopRecording()
	{
		if (_isRecording) _hasRecording = true;
		_isRecording = false;
		_isPaused = false;
		Console.WriteLine("Everyplay: recording stopped" + describe());
	}

	public static void SetMetadata(string key, object value)
	{
		_metadata[key] = value;
	}

	public static void Show() { Console.WriteLine("Everyplay: showing the Everyplay front page"); }

	public static void ShowWithPath(string path) { Console.WriteLine("Everyplay: showing " + path); }

	public static void ShowSharingModal() { Console.WriteLine("Everyplay: sharing the last recording" + describe()); }

	public static void PlayLastRecording()
	{
		Console.WriteLine(_hasRecording ? "Everyplay: playing the last recording" + describe() : "Everyplay: no recording to play");
	}

	private static string describe()
	{
		string text = "";
		foreach (var pair in _metadata) text += " " + pair.Key + "=" + pair.Value;
		return text;
	}
}
