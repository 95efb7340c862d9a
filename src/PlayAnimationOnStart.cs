/*
 * Plays the attached Animation component's default clip when the object first starts.
 */
using UnityEngine;

public class PlayAnimationOnStart : MonoBehaviour {
    
    private void Start () {
        // Requires an Animation component on this same GameObject.
        Animation anim = GetComponent<Animation>();
        anim.Play();
    }
	
}
