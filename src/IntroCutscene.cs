/*
 * Plays an intro slideshow by showing each texture in frames on one UI element, timePerFrame
 * seconds each, then destroys itself. Start creates the element through UIManager and shows the
 * first frame. NextFrame then reschedules itself with Invoke, and each new frame drifts in a fresh
 * random direction. OnDestroy removes the UI element, because that element is a separate object
 * that would otherwise outlive the cutscene.
 */
using UnityEngine;

public class IntroCutscene : MonoBehaviour {
	public Texture[] frames;
	public GameObject framePrefab;
	public float timePerFrame = 3.0f;
	
	public float moveSpeed = 0.1f;
	/// <summary>
	/// Random.insideUnitCircle is a Vector2, so this direction has z = 0 and the drift never
	/// changes the frame's depth.
	/// </summary>
	Vector3 moveDirection = Vector3.zero;
	
	int index;
	UIElement frameUI;
	/// <summary>
	/// Each new frame snaps back here, so drift from one frame does not carry into the next.
	/// </summary>
	Vector3 originalPosition;
	
	void Awake() {
		if (frames == null || frames.Length == 0) {
			Destroy(gameObject);
		}
	}
	
	void Start () {
		frameUI = UIManager.AddUIElement(framePrefab.GetComponent<UIElement>(), new Vector3(0.5f, 0.5f, -0.9f), null).GetComponent<UIElement>();
		frameUI.maxSize = new Vector2(1.2f, 1.2f);
		frameUI.transform.localScale = new Vector3(3, 3, 3);
		// Normalizing keeps the speed equal to moveSpeed in any direction, e.g. 0.1 units per
		// second.
		moveDirection = Random.insideUnitCircle.normalized;
		originalPosition = frameUI.transform.position;
		
		index = 0;
		frameUI.icon = frames[index];
		frameUI.GetComponent<Renderer>().material.mainTexture = frames[index];
        Invoke("NextFrame", timePerFrame);
	}
	
	void Update () {
		frameUI.transform.position += moveDirection * Time.deltaTime * moveSpeed;
	}
	
	/// <summary>
	/// The null check covers the case where Start never created the element.
	/// </summary>
	void OnDestroy() {
		if (frameUI != null) {
			Destroy(frameUI.gameObject);
		}
	}

    void NextFrame() {
		moveDirection = Random.insideUnitCircle.normalized;
		frameUI.transform.position = originalPosition;
		
		index++;
		
		// With 3 frames the third call sets index to 3 and ends the cutscene, about 3 × 3 = 9
		// seconds in all.
		if (index >= frames.Length) {
			Destroy(gameObject);
			return;
		}
		
		frameUI.icon = frames[index];
		frameUI.GetComponent<Renderer>().material.mainTexture = frames[index];

        Invoke("NextFrame", timePerFrame);
    }
    
    public void SkipCutscene() {
    }
}
