/*
 * Spawns a hidden range indicator above the outlet at start, at twice its size. SetRangeIndicator
 * then shows or hides it.
 */
using UnityEngine;

public class Outlet : MonoBehaviour 
{
	public GameObject rangeIndicatorPrefab;
	private GameObject rangeIndicatorInstance;

	private void Start() 
	{
		rangeIndicatorInstance = Instantiate ( rangeIndicatorPrefab, transform.position + Vector3.up, Quaternion.LookRotation (Vector3.up, Vector3.left)) as GameObject;
		rangeIndicatorInstance.transform.localScale = new Vector3 (2, 2, 2);
		rangeIndicatorInstance.SetActive ( false );
	}
	
	public void SetRangeIndicator(bool active)
	{
		// Must not be called before Start, since the indicator is created there.
		rangeIndicatorInstance.SetActive ( active );
	}
}
