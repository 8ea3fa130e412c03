/*
 * Rotates a transform about the Z axis so that a chosen local axis points at a target in 2D.
 */
using UnityEngine;

public static class TransformExtensions
{
    public static void LookAt2D(this Transform self, Transform target, Vector2 forward)
    {
        LookAt2D(self, target.position, forward);
    }

    public static void LookAt2D(this Transform self, Vector3 target, Vector2 forward)
    {
        float forwardDiffPoint = GetForwardDiffPoint(forward);
		
        Vector3 diff = target - self.position;
        float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        // The atan2 angle is measured from +X, so an up-facing sprite subtracts 90: a target
        // straight above gives 90 − 90 = 0°.
        self.rotation = Quaternion.AngleAxis(angle - forwardDiffPoint, Vector3.forward);
    }

    private static float GetForwardDiffPoint(Vector2 forward)
    {
        // up:90 || right:0 || forward
        if (object.Equals(forward, Vector2.up))
            return 90;
		
        if (object.Equals(forward, Vector2.right))
            return 0;
		
        return 0;
    }
}
