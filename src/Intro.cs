/*
 * Plays the opening cutscene by stacking three copies of the cut prefab, each showing one of the
 * first three textures at a different depth. It cross-fades them on a fixed timeline measured from
 * game start. Copy one starts visible and the other two start clear. From 2 seconds copy one fades
 * out, from 3 copy two fades in, from 5 it fades out again and from 6 copy three fades in.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{

    public Texture[] cutScenes = new Texture[4];
    public float fadeSpeed;
    public GameObject cutPrefab;

    private GameObject cut1;
    private GameObject cut2;
    private GameObject cut3;

    private Color originalColor1;
    private Color originalColor2;
    private Color originalColor3;

    float fadeAmount, fadeAmount2, fadeAmount3, fadeAmount4;

    void Start()
    {
        // Sets the prefab's texture before each Instantiate so that each copy carries its own
        // texture.
        cutPrefab.GetComponent<GUITexture>().texture = cutScenes[0];
        // The prefab's color is never changed, so all three saved colors are equal.
        originalColor1 = cutPrefab.GetComponent<GUITexture>().color;
        cut1 = Instantiate(cutPrefab, cutPrefab.transform.position, new Quaternion(0, 0, 0, 0)) as GameObject;
        cut1.transform.Translate(new Vector3(0, 0, -10));

        cutPrefab.GetComponent<GUITexture>().texture = cutScenes[1];
        originalColor2 = cutPrefab.GetComponent<GUITexture>().color;
        cut2 = Instantiate(cutPrefab, cutPrefab.transform.position, new Quaternion(0, 0, 0, 0)) as GameObject;
        cut2.GetComponent<GUITexture>().color = Color.clear; ;
        cut2.transform.Translate(new Vector3(0, 0, -5));

        cutPrefab.GetComponent<GUITexture>().texture = cutScenes[2];
        originalColor3 = cutPrefab.GetComponent<GUITexture>().color;
        cut3 = Instantiate(cutPrefab, cutPrefab.transform.position, new Quaternion(0, 0, 0, 0)) as GameObject;
        cut3.GetComponent<GUITexture>().color = Color.clear;
        cut3.transform.Translate(new Vector3(0, 0, -1));
    }

    void Update()
    {
        // Time.time counts from game start, not from scene load.
        if (Time.time > 2.0)
        {
            // Each phase has its own fade amount, which Lerp clamps to 1. With fadeSpeed 0.5 a
            // fade takes 2 seconds.
            fadeAmount += fadeSpeed * Time.deltaTime;
            cut1.GetComponent<GUITexture>().color = Color.Lerp(originalColor1, Color.clear, fadeAmount);
        }

        if (Time.time > 3.0)
        {
            fadeAmount2 += fadeSpeed * Time.deltaTime;
            cut2.GetComponent<GUITexture>().color = Color.Lerp(Color.clear, originalColor2, fadeAmount2);
        }

        // Runs after the fade-in block in the same frame, so from 5 seconds this is the color copy
        // two keeps.
        if (Time.time > 5.0)
        {
            fadeAmount3 += fadeSpeed * Time.deltaTime;
            cut2.GetComponent<GUITexture>().color = Color.Lerp(originalColor2, Color.clear, fadeAmount3);
        }

        if (Time.time > 6.0)
        {
            fadeAmount4 += fadeSpeed * Time.deltaTime;
            cut3.GetComponent<GUITexture>().color = Color.Lerp(Color.clear, originalColor3, fadeAmount4);
        }
    }
}
