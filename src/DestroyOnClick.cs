/*
 * Destroys its object when input is released over the chest's collider bounds as seen by Main
 * Camera. The bounds are read once in Start, so later movement of the chest is not followed.
 */
using UnityEngine;

public class DestroyOnClick : MonoBehaviour
{
    GameObject mainCam;
    public GameObject chest;

    Bounds chestBox;

    void Start()
    {
        mainCam = GameObject.Find( "Main Camera" );
        chestBox = chest.GetComponent<Collider>().bounds;
    }

    void Update()
    {
        if (UniversalInput.release && UniversalInput.inRect( chestBox, mainCam.GetComponent<Camera>() ))
        {
            Destroy( gameObject );
        }
    }
}
