/*
 * Destroys its game object once lifeTime seconds, five by default, have passed after Start.
 */
using System.Collections;
using UnityEngine;

public class DecalDestroyer : MonoBehaviour {
    public float lifeTime = 5f;
    private IEnumerator Start() {
        yield return new WaitForSeconds(lifeTime);
        
        Destroy(gameObject);
    }
}
