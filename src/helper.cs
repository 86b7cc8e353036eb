/*
 * Keeps this object upright and turns it about its vertical axis to face Target, starting 0.3
 * seconds after Start, and hides its child mesh once it is within DistanceToHide of Target.
 */
using UnityEngine;
using System.Collections;

public class Helper : MonoBehaviour 
{
    public GameObject Target, Redspot, Bluelight, Trolley;
    public float DistanceToHide;

	private bool Started;

	private IEnumerator Start() 
	{
		yield return new WaitForSeconds(0.3f);
		Started = true;
	}

	private void Update() 
	{
		if(Started) 
		{
			Vector3 Angle = transform.rotation.eulerAngles;
			Angle.x = 0;
			Angle.z = 0;
			transform.rotation = Quaternion.Euler(Angle);

			if(Target) 
			{					
				if(Vector3.Distance(transform.position,Target.transform.position) <= DistanceToHide) 
				{
					// Nothing here turns the renderer back on, so the mesh stays hidden even if
					// the distance grows again.
					GetComponentInChildren<MeshRenderer>().enabled = false;
				} 
				else 
				{
					transform.LookAt(new Vector3(Target.transform.position.x, transform.position.y, Target.transform.position.z));
				}
			}
		}
	}
}
