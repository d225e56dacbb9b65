using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws a disc, ring, pie slice or hollow pie slice. Angles are in degrees, clockwise from the top
/// (0 is up, 90 is right).
/// </summary>
[RequireComponent(typeof(RageSpline))]
[ExecuteInEditMode]
public class Circle : RageShapeBase {
    public float StartAngle;
    public float EndAngle = 360.0f;
    public float OuterRadius = 50.0f;
    public float InnerRadius = 20.0f;

    bool IsCircle { get { return EndAngle - StartAngle == 360.0f; } }
    bool IsTorus { get { return InnerRadius != 0; } }

    public override void UpdateShape() {
        // StartAngle is moved below EndAngle first, then the sweep is capped at 360. A sweep over
        // 360 therefore becomes a full circle.
        if (StartAngle >= EndAngle)
            StartAngle = EndAngle - 1;

        if (EndAngle - StartAngle > 360)
            EndAngle = StartAngle + 360;

        // Disc uses 4 points. Ring uses 10: 4 inner, a seam point, 4 outer, a seam point. Pie uses
        // up to six arc points plus the centre in the last slot.
        var points = RageShapeUtils.CreateDefaultPoints(IsCircle ? (IsTorus ? 10 : 4) : (IsTorus ? 10 : 7));

        if (IsCircle && !IsTorus) {
            CreateCircle(ref points, OuterRadius);
            _rageSpline.inverseTriangleDrawOrder = false;
        } else {
            if (IsCircle && IsTorus) {
                CreateCircle(ref points, InnerRadius);
                CreateTorus(ref points, OuterRadius);
            }
            if (!IsCircle) {
                int arcEndIndex;
                CreatePie(ref points, OuterRadius, StartAngle, EndAngle, out arcEndIndex);
                if (IsTorus) {
                    CreateHollowPie(ref points, arcEndIndex, OuterRadius, InnerRadius);
                }
            }
            _rageSpline.inverseTriangleDrawOrder = true;
        }

        _rageSpline.ClearPoints();
        RageShapeUtils.SetWidthOn(points);

        _rageSpline.spline.points = points;
    }

    /// <summary>
    /// Points run top, right, bottom, left with tangent handles of Kappa times radius. For radius
    /// 50 each handle is about 27.61 long.
    /// </summary>
    void CreateCircle(ref RageSplinePoint[] points, float radius) {
        var circleConstant = RageShapeUtils.Kappa * radius;

        // Top -> Right
        var point1 = points[0];
        point1.point.y = radius;
        point1.inCtrl = new Vector3(-circleConstant, 0, 0);
        point1.outCtrl = new Vector3(circleConstant, 0, 0);

        // Right -> Bottom
        var point2 = points[1];
        point2.point.x = radius;
        point2.inCtrl = new Vector3(0, circleConstant, 0);
        point2.outCtrl = new Vector3(0, -circleConstant, 0);

        // Bottom -> Left
        var point3 = points[2];
        point3.point.y = -radius;
        point3.inCtrl = new Vector3(circleConstant, 0, 0);
        point3.outCtrl = new Vector3(-circleConstant, 0, 0);

        // Left -> Top
        var point4 = points[3];
        point4.point.x = -radius;
        point4.inCtrl = new Vector3(0, -circleConstant, 0);
        point4.outCtrl = new Vector3(0, circleConstant, 0);
    }

    /// <summary>
    /// The outer circle in slots 5-8 runs top, left, bottom, right, opposite to the inner one.
    /// Slots 4 and 9 close each ring at its top and link the two rings.
    /// </summary>
    void CreateTorus(ref RageSplinePoint[] points, float radius) {
        var circleConstant = RageShapeUtils.Kappa * radius;

        // Top -> Right
        var point1 = points[0];
        // Top -> Right (cloned)
        var point2 = points[4] = point1.Clone();
        point2.natural = false;
        point2.outCtrl = Vector3.zero;

        // Right -> Bottom
        var point3 = points[5];
        point3.point.y = radius;
        point3.inCtrl = new Vector3(circleConstant, 0, 0);
        point3.outCtrl = new Vector3(-circleConstant, 0, 0);

        // Bottom -> Left
        var point4 = points[6];
        point4.point.x = -radius;
        point4.inCtrl = new Vector3(0, circleConstant, 0);
        point4.outCtrl = new Vector3(0, -circleConstant, 0);

        // Left -> Top
        var point5 = points[7];
        point5.point.y = -radius;
        point5.inCtrl = new Vector3(-circleConstant, 0, 0);
        point5.outCtrl = new Vector3(circleConstant, 0, 0);

        // Left -> Top
        var point6 = points[8];
        point6.point.x = radius;
        point6.inCtrl = new Vector3(0, -circleConstant, 0);
        point6.outCtrl = new Vector3(0, circleConstant, 0);

        // Top -> Right (clone)
        var point7 = points[9] = point3.Clone();
        point7.natural = false;

        // Only the handles facing the straight link between the rings are zeroed, so that link
        // stays straight and both rings keep their curves.
        point1.natural = point2.natural = point3.natural = point7.natural = false;
        point1.inCtrl = point2.outCtrl = point3.inCtrl = point7.outCtrl = Vector3.zero;
    }

    /// <summary>
    /// The arc is split at every multiple of 90 it crosses, so no segment spans more than 90
    /// degrees. Example: 30..200 gives 30, 90, 180, 200, which is three segments in slots 0-3.
    /// </summary>
    void CreatePie(ref RageSplinePoint[] points, float radius, float startAngle, float endAngle, out int arcEndIndex) {
        // Split arc into sections, one for each axis it passes
        var divideAxels = new List<float>();

        // First we add all Unity Axes
        divideAxels.Add(0.0f);
        divideAxels.Add(90.0f);
        divideAxels.Add(180.0f);
        divideAxels.Add(270.0f);

        // Next we add the arc-start and arc-end so we dont lose them
        divideAxels.AddRange(new float[] { startAngle, endAngle });

        // Next, reorder it so its all logically sorted as we need it since we cant save value positions
        divideAxels.Sort();

        // Now get our index in that sorted list to do range calculations
        int indexOfStartAngle = divideAxels.IndexOf(startAngle);
        // IndexOf returns the first match. If an end angle equals an axis, the duplicate falls
        // inside the range and is dropped below.
        int indexOfEndAngle = divideAxels.IndexOf(endAngle);

        // Get the range of our indexes since we dont need the full list
        var divideAxelsRange = divideAxels.GetRange(indexOfStartAngle, indexOfEndAngle - indexOfStartAngle + 1);

        // Sort out doubles
        var divideAxelsUnique = new List<float>();

        // This relies on the list being sorted. From each run of equal values it keeps the last
        // one.
        for (var i = 0; i < divideAxelsRange.Count; i++) {
            // Not the last value
            if (i < divideAxelsRange.Count - 1) {
                // Next value different
                if (divideAxelsRange[i + 1] != divideAxelsRange[i]) {
                    divideAxelsUnique.Add(divideAxelsRange[i]);
                }
            } else {
                // Last value add always
                divideAxelsUnique.Add(divideAxelsRange[i]);
            }
        }
        divideAxels = divideAxelsUnique;

        for (var i = 0; i < divideAxels.Count - 1; i++) {
            CreateArc(points, divideAxels[i], divideAxels[i + 1], radius, i);
        }

        // This is the number of arc points, and so the first slot after the arc.
        arcEndIndex = divideAxels.Count;

        // The last slot is the centre, so the pie closes with two straight radii.
        var endOfPieLine = points[points.Length - 1];
        endOfPieLine.natural = false;
        endOfPieLine.point = endOfPieLine.inCtrl = endOfPieLine.outCtrl = Vector3.zero;
    }

    /// <summary>
    /// The centre and any unused slots are dropped. The arc is then appended reversed and scaled
    /// onto the inner radius, giving 2 × arcEndIndex points.
    /// </summary>
    void CreateHollowPie(ref RageSplinePoint[] points, int arcEndIndex, float outerRadius, float innerRadius) {
        // We need to reverse and scale this part of the arc
        var halfArc = new RageSplinePoint[arcEndIndex];
        Array.Copy(points, halfArc, arcEndIndex);

        // What we are going to add
        var secondHalfArc = new RageSplinePoint[halfArc.Length];

        // Inner over outer radius. For example, 20 / 50 = 0.4.
        var quotient = (float)(1.0 / outerRadius * innerRadius);

        var i = 0;
        for (var j = halfArc.Length - 1; j >= 0; j--) {
            var point = halfArc[j].Clone();

            point.point *= quotient;

            // In/out handles swap because the copy is walked backwards.
            var outCtrl = point.outCtrl;
            point.outCtrl = point.inCtrl;
            point.inCtrl = outCtrl;

            point.inCtrl *= quotient;
            point.outCtrl *= quotient;

            secondHalfArc[i] = point;

            i++;
        }

        var all = new List<RageSplinePoint>();
        all.AddRange(halfArc);
        all.AddRange(secondHalfArc);

        points = all.ToArray();
    }

    /// <summary>
    /// Warning: uses unity circle approx
    /// </summary>
    void CreateArc(IList<RageSplinePoint> points, float startAngleDegrees, float endAngleDegrees, float radius, int startPointIndex = 0) {
        // Converts clockwise-from-top degrees into the standard counter-clockwise-from-x radians.
        var startAngle = (90.0f - startAngleDegrees) * Mathf.Deg2Rad;
        var endAngle = (90.0f - endAngleDegrees) * Mathf.Deg2Rad;

        // Trigger first one
        var startPoint = points[startPointIndex];
        var midPoint = points[startPointIndex + 1];
        startPoint.natural = false;
        midPoint.natural = false;

        // Fix angles ONLY FOR HANDLE CALCULATIONS IN THIS ESPECIAL CASE.
        // We dont need the actual angles to stay since we use actual trig to form the real points
        startAngle %= (2 * Mathf.PI);
        endAngle %= (2 * Mathf.PI);

        // Half of the arc's angle
        var angle = (endAngle - startAngle) / 2.0f;

        // Position the temporarely "first" one
        midPoint.point.x = radius * Mathf.Cos(angle);
        midPoint.point.y = radius * Mathf.Sin(angle);

        // Mirror the point on the other side of the x-axis
        startPoint.point.x = midPoint.point.x;
        startPoint.point.y = -midPoint.point.y;

        // Circle Magic
        var additive = RageShapeUtils.Kappa * Mathf.Tan(angle);
        startPoint.outCtrl.x = additive * midPoint.point.y;
        startPoint.outCtrl.y = additive * midPoint.point.x;

        // Circle point rotation magic
        midPoint.inCtrl.x = startPoint.outCtrl.x;
        midPoint.inCtrl.y = -startPoint.outCtrl.y;

        // Rotate the points to be a proper arc
        var rotAngle = angle + startAngle;
        var cos = Mathf.Cos(rotAngle);
        var sin = Mathf.Sin(rotAngle);

        // Rotate the first point to be at the correct position
        startPoint.point = new Vector3(radius * Mathf.Cos(startAngle), radius * Mathf.Sin(startAngle));

        // Rotate the control point
        startPoint.outCtrl = new Vector3(startPoint.outCtrl.x * cos - startPoint.outCtrl.y * sin, startPoint.outCtrl.x * sin + startPoint.outCtrl.y * cos);
        midPoint.inCtrl = new Vector3(midPoint.inCtrl.x * cos - midPoint.inCtrl.y * sin, midPoint.inCtrl.x * sin + midPoint.inCtrl.y * cos);

        // Set the second points position
        midPoint.point = new Vector3(radius * Mathf.Cos(endAngle), radius * Mathf.Sin(endAngle));
    }
}
