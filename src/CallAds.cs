/*
 * Unity component attached to a scene object; its Start callback runs no code.
 */
using UnityEngine;


public class CallAds : MonoBehaviour {
	
	void Start () {
	}
}
