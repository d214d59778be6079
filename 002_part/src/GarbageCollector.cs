/*
 * Every five seconds a coroutine started in Start destroys all objects tagged "todelete"; Unity
 * defers each Destroy until the current frame ends.
 */
using UnityEngine;
using System.Collections;

public class GarbageCollector : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		StartCoroutine("DeleteVoids");
	}
	
	IEnumerator DeleteVoids()
	{
		while ( true )
		{
			GameObject[] goDelete = GameObject.FindGameObjectsWithTag("todelete");
			
			foreach (GameObject goDel in goDelete )
			{
				Object.Destroy ( goDel );
			}
			yield return new WaitForSeconds(5);
			
		}
	}
}
