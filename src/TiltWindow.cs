/*
 * Tilts this object toward the mouse: the cursor's offset from screen centre, scaled to -1..1, is
 * smoothed each frame and turned into a rotation of up to range degrees around the starting
 * rotation.
 */
using UnityEngine;

public class TiltWindow : MonoBehaviour
{
    public Vector2 range = new Vector2(5f, 3f);

    Transform mTrans;
    Quaternion mStart;
    Vector2 mRot = Vector2.zero;

    void Start ()
    {
        mTrans = transform;
        // Tilt is always applied on top of this captured rotation, so it never accumulates.
        mStart = mTrans.localRotation;
    }

    void Update()
    {
		// Calculate Input 
		Vector3 pos = Input.mousePosition;
		// Example: on a 1280-wide screen, a cursor at x 960 gives (960-640)/640 = 0.5, so the
		// target yaw is 0.5 * 5 = 2.5 degrees.
		float halfWidth = Screen.width * 0.5f;
        float halfHeight = Screen.height * 0.5f;

		// Calculate Target Rotation.
		float x = Mathf.Clamp((pos.x - halfWidth) / halfWidth, -1f, 1f);
        float y = Mathf.Clamp((pos.y - halfHeight) / halfHeight, -1f, 1f);

		// Smootly Interpolate current rotation to target.
		mRot = Vector2.Lerp(mRot, new Vector2(x, y), Time.deltaTime * 5f);

		// Apply the Rotation.
		mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * range.y, mRot.x * range.x, 0f);
    }
}
