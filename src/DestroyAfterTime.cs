/*
 * Removes a temporary effect: after the delay it moves the object to (0, 100, 0), and one second
 * later it destroys the object. Any AudioSource volume is scaled once by the effects and master
 * volume.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    
    public float delay;
    public bool ignoreTimeScale = false;

    void Start()
    {
        if (gameObject.GetComponent<AudioSource>() != null)
        {
            // Requires an OptionsManager in the scene whenever an AudioSource is present.
            var opt = FindObjectOfType<OptionsManager>();
            GetComponent<AudioSource>().volume *= opt.effectsVolume * opt.masterVolume;
        }
        if (!ignoreTimeScale)
        {
            Invoke( "Move", delay );
        }
        else
        {
            // Slows the animators by the time scale in force at Start so they play at real-time
            // speed; later changes to the scale are not followed.
            foreach (Animator ani in GetComponentsInChildren<Animator>())
            {
                ani.speed = ani.speed / Time.timeScale;
            }
        }
        // Invoke runs on scaled time, so multiplying the delay by timeScale gives real seconds: a
        // delay of 2 at timeScale 5 waits 10 scaled seconds, about 2 real seconds.
        Invoke( "Move", delay * Time.timeScale );
        Invoke( "Kill", delay * Time.timeScale + 1.0f );
    }

    void Kill()
    {
        Destroy( gameObject );
    }

    void Move()
    {
        transform.position = new Vector3(0, 100, 0);
    }
}
