/*
 * Shows the dot when its parent job's gold has reached the maximum. The job is looked up again
 * here in case this runs before Start.
 */
using UnityEngine;

public class RTRedDotSingleJob : RTBasicRedDotController
{
	protected RTSingleJob job;

	void Start(){
		if (job == null) {
			job = GetComponentInParent<RTSingleJob> ();
		}
	}

	public override void CheckRedDot(){
		Debug.Log ( "Pelnolix CheckRedDot:SingleJob");
		if (job == null) {
			job = GetComponentInParent<RTSingleJob> ();
		}

		hideRedDot ();

		if (job != null) {
			if (job.goldCurrNum >= job.goldMaxNum) {
				showRedDot ();
			}
		}
	}
}
