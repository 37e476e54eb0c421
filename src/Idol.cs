/*
 * Lets the player collect this idol by releasing Fire1 within 2.5 units of the main camera while
 * the object is in view, then calls one of two Player pickup methods chosen by first.
 */
using UnityEngine;

public class Idol : MonoBehaviour
{
    public Player player;
    public bool first = true;
    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonUp("Fire1"))
        {
            var dist = Vector3.Distance(transform.position, Camera.main.transform.position);

            // Distance is measured to the main camera, not to the player object.
            if (dist < 2.5f)
            {
                //true bool inside view check.
                if (ViewCheck.IsInCamView(Camera.main, this.gameObject))
                {
                    if (first)
                    {
                    player.GetTheIdol1();
                    }

                    else
                    {
                        player.GetTheIdol2();
                    }
                    // The object is destroyed only after the Player call, so that call still runs
                    // for this idol.
                    Destroy(gameObject);
                }
            }
        }
    }
}
