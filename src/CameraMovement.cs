/*
 * Moves a camera toward a target transform driven by two normalized coordinates. posX picks a
 * point between the left and right limit objects, and posZ blends between two adjacent zoom
 * points. Holding the mouse near a screen edge pans the view. StartZooming and StopZooming toggle
 * continuous zoom, and every frame the camera eases toward the target.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public float horizontalSpeed;
    public float zoomSpeed;
    public Transform limitL;
    public Transform limitR;
    float limitXL;
    float limitXR;
    public Transform[] zoomPoints;
    public int currentZoomPoint;
    Transform tr;
    public Transform targetTransform;
    public bool zoomIn;
    public bool zoomOut;
    /// <summary>
    /// posX and posZ stay within 0..1, and posZ is the blend between zoomPoints[currentZoomPoint]
    /// and the point after it.
    /// </summary>
    float posX = 0.5f;
    float posZ = 0.5f;
    /// <summary>
    /// When false, Update stops recomputing the target, but the camera still follows
    /// targetTransform, so it can be positioned some other way.
    /// </summary>
    public bool freeMove = true;

    // Use this for initialization
    void Start ()
    {
        tr = transform;
        limitXL = limitL.position.x;
        limitXR = limitR.position.x;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (freeMove)
        {
            if (Input.GetMouseButton(0))
            {
                // Only the outer 20% of the screen on each side pans, and speed grows with depth
                // into that band: a mouse at 0.1 of the width gives -0.1.
                if (Input.mousePosition.x < 0.2f * Screen.width)
                    MoveHorizontal(-( 0.2f*Screen.width - Input.mousePosition.x) / Screen.width);
                else if (Input.mousePosition.x > 0.8f * Screen.width)
                    MoveHorizontal((Input.mousePosition.x - 0.8f * Screen.width) / Screen.width);
            }
            posX = Mathf.Clamp(posX, 0, 1);
            if (zoomIn)
                ChangeZoom(zoomSpeed);
            if (zoomOut)
                ChangeZoom(-zoomSpeed);

            // At least two zoom points are needed, because currentZoomPoint + 1 is indexed here.
            targetTransform.position = Vector3.Lerp(zoomPoints[currentZoomPoint].position, zoomPoints[currentZoomPoint + 1].position, posZ) + Vector3.right * Mathf.Lerp(limitXL, limitXR, posX);
            targetTransform.rotation = Quaternion.Slerp(zoomPoints[currentZoomPoint].rotation, zoomPoints[currentZoomPoint + 1].rotation, posZ);
        }
        // Each frame closes about 8 times deltaTime of the remaining gap, giving a smooth
        // exponential follow.
        tr.position = Vector3.Lerp(tr.position, targetTransform.position, Time.deltaTime*8f);
        tr.rotation = Quaternion.Slerp(tr.rotation, targetTransform.rotation, Time.deltaTime*8f);
    }

   public void MoveHorizontal(float speed)
    {
        speed *= Time.deltaTime * horizontalSpeed;
        posX += speed;
    }

    public void ChangeZoom(float speed)
    {
        speed *= Time.deltaTime;
        posZ += speed;
        if (posZ > 1)
        {
            // Overflow carries into the next segment, so posZ 1.2 at point 0 becomes 0.2 at point
            // 1. On the last segment it clamps to 1 instead.
            if (currentZoomPoint < zoomPoints.Length - 2)
            {
                posZ--;
                currentZoomPoint++;
            }
            else posZ = 1;
        }
        if (posZ < 0)
        {
            if (currentZoomPoint > 0)
            {
                posZ++;
                currentZoomPoint--;
            }
            else posZ = 0;
        }
    }

    /// <summary>
    /// The zoom-in and zoom-out flags are independent, so if both are set their speeds cancel in
    /// Update.
    /// </summary>
    public void StartZooming(bool plus)
    {
        if (plus)
        {
            zoomIn = true;
        }
        if (!plus)
        {
            zoomOut = true;
        }
    }

    public void StopZooming(bool plus)
    {
        if (plus)
        {
            zoomIn = false;
        }
        if (!plus)
        {
            zoomOut = false;
        }
    }
}
