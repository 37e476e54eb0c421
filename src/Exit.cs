/*
 * Counts down while a Player-tagged collider stays in this trigger and loads the "Win" scene once
 * the countdown reaches zero; leaving does not reset it.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
    public float timer = 20f;

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        { timer -= Time.deltaTime; }
        if (timer <= 0)
        { Application.LoadLevel("Win"); }
    }
}
