/*
 * Provides a shared base and helpers for spline shapes. On Awake each shape component makes sure a
 * RageSpline is present, and its UpdateShape then builds an array of RageSplinePoint values and
 * assigns it to that spline. RageShapeUtils supplies blank points, sharp corners, rounded or
 * chamfered corner pairs, and uniform width.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum CornerType {
    None,
    Chamfer,
    Fillet
}

public interface IRageShape {
    void UpdateShape();
}

public abstract class RageShapeBase : MonoBehaviour, IRageShape {
    protected RageSpline _rageSpline;
    public abstract void UpdateShape();

    protected void Awake() {
        SetupRequirements();
    }

    protected void SetupRequirements() {
        // Reuses an existing RageSpline or adds one, so _rageSpline is set before UpdateShape runs
        // after Awake.
        _rageSpline = GetComponent<RageSpline>() ?? gameObject.AddComponent<RageSpline>();
    }
}

/// <summary>
/// Various Functions to Modify a Circle or Arcs.
/// </summary>
public static class RageShapeUtils {
    /// <summary>
    /// t = (0, r)
    /// </summary>
    public const float Kappa = 0.5522848f;

    /// <summary>
    /// Each point starts at the origin with zero handles and width 1. Callers then set positions on
    /// the returned elements.
    /// </summary>
    public static RageSplinePoint[] CreateDefaultPoints(int count, bool natural = true) {
        var arr = new List<RageSplinePoint>();

        for (var i = 0; i < count; i++) {
            arr.Add(new RageSplinePoint(Vector3.zero, Vector3.zero, Vector3.zero, 1, natural));
        }

        return arr.ToArray();
    }

    public static void CornerizePoint(ref RageSplinePoint point) {
        point.natural = false;
        point.inCtrl = Vector3.zero;
        point.outCtrl = Vector3.zero;
    }

    public static void FilletCorner(ref RageSplinePoint point1, ref RageSplinePoint point2,
        Vector3 incomingVector1, Vector3 incomingVector2, float radius, CornerType cornerType = CornerType.Fillet) {
        // A zero radius is taken from the gap between the two points, which must be equal in x and
        // y. For example, a gap of (5,5,0) gives radius 5.
        if (Math.Abs(radius) < float.Epsilon) {
            Vector3 difference = point2.point - point1.point;

            if (difference.x != difference.y)
                throw new Exception("Radius could not be calculated - X/Y distance should be the same.");

            radius = difference.x;
        }

        var kappa = radius * Kappa;

        point1.natural = false;
        point1.inCtrl = Vector3.zero;
        // Each point moves back along its own vector by radius. Fillet then adds handles of length
        // radius*Kappa along those vectors so the joining curve approximates a quarter circle.
        // Chamfer keeps the handles zero, giving a straight cut.
        point1.point -= incomingVector1 * radius;
        point1.outCtrl = cornerType == CornerType.Fillet ? incomingVector1 * kappa : Vector3.zero;

        point2.natural = false;
        point2.outCtrl = Vector3.zero;
        point2.point -= incomingVector2 * radius;
        point2.inCtrl = cornerType == CornerType.Fillet ? incomingVector2 * kappa : Vector3.zero;
    }

    /// <param name="points">Points on a spline</param>
    /// <param name="width">In Multiples of 2 (0, 2, 4, 6, 8...). Around 32 or higher will get rough.</param>
    public static void SetWidthOn(RageSplinePoint[] points, float width = 1) {
        foreach (var point1 in points) {
            point1.widthMultiplier = width;
        }
    }
}
