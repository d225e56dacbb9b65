/*
 * Builds a rectangle spline centred on the origin from Width, Height, the corner style and the
 * radius. Plain corners use four sharp points. Chamfer and Fillet use eight, two per corner: each
 * pair starts on the corner and FilletCorner pulls the two points apart along the adjoining edges.
 * Points run clockwise from the top left, and the result replaces the spline's point array.
 */
using UnityEngine;

[RequireComponent(typeof(RageSpline))]
[ExecuteInEditMode]
public class Rectangle : RageShapeBase {
    public CornerType Corners;
    public float Width = 50.00f;
    public float Height = 25.00f;
    public float CornerRadius = 5.00f;

    public override void UpdateShape() {
        var count = Corners == CornerType.None ? 4 : 8;

        var points = RageShapeUtils.CreateDefaultPoints(count);

        float halfWidth = Width / 2;
        float halfHeight = Height / 2;

        if (points.Length <= 0)
            return;

        if (Corners == CornerType.None) {
            // Point 1
            var point1 = points[0];
            point1.point.x = -halfWidth;
            point1.point.y = halfHeight;
            RageShapeUtils.CornerizePoint(ref point1);

            // Point 2
            var point2 = points[1];
            point2.point.x = halfWidth;
            point2.point.y = halfHeight;
            RageShapeUtils.CornerizePoint(ref point2);

            // Point 3
            var point3 = points[2];
            point3.point.x = halfWidth;
            point3.point.y = -halfHeight;
            RageShapeUtils.CornerizePoint(ref point3);

            // Point 4
            var point4 = points[3];
            point4.point.x = -halfWidth;
            point4.point.y = -halfHeight;
            RageShapeUtils.CornerizePoint(ref point4);
        } else {
            // A zero radius is raised to 1 so each corner pair is actually split. Otherwise
            // FilletCorner would derive a radius of zero from the coincident points.
            CornerRadius = CornerRadius == 0 ? 1 : CornerRadius;

            // A radius that is too large is cut to half the shorter side, which also overwrites
            // the public field. For example, Width 50, Height 25 and radius 20 give 12.5, so the
            // two corners on each short edge meet at its midpoint.
            if (CornerRadius > halfWidth || CornerRadius > halfHeight) {
                Debug.LogWarning("CornerRadius can't be greater than half the width or height.");
                float smallerSide = Width > Height ? Height : Width;
                CornerRadius = smallerSide * 0.5f;
            }

            // Top Left (P-Start: 0)
            var point1 = points[0];
            var point2 = points[1];
            point1.point = point2.point = new Vector3(-halfWidth, halfHeight, 0);
            // The first vector points along the edge arriving at the corner in clockwise order,
            // and the second points against the edge leaving it. This puts point1 on the incoming
            // edge and point2 on the outgoing one.
            RageShapeUtils.FilletCorner(ref point1, ref point2, Vector2.up, -Vector2.right, CornerRadius, Corners);

            // Top Right (P-Start: 2)
            var point3 = points[2];
            var point4 = points[3];
            point3.point = point4.point = new Vector3(halfWidth, halfHeight, 0);
            RageShapeUtils.FilletCorner(ref point3, ref point4, Vector2.right, Vector2.up, CornerRadius, Corners);

            // Bottom Right (P-Start: 4)
            var point5 = points[4];
            var point6 = points[5];
            point5.point = point6.point = new Vector3(halfWidth, -halfHeight, 0);
            RageShapeUtils.FilletCorner(ref point5, ref point6, -Vector2.up, Vector2.right, CornerRadius, Corners);

            // Bottom Left (P-Start: 6)
            var point7 = points[6];
            var point8 = points[7];
            point7.point = point8.point = new Vector3(-halfWidth, -halfHeight, 0);
            RageShapeUtils.FilletCorner(ref point7, ref point8, -Vector2.right, -Vector2.up, CornerRadius, Corners);
        }

        // Assigned directly, without ClearPoints or SetWidthOn, so the points keep the width of 1
        // from CreateDefaultPoints.
        _rageSpline.spline.points = points;
    }
}
