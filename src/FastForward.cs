/*
 * Toggle button: a press inside a rectangle at the screen origin, sized to the texture's inset
 * width and height, switches between normal speed and a Time.timeScale of 5. It shows the
 * fastForward texture at normal speed and the play texture at 5x. OnEnable resets the state and
 * texture but not the time scale, and OnDestroy restores a scale of 1.
 */
using UnityEngine;

public class FastForward : MonoBehaviour
{
    public Texture play;
    public Texture fastForward;
    public Texture fasterForward;

    /// <summary>
    /// 0 means normal speed and 1 means 5x; no other value is ever set.
    /// </summary>
    int state;

    void OnEnable()
    {
        state = 0;
        GetComponent<GUITexture>().texture = fastForward;
    }

    void OnDestroy()
    {
        Time.timeScale = 1f;
    }

    void Update()
    {
        if (UniversalInput.inRect( new Rect( 0, 0, GetComponent<GUITexture>().pixelInset.width, GetComponent<GUITexture>().pixelInset.height ) ) && UniversalInput.press)
        {
            if (state == 0)
            {
                state = 1;
                Time.timeScale = 5f;
                GetComponent<GUITexture>().texture = play;
            }
            else if (state == 1)
            {
                state = 0;
                Time.timeScale = 1f;
                GetComponent<GUITexture>().texture = fastForward;
            }
        }
    }
}
