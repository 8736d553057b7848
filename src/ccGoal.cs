/*
 * Trigger zone of one goal: the ball entering it raises GoalScored with this goal's Side, and a
 * bomb entering it explodes.
 */
using System;

using UnityEngine;

/// <summary>
/// Goal.
/// </summary>
public class ccGoal : MonoBehaviour {
    public ccSide Side;

    public ccGoal() { }

    public event Action<ccSide> GoalScored;

    public void OnTriggerEnter2D(Collider2D c) {
        if (c.tag == "game:ball") {
            // Without a match director, goals always count; with one, they count only while the
            // match is Live.
            if (ccMatchDirector.Instance != null &&
                ccMatchDirector.Instance.MatchState != ccMatchState.Live) {
                return;
            }

            GoalScored.Raise(Side);
        } else if (c.tag == "game:bomb") {
            ccBomb bomb = c.gameObject.GetComponent<ccBomb>();

            bomb.Explode();
        }
    }
}
