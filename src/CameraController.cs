/*
 * Orbits the camera around a target from mouse input in LateUpdate, which skips the orbit while
 * mouseActive is set or no target is assigned. OrbitalCamera adds the mouse axes to the yaw and
 * pitch, limits them through Angles, and places the camera at the distance CameraCollision
 * returns. CameraCollision keeps lastDist and lerpDeltaTime between calls, so the camera jumps in
 * when geometry blocks the view and eases back out once the view clears.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField]
    private Vector3 cameraOffSet;
    [SerializeField]
    private float cameraDistance = 5.0f;
    public float sensitivity = 0.5f;
    public float cameraDot;
    [SerializeField]
    private Vector2 cameraLimit = new Vector2(-60, 75);
    [SerializeField]
    private float smoothStep = 0.125f;
    public bool mouseActive;
     public Transform target;
    public static Transform currentTarget;
    public Transform directionalHelper;
    private float lastDist;

    private float yAngle;
    private float xAngle;

    //Collision Cam Stuff
    private float lerpDeltaTime;
    private Ray cameraRay;
    [SerializeField]
    private LayerMask collisionLayers;

    private void Start()
    {
        lastDist = cameraDistance;
        currentTarget = target;
    }

    private void LateUpdate()
    {
        if (!mouseActive)
        {
            if (target != null)
               OrbitalCamera();
        }
    }

    private void OrbitalCamera()
    {
        yAngle += Input.GetAxis("Mouse X");
        xAngle += Input.GetAxis("Mouse Y");

        yAngle = Angles(yAngle, -360, 360);
        xAngle = Angles(xAngle, cameraLimit.x, cameraLimit.y);

        Vector3 offset = target.position + cameraOffSet;

        var difPos = offset;
        // difPos is the look point moved to the camera's own height, so directionalHelper turns
        // only around the vertical axis.
        difPos.y = transform.position.y;

        Quaternion q = Quaternion.Euler(xAngle, yAngle, 0);
        // Rotating a point at z equal to the collision distance by pitch and yaw puts the camera
        // that far from the offset point.
        transform.position = (q * (new Vector3(0.0f, 0.0f, CameraCollision(offset)))) + offset;

        transform.LookAt(offset);
        directionalHelper.LookAt(difPos);
        CameraCollision(offset);
    }

    /// <summary>
    /// The wrap compares the incoming angle and adds or subtracts one turn at most, then clamps;
    /// for example 370 becomes 10 before it is clamped to min and max.
    /// </summary>
    private float Angles(float angle, float min, float max)
    {
        float f = angle;
        if (angle < -360)
            f += 360;
        if (angle > 360)
            f -= 360;
        return Mathf.Clamp(f, min, max);
    }

    private float CameraCollision(Vector3 pos)
    {
        float r;
        // The line runs from the look point to just behind the camera, so an obstacle between them
        // sets the distance to the hit minus a 0.5 margin, capped at cameraDistance; a hit also
        // restarts the ease-out.
        if (Physics.Linecast(pos, transform.position - transform.forward * 0.51f, out var hit, collisionLayers))
        {
            lerpDeltaTime = 0;
            r = hit.distance - 0.5f;
            if (r > cameraDistance)
                r = cameraDistance;
        }
        else if (lastDist < cameraDistance)
        {
            // Each call with a clear view adds deltaTime times smoothStep to lerpDeltaTime; once
            // it reaches 1, r equals cameraDistance.
            lerpDeltaTime = Mathf.Clamp01(lerpDeltaTime + Time.deltaTime * smoothStep);
            r = Mathf.Lerp(lastDist, cameraDistance, lerpDeltaTime);
        }
        else
        {
            r = cameraDistance;
        }
        // The floor of 0.01 keeps the camera from sitting exactly on the look point.
        if (r < 0.01f)
            r = 0.01f;
        lastDist = r;
        return r;
    }
}
