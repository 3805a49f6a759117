using UnityEngine;

/// <summary>
/// Tutorial state shared by the tutorial scripts; while paused, tutorial animations wait.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static bool paused = false;
}
