/*
 * Mouse look. In the combined mode, yaw builds on the transform's current angle, while pitch
 * builds up in a separate field and is clamped. The single-axis modes change only yaw or only
 * pitch.
 */
using UnityEngine;

public class player_look : MonoBehaviour {

    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }
    public RotationAxes axes = RotationAxes.MouseXAndY;

    public float sensitivityX = 15f;
    public float sensitivityY = 15f;

    public float minimumX = -360f;
    public float maximumX = 360f;

    public float minimumY = -60f;
    public float maximumY = 60f;

    /// <summary>
    /// Pitch is kept here rather than read back from localEulerAngles, which Unity returns as 0 to
    /// 360. Clamping against -60..60 works only on this signed value. For example, a pitch of 55
    /// plus an input of 10 gives 65, which is clamped to 60.
    /// </summary>
    private float rotationY = 0f;

    // Update is called once per frame
    void Update()
    {
        if (axes == RotationAxes.MouseXAndY)
        {
            float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;

            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

            // The pitch is negated because a positive X rotation tilts the view downward.
            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
        }
        else if (axes == RotationAxes.MouseX)
        {
            transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
        }
        else
        {
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
        }
    }

}
