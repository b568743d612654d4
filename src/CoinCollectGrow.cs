/*
 * Floating coin label: it grows 0.1 units per second, moves forward along z while sitting 0.3 up,
 * and fades to transparent after one second. SetCoins sets the number shown.
 */
using UnityEngine;

public class CoinCollectGrow : MonoBehaviour {
    float elapsed;

	void SetCoins(int coins)
    {
        GetComponent<TextMesh>().text = coins.ToString();
    }

	// Update is called once per frame
	void Update () {
        elapsed += Time.deltaTime;
        transform.localScale = new Vector3(elapsed, elapsed, elapsed) * 0.1f;
        transform.localPosition = new Vector3(0f, 0.3f, elapsed);
        GetComponent<TextMesh>().color = new Color(1, 1, 1, 1 - elapsed);
	}
}
