/*
 * Shows the jobs red dot when any job's current gold has reached its maximum. The panel is
 * initialised before its jobs are read.
 */
using UnityEngine;

public class RTRedDotJobs : RTBasicRedDotController
{
	public RTJobsPanel jobsPanel;

	public override void CheckRedDot(){
		Debug.Log ( "Pelnolix CheckRedDot:Jobs");
		hideRedDot ();
		jobsPanel.initJobsPanel ();
		foreach (RTSingleJob job in jobsPanel.jobs) {
			if (job.goldCurrNum >= job.goldMaxNum) {
				showRedDot ();
				break;
			}
		}
	}
}
