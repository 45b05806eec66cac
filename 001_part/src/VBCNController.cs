using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns the view from the on-screen joystick with the same yaw and clamped-pitch scheme as mouse
/// look.
/// </summary>
public class VBCNController : MonoBehaviour
{
    public CNAbstractController RotateJoystick;
    // Reference to Transform of this Object
    private Transform _transformCache;

    private Transform _parentTransformCache;

    //Rotation speed of Viewport
    public float RotationSpeed = 50f;

    // Minimum L/R rotation of Viewport
    public float minimumX = -360F;

    // Maximum L/R rotation of Viewport
    public float maximumX = 360F;

    // Minimum U/D rotation of Viewport
    public float minimumY = -60F;

    // Maximum U/D rotation of Viewport
    public float maximumY = 60F;

    private float rotationX = 0F;

    private float rotationY = 0F;
    private Slider joystickSlider;

    void Awake()
    {
        _transformCache = GetComponent<Transform>();
        _parentTransformCache = _transformCache;
        this.joystickSlider = GameObject.Find("JoystickSensitivitySlider").GetComponent<Slider>();
    }

    /// <summary>
    /// Called from the slider so the sensitivity setting takes effect at once.
    /// </summary>
    public void RotationSpeedChange()
    {
        RotationSpeed = this.joystickSlider.value;
    }

    // Update is called once per frame
    void Update()
    {
        if (RotateJoystick == null)
        {
            return;
        }

        float Xin = RotateJoystick.GetAxis("Horizontal");
        float Yin = RotateJoystick.GetAxis("Vertical");

        // Scaled by deltaTime, so the speed is in degrees per second, for example 50 at full
        // stick.
        rotationX = base.transform.localEulerAngles.y + Xin * RotationSpeed * Time.deltaTime;
        rotationY = rotationY + Yin * RotationSpeed * Time.deltaTime;
        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

        base.transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0.0F);
    }

}
