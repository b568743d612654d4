/*
 * Keeps a fixed set of prefab instances. GetObject hands them out active, and they come back
 * inactive through AddBack or through Update once they have been active for maxTime. GetObject
 * also plays the AudioSource clip when one of five sound slots is free. Each slot stays busy for
 * one clip length, so at most five sounds overlap. Start must run before GetObject, because Start
 * builds the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolEntry {

	public GameObject instance;
	public float timeActive;

	public PoolEntry() {
		instance = null;
		timeActive = -1.0f;
	}

	public PoolEntry(GameObject _instance, float _timeActive) {
		instance = _instance;
		timeActive = _timeActive;
	}

}

public class ObjectPool : MonoBehaviour {

	public LinkedList<PoolEntry> objects;
	public GameObject prefab;

	public float maxTime = 0.6f;

	public bool pitchShiftSound = true;

	public int poolSize = 10;
	public bool unscaledTime = true;

	private static int soundsPlaying;
	private float[] soundTimes;

	void Start () {

		objects = new LinkedList<PoolEntry>();

		soundTimes = new float[5];
		for(int i = 0; i < 5; i++) {
			soundTimes[i] = 0.0f;
		}

		for (int i = 0; i < poolSize; i++) {
			GameObject obj = Instantiate(prefab) as GameObject;
			obj.SetActive(false);
			objects.AddFirst(new PoolEntry(obj, 0.0f));
		}
	}

	// Update is called once per frame
	void Update () {
		foreach (PoolEntry entry in objects) {
			if(entry.instance == null) {
				// A destroyed instance is replaced with a fresh inactive one, so the pool keeps
				// its size.
				entry.instance = Instantiate(prefab) as GameObject;
				entry.instance.SetActive(false);
				entry.timeActive = 0.0f;
			}

			if(entry.instance.activeInHierarchy == true) {
				// Unscaled mode divides out the time scale: a delta of 0.01 at scale 0.5 adds
				// 0.02, so an effect lasts maxTime real seconds during slow motion.
				if(unscaledTime && Time.timeScale != 0.0f) {
					entry.timeActive += Time.deltaTime / Time.timeScale;
				}
				else {
					entry.timeActive += Time.deltaTime;
				}

				if(entry.timeActive >= maxTime) {
					entry.instance.SetActive(false);
					entry.timeActive = 0.0f;
				}
			}
		}

		for(int i = 0; i < 5; i++) {
			if(soundTimes[i] > 0.0f) {
				soundTimes[i] = Mathf.Max(0.0f, soundTimes[i] - Time.deltaTime);
			}
		}
	}

	public void AddBack(GameObject obj) {
		foreach(PoolEntry pooledObj in objects) {
			if(pooledObj.instance == obj) {
				pooledObj.instance.SetActive(false);
				pooledObj.timeActive = 0.0f;
				break;
			}
		}
	}

	public void SoundOver() {
		soundsPlaying --;
	}

	public GameObject GetObject(Vector3 position, Quaternion rotation) {

		GameObject retObj = null;

		foreach (PoolEntry entry in objects) {
			// An entry is free only when it is inactive with time 0, which Update and AddBack both
			// restore. If nothing is free, the caller gets null.
			if (entry.timeActive == 0.0f && entry.instance.activeInHierarchy == false) {
				retObj = entry.instance;
				break;
			}
		}

		if (retObj == null) {
			return null;
		}

		retObj.transform.position = position;
		retObj.transform.rotation = rotation;

		retObj.SetActive(true);

		bool validSound = false;
		int soundIndex = 0;
		for (int i = 0; i < 5; i++) {
			if (soundTimes[i] == 0.0f) {
				soundIndex = i;
				validSound = true;
				break;
			}
		}

		if (GetComponent<AudioSource>() && validSound) {

			GetComponent<AudioSource>().volume = OptionsManager.instance.effectsVolume * OptionsManager.instance.masterVolume;

			if(pitchShiftSound) {
				// Random.value lies between 0 and 1, so the pitch lands between 0.5 and 1.5.
				GetComponent<AudioSource>().pitch = Random.value + 0.5f;
			}

			GetComponent<AudioSource>().PlayOneShot(
				GetComponent<AudioSource>().clip);
			soundTimes[soundIndex] = GetComponent<AudioSource>().clip.length;
		}

		Animator anim = retObj.GetComponent<Animator>();
		if (anim != null) {
			anim.speed = Time.timeScale == 0 ? 1.0f : 1.0f / Time.timeScale;
		}

		return retObj;
	}
}
