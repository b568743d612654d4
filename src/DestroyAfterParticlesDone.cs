/*
 * Destroys its object on the first frame its particle system is not playing, including a system
 * that never started.
 */
using UnityEngine;

[RequireComponent( typeof( ParticleSystem ) )]
public class DestroyAfterParticlesDone : MonoBehaviour
{
    void Update()
    {
        if (!GetComponent<ParticleSystem>().isPlaying)
        {
            Destroy( gameObject );
        }
    }
}
