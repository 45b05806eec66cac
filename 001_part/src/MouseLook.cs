/*
 * Rotates the transform from mouse movement each frame, on both axes or on only one, as selected
 * by axes.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float minimumX = -360f;
    public float maximumX = 360f;
    public float minimumY = -60f;
    public float maximumY = 60f;
    /// <summary>
    /// Holds the accumulated pitch. Reading it back from localEulerAngles would give values wrapped
    /// to 0–360 and break the clamp.
    /// </summary>
    float rotationY;
    public float sensitivityX = 15f;
    public float sensitivityY = 15f;

    void Update()
    {
        if (axes == RotationAxes.MouseXAndY)
        {
            // Yaw is read back from the transform and incremented. With sensitivityX 15 and Mouse
            // X 2, it turns 30 degrees this frame.
            float rotationX = this.transform.localEulerAngles.y + Input.GetAxis("Mouse X") * this.sensitivityX;
            this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
            // For example, rotationY 50 plus Mouse Y 1 times 15 gives 65, which is clamped to
            // maximumY 60.
            this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
            // Pitch is negated because a positive X rotation tilts the view down, while moving the
            // mouse up should look up.
            this.transform.localEulerAngles = new Vector3(-this.rotationY, rotationX, 0f);
        }
        else if (axes == RotationAxes.MouseX)
        {
            // Rotates relative to the current orientation, with no clamping.
            this.transform.Rotate(0f, Input.GetAxis("Mouse X") * this.sensitivityX, 0f);
        }
        else
        {
            // MouseY mode keeps the current yaw and changes only the clamped pitch.
            this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
            this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
            this.transform.localEulerAngles = new Vector3(-this.rotationY, this.transform.localEulerAngles.y, 0f);
        }
    }

    void Start()
    {
        // Freezing rotation stops physics from turning the body against the mouse-driven rotation.
        if (base.GetComponent<Rigidbody>())
        {
            base.GetComponent<Rigidbody>().freezeRotation = true;
        }
    }

    public enum RotationAxes
    {
        MouseXAndY,
        MouseX,
        MouseY
    }
}
