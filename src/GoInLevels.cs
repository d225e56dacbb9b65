/*
 * On wake, if the static menustars.goInLevels flag is set, activates wlacz and hides wylacz, then
 * clears the flag.
 */
using UnityEngine;
using System;

[Serializable]
public class GoInLevels : MonoBehaviour {
	public GameObject wylacz;
	public GameObject wlacz;
	
	public virtual void  Awake ()   {
		if (menustars.goInLevels)
		{
			if (wlacz)
				wlacz.SetActiveRecursively (true);
			if (wylacz)
				wylacz.SetActiveRecursively (false);
		}
		menustars.goInLevels = false;
	}
	
	public virtual void  Main ()   {
	}
}
