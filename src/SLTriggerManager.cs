/*
 * Invokes UnityEvents when a 2D collider tagged with target enters this trigger. It fires either
 * one event, or a left or right event chosen by the entering object's x position relative to this
 * object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SLTriggerManager : MonoBehaviour
{
	public string target = "Player";
	public bool hasTrigged = false;
	public bool triggerOnce = true;
	public UnityEvent endingTriggerEvent;
	public bool isTriggerDirectionAffectEvent;
	public UnityEvent endingTriggerEvent_Left;
	public UnityEvent endingTriggerEvent_Right;

	void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == target) {
			// With triggerOnce only the first matching entry fires; hasTrigged is set even when
			// triggerOnce is false.
			if (triggerOnce && hasTrigged) {
				return;
			}
		
			hasTrigged = true;
		
			if (!isTriggerDirectionAffectEvent) {
				if (endingTriggerEvent != null) {
					endingTriggerEvent.Invoke ();
				}
			} else {	
				// Equal x counts as left.
				if (coll.transform.position.x > this.transform.position.x) {
					if (endingTriggerEvent_Right != null) {
						endingTriggerEvent_Right.Invoke ();
					}
				} else {
					if (endingTriggerEvent_Left != null) {
						endingTriggerEvent_Left.Invoke ();
					}
				}
			}
		}
	}
}
