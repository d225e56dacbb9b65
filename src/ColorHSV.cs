using UnityEngine;

[System.Serializable]
public class ColorHSV {
	public float h, s, v, a;
	
	public ColorHSV(float h, float s, float v) {
		this.h = h;
		this.s = s;
		this.v = v;
		this.a = 1;
	}
	
	public ColorHSV(float h, float s, float v, float a) {
		this.h = h;
		this.s = s;
		this.v = v;
		this.a = a;
	}
	
	public ColorHSV(Color color) {
		// Channels are taken as 0..1; v is the largest, and s the spread over it.
		var min = Mathf.Min(Mathf.Min(color.r, color.g), color.b);
        var max = Mathf.Max(Mathf.Max(color.r, color.g), color.b);
        var delta = max - min;

		// value is our max color
		v = max;
		
		// saturation
		if(!Mathf.Approximately(max, 0.0f))
			s = delta/max;
		else {
			// all RGB are 0, it's black
			// saturation and hue is undefinded
			s = 0.0f;
			// Hue -1 marks black or grey, where hue has no meaning.
			h = -1;
			return;
		}
		
		if(Mathf.Approximately(min, max))  {
			//graycales
			//value is max
			v = max;
			
			//no saturation, achorhomatic color
			s = 0;
			
			//hue is undefined
			h = -1;
			
		}
		
		else {
		//color!
		if(color.r == max) //between yellow and magenta
			h = (color.g-color.b)/delta;
		else if(color.g == max) //between cyan and yell
			h = 2 + (color.b-color.r)/delta;
		 else //between magenta and cyan
			h = 4 + (color.r-color.g)/delta;

		//convert hue to degrees
		h *= 60;

		//make sure it is positive
		if(h < 0.0f)
			h += 360;	
		}
	
	} // convert from color with alfa to HSV

	public virtual Color ToColor() { //non-static, just one hsv
		// Any saturation of 0 gives grey regardless of h, so hue -1 is never used below.
		if (s == 0) return new Color (v,v,v, a); //achorhomatic

		var i = h / 60;
		// The sector 0..5 of the wheel; f is how far into it, e.g. h 90 gives j 1, f 0.5.
		int j = (int)Mathf.Floor(i);
		
		var f = i - j;
		var p = v * (1 - s);
		var q = v * (1 - (s * f));
		var t = v * (1 - (s * (1 - f)));
		
		Color rgb = new Color (0,0,0,a); 
		
		switch (j) {

			case 0:
				rgb.r = v;
				rgb.g = t;
				rgb.b = p;
				break;
			
			case 1: 
				rgb.r = q;
				rgb.g = v;
				rgb.b = p;
				break;
			
			case 2: 
				rgb.r = p;
				rgb.g = v;
				rgb.b = t;
				break;
			
			case 3:
				rgb.r = p;
				rgb.g = q;
				rgb.b = v;
				break;
			
			case 4:
				rgb.r = t;
				rgb.g = p;
				rgb.b = v;
				break;
			
			// Covers sector 5 and anything out of range, including hue of 360 or more.
			default:
				rgb.r = v;
				rgb.g = p;
				rgb.b = q;
				break; 
			
		}
		return rgb; 
	} //hsv->color
	
	public override string ToString() {
		return string.Format("h: {0:0.00}, s: {1:0.00}, v: {2:0.00}, a: {3:0.00}", h, s, v, a);
	} //text from hsv

}
