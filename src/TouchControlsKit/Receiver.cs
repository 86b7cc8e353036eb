/*
 * Serializable pair of a target object and an on/off flag.
 */
using UnityEngine;

namespace TouchControlsKit
{
	[System.Serializable]
	public class Receiver
	{
		public GameObject receiver;
		public bool enabled = true;
	}
}
