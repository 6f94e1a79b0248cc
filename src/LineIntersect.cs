/*
 * Tests whether segment p1-p2 crosses segment p3-p4, and writes the crossing point to intersection
 * only when it returns true. Cheap bounding-box rejections on x and then y run first, before the
 * segment parameters are checked.
 */
using UnityEngine;

public class LineIntersect
{
    public static bool LineIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, ref Vector2 intersection)
    {
        float Ax, Bx, Cx, Ay, By, Cy, d, e, f, num;
        float x1lo, x1hi, y1lo, y1hi;

        Ax = p2.x - p1.x;
        Bx = p3.x - p4.x;

        // X bound box test
        if (Ax < 0)
        {
            x1lo = p2.x; x1hi = p1.x;
        }
        else
        {
            x1hi = p2.x; x1lo = p1.x;
        }

        if (Bx > 0)
        {
            if (x1hi < p4.x || p3.x < x1lo) return false;
        }
        else
        {
            if (x1hi < p3.x || p4.x < x1lo) return false;
        }

        Ay = p2.y - p1.y;
        By = p3.y - p4.y;

        // Y bound box test
        if (Ay < 0)
        {
            y1lo = p2.y; y1hi = p1.y;
        }
        else
        {
            y1hi = p2.y; y1lo = p1.y;
        }

        if (By > 0)
        {
            if (y1hi < p4.y || p3.y < y1lo) return false;
        }
        else
        {
            if (y1hi < p3.y || p4.y < y1lo) return false;
        }

        Cx = p1.x - p3.x;
        Cy = p1.y - p3.y;
        d = By * Cx - Bx * Cy;  // alpha numerator
        // The tests below check that d / f and e / f lie in [0, 1] by comparing the numerators
        // with 0 and f on the side set by f's sign, so nothing is divided before the parallel
        // check; touching endpoints count as hits.
        f = Ay * Bx - Ax * By;  // both denominator

        // alpha tests
        if (f > 0)
        {
            if (d < 0 || d > f) return false;
        }
        else
        {
            if (d > 0 || d < f) return false;
        }

        e = Ax * Cy - Ay * Cx;  // beta numerator
        // beta tests
        if (f > 0)
        {
            if (e < 0 || e > f) return false;
        }
        else
        {
            if (e > 0 || e < f) return false;
        }

        // check if they are parallel
        if (f == 0) return false;

        // compute intersection coordinates
        num = d * Ax; // numerator
        // Example: p1 (0,0), p2 (2,2), p3 (0,2), p4 (2,0) give d = -4 and f = -8, so the point is
        // (0 + 2·0.5, 0 + 2·0.5) = (1, 1).
        intersection.x = p1.x + num / f;
        num = d * Ay;
        intersection.y = p1.y + num / f;

        return true;
    }

}
