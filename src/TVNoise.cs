/*
 * Cycles the material's shadow texture through the noise frames every 0.05 seconds, wrapping back
 * to the first frame after the last.
 */
using UnityEngine;
using System.Collections;

public class TVNoise : MonoBehaviour {
	public Texture[] noiseTex;
	public Material mat;
	private int index = 0;
	
	void Start() 
	{
		StartCoroutine("Noise");
	}
	
	private IEnumerator Noise() {
		while(true) {
			index = ++index % noiseTex.Length;
			mat.SetTexture("_ShadowTex", noiseTex[index]);
				
			yield return new WaitForSeconds(.05f);
		}
	}
}
