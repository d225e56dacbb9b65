// Stand-in for the third-party vector spline asset, written from the game's calls (RageShapeBase,
// Circle, Rectangle, SemaforScript). Drawing the mesh is a renderer's work, so it only keeps the points
// that the shapes give it.
using UnityEngine;

[System.Serializable]
public class RageSplinePoint {
	public Vector3 point;
	public Vector3 inCtrl;
	public Vector3 outCtrl;
	public float widthMultiplier = 1;
	public bool natural = true;

	public RageSplinePoint(Vector3 point, Vector3 inCtrl, Vector3 outCtrl, float width, bool natural) {
		this.point = point;
		this.inCtrl = inCtrl;
		this.outCtrl = outCtrl;
		this.widthMultiplier = width;
		this.natural = natural;
	}

	public RageSplinePoint Clone() {
		return new RageSplinePoint(point, inCtrl, outCtrl, widthMultiplier, natural);
	}
}

[System.Serializable]
public class RageSplinePoints {
	public RageSplinePoint[] points;
}

public class RageSpline : MonoBehaviour {
	public RageSplinePoints spline;
	public bool inverseTriangleDrawOrder;

	public void ClearPoints() {
		spline.points = new RageSplinePoint[0];
	}
}
