using UnityEngine;

/// <summary>
/// Labelled log output: each message goes to the Unity log as "label: message".
/// </summary>
public static class NDebug
{
    public static void Log(string label, string message)
    {
        Debug.Log(label + ": " + message);
    }
}
