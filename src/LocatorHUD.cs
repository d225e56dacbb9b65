using UnityEngine;

/// <summary>
/// A marker for an object: while it is on and the object is off screen, an arrow at the screen edge
/// points toward it. wasOnScreen tells that the object has been seen since the marker went on.
/// </summary>
[System.Serializable]
public class LocatorHUD : MonoBehaviour
{
	public bool isVisible;
	public bool wasOnScreen;
	
	Texture arrowImg;
	Vector3 screenPos;
	
	public virtual void Awake () 
	{
		arrowImg = (Texture) Resources.Load("locator");
	}
	
	public virtual void Reset()
	{
		isVisible = false;
		wasOnScreen = false;
	}
	
	public virtual void Show()
	{
		isVisible = true;
	}
	
	public virtual void Hide()
	{
		isVisible = false;
	}
	
	bool OnScreen()
	{
		screenPos = Camera.main.WorldToScreenPoint(transform.position);
		return screenPos.x >= 0 && screenPos.x <= Screen.width && screenPos.y >= 0 && screenPos.y <= Screen.height;
	}
	
	public virtual void Update()
	{
		if (isVisible && OnScreen()) wasOnScreen = true;
	}
	
	public virtual void OnGUI()
	{
		if (!isVisible || OnScreen()) return;
		// Clamped to the screen edge, GUI y counts from the top.
		float x = Mathf.Clamp(screenPos.x / Screen.width, 0.05f, 0.95f);
		float y = Mathf.Clamp(1 - screenPos.y / Screen.height, 0.05f, 0.95f);
		GUI.DrawTexture(HelpClass.ScrRectCenterH(x, y, 0.08f), arrowImg);
	}
}
