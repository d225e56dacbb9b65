/*
 * Static helpers shared by the other scripts. They build GUI rects from fractions of the screen
 * size, smooth values toward targets, do angle math, make Perlin noise and play one-shot sounds on
 * temporary objects. Noise depends on perlinrandom, which is only seeded when Awake runs on an
 * instance.
 */
using UnityEngine;

[System.Serializable]
public class HelpClass : MonoBehaviour
{
	[System.NonSerialized]
	public static Vector3 perlinrandom;
	
	public virtual void Awake () 
	{
	// Random offsets give each axis its own noise row and a different pattern each run.
	perlinrandom = new Vector3(Random.Range(0f, 65535f), Random.Range(0f, 65535f), Random.Range(0f, 65535f)); 
	}

	

	public static GameObject FindInChildren(GameObject obj, string name)
    {
        // The search includes obj itself and returns the first name match, or null if there is
        // none.
        Component[] trs= obj.GetComponentsInChildren(typeof(Transform));
        foreach(Transform t in trs){
            if(t.gameObject.name == name){
                return t.gameObject;
            }
        }
        return null;
    }
	
    public static Vector3 Noise(float speed)
    {
    // PerlinNoise's 0 to 1 output is mapped to -1 to 1.
    float noiseX = Mathf.Lerp(-1.0f, 1.0f, Mathf.PerlinNoise (perlinrandom.x, Time.time*speed));
    float noiseY = Mathf.Lerp(-1.0f, 1.0f, Mathf.PerlinNoise (perlinrandom.y, Time.time*speed));
    float noiseZ = Mathf.Lerp(-1.0f, 1.0f, Mathf.PerlinNoise (perlinrandom.z, Time.time*speed));
    return new Vector3(noiseX, noiseY, noiseZ);
    }



  public static bool IsMouseInWindow()
  {
    bool windowLocated = true;

    // Points exactly on an edge still count as inside.
    if(Input.mousePosition.x > Screen.width) windowLocated = false; 
    if(Input.mousePosition.y > Screen.height) windowLocated = false; 
    if(Input.mousePosition.x < 0) windowLocated = false; 
    if(Input.mousePosition.y < 0) windowLocated = false; 
    return windowLocated;
  }

	public static Rect ScrRect (float x, float y, float wd, float ht)
	{
	return new Rect(x*Screen.width, y*Screen.height, wd*Screen.width, ht*Screen.height);
	}
	
	public static Rect ScrRect (float x, float y, float size, float xratio, float yratio)
	{
	return new Rect(x*Screen.width, y*Screen.height, size*Screen.width*xratio, size*Screen.width*yratio);
	}
	
	public static Vector2 ScrPos (float x, float y, float size)
	{
	// Adds half of a width-based size to the top-left corner, which gives the centre of ScrRect(x,
	// y, size).
	return new Vector2(x*Screen.width, y*Screen.height)+new Vector2((size*Screen.width*0.5f), (size*Screen.width*0.5f));
	}
	
	public static Rect ScrRect (float x, float y, float size)
	{
	// Both sides scale by the screen width, so the rect is square in pixels.
	return new Rect(x*Screen.width, y*Screen.height, size*Screen.width, size*Screen.width);
	}
	
	public static Rect ScrRectCenter (float x, float y, float size)
	{
	return new Rect(x*Screen.width-size*Screen.width*0.5f, y*Screen.height-size*Screen.height*0.5f, size*Screen.width, size*Screen.width);
	}
	
	public static Rect ScrRectCenterH (float x, float y, float size)
	{
	// Sized by the screen height instead of the width.
	return new Rect(x*Screen.width-size*Screen.height*0.5f, y*Screen.height-size*Screen.height*0.5f, size*Screen.height, size*Screen.height);
	}
	
	public static Rect ScrRectCenter (float x, float y, float xsize, float ysize)
	{
	return new Rect(x*Screen.width-xsize*Screen.width*0.5f, y*Screen.height-ysize*Screen.height*0.5f, xsize*Screen.width, ysize*Screen.width);
	}
	
    public static float GoToZero(float x, float speed)
    {
     // Moves x toward zero without passing it. Example: x 0.3 with speed 0.5 gives 0.
     if (x > 0)
     {
     x -= speed;
     if (x < 0) x = 0;
     }
     else
     if (x < 0)
     {
     x += speed;
     if (x > 0) x = 0;
     }
     return x;
    }
	
	
	
	public static Vector3 DegreeToVector(float degree)
	{
		float radian = Mathf.Deg2Rad * degree;
		return new Vector3(Mathf.Sin(radian), 0, Mathf.Cos(radian));
	}

	
	public static float ClampAngle(float angle, float min, float max)
	{
		// Wraps only once, so -30 becomes 330 before the clamp.
		if (angle < 0) angle += 360;
		if (angle > 360) angle -= 360;
	
		return Mathf.Clamp(angle, min, max);
	}
	
	public static float calculateDifferenceBetweenAngles(float firstAngle, float secondAngle)
	{
		// Example: 350 to 10 gives -340, which wraps to 20, the short way round.
		float difference = secondAngle - firstAngle;
		while(difference < -180) difference += 360;
		while(difference > 180) difference -= 360;
		return difference;
	}
	
	public static AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume) 
	{
		GameObject go = new GameObject("Fast Audio");
		go.transform.position = position;
		AudioSource source = (AudioSource) go.AddComponent(typeof(AudioSource));
		source.clip = clip;
	   source.volume = volume;
		// Full volume up to 30 units away, fading out by 40.
		source.minDistance = 30;
		source.maxDistance = 40;
		source.Play();
		// The temporary object is destroyed once the clip's length has passed.
		Destroy(go, clip.length);
		return source;
	}
	
	public static AudioSource PlayAudioClip2D(AudioClip clip, float pitch, float volume) 
	{
		GameObject go = new GameObject("Fast Audio 2D");
		AudioSource source = (AudioSource) go.AddComponent(typeof(AudioSource));
		source.pitch = pitch;
		source.clip = clip;
	    source.volume = volume;
	    
		source.Play();
		Destroy(go, clip.length);
		return source;
	}
	
	public static float FloatGoTo(float from, float to, float speed)
	{
	float x;
	x = from+speed*Time.deltaTime;
	// The step stops at 'to' in the direction given by the sign of speed.
	if (Mathf.Sign(speed) == 1) if (x > to) x = to;
	if (Mathf.Sign(speed) == -1) if (x < to) x = to;
	return x;
	}
}
