/*
 * Leads the player through a list of objects, showing one LocatorHUD marker at a time. Once the
 * current marker has been on screen it moves to the next, and after the last one it turns off the
 * whole hierarchy.
 */
using UnityEngine;

public class waypoints : MonoBehaviour {
	public int current = 0;
	public GameObject[] list;
	public LocatorHUD[] list_hud;
	public bool showOnlyWhenHaveGoodies=false;
	
	private GoodieHUD gh;
	
	public void Awake (){
		

		gh =(GoodieHUD)GameObject.Find("_MainScript").GetComponent(typeof(GoodieHUD));
		
		// One HUD per list entry, added at runtime, so any value set in the Inspector is replaced.
		list_hud = new LocatorHUD[list.Length];

        int j=0;
        foreach (GameObject so in list)
        {
            list_hud[j] = (LocatorHUD)so.AddComponent(typeof(LocatorHUD));
            list_hud[j].Reset();
            list_hud[j].Hide();
            j += 1;
        }
        // Only the starting marker is visible.
        list_hud[current].Show();
	}
	
	public void Update () {
		// When this is enabled, the marker is hidden and does not advance until every goodie is
		// held.
		if (showOnlyWhenHaveGoodies){
			if (!gh.HaveAllGoodies()){
				list_hud[current].Hide();
				return;
			}else
			  	list_hud[current].Show();
		}
		
		
		if ( list_hud[current].wasOnScreen ){
			list_hud[current].Hide();
			current+=1;
			if ( current < list_hud.Length){
				list_hud[current].Show();
			}else {
                // Turns off the root object once every waypoint has been reached.
                transform.root.gameObject.active = false;
			}
		}
		
	}
}
