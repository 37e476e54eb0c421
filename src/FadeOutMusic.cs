/*
 * Starts muted, then each frame eases the volume toward vol while the main camera is inside the
 * source's max distance and toward silence beyond it.
 */
using UnityEngine;

public class FadeOutMusic : MonoBehaviour
{
    public float vol;
    // Use this for initialization
    void Start()
    {
        audio.volume = 0;
    }

    // Update is called once per frame
    void Update()
    {
        var dist = Vector3.Distance(transform.position, Camera.main.transform.position);

        if (dist > audio.maxDistance)
        {
            // Lerping by deltaTime/5 closes roughly a fifth of the gap per second, e.g. at 60 fps
            // about 0.33% per frame.
            audio.volume = Mathf.Lerp(audio.volume, 0, Time.deltaTime / 5);
        }

        // At exactly maxDistance neither branch runs, so the volume holds.
        if (dist < audio.maxDistance)
        {
            audio.volume = Mathf.Lerp(audio.volume, vol, Time.deltaTime / 5);
        }
    }
}
