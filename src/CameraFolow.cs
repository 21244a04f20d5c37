/*
 * Keeps the orthographic camera framing its target. Update eases the size toward 8 plus a quarter
 * of the target's height above 1. CameraTarget, run from Awake, smooth-damps one step toward a
 * point that keeps the initial x and follows the target's y only below maxY.
 */
using UnityEngine;

public class CameraFolow : MonoBehaviour {

    public static CameraFolow _cameraFolow;

    public float dampTime;
    public Transform target;
    public Camera cam;
    private float targetX;
    private float targetY;
    private Vector3 velocity = Vector3.zero;
    public float minX;
	public float maxX;

    public float minY;
    public float maxY;

    public void Awake()
    {
        targetX = transform.position.x;
        targetY = transform.position.y;
        _cameraFolow = this;
        CameraTarget();

    }

    private void Update()
    {
        CameraSize();
    }

    public void SetCameraPos(float x, float y)
    {
        transform.position = new Vector3(x, y, transform.position.z);
    }

    public void CameraSize()
    {
        // E.g. a target at y 5 gives a size of 9.
        cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, 8 + (target.position.y - 1) / 4, Time.deltaTime * 5);
    }

    public void CameraTarget()
    {
        if (target.position.y < maxY)
        {
            targetY = target.position.y;
        }

        Vector3 point = new Vector3(targetX, targetY, transform.position.z);

        transform.position = Vector3.SmoothDamp(transform.position, point, ref velocity, dampTime);
    }

}
