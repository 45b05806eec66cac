// Stand-in for CN Controls (on-screen joystick); not CN Controls. Axes come from a drag the host gives.
using System;
using UnityEngine;

public abstract class CNAbstractController : MonoBehaviour
{
    protected Vector2 Axes;

    public float GetAxis(string axisName)
    {
        switch (axisName)
        {
            case "Horizontal": return Axes.x;
            case "Vertical": return Axes.y;
            default: throw new ArgumentException("Axis " + axisName + " is not set up");
        }
    }
}

public class CNJoystick : CNAbstractController
{
    public float DragRadius = 100f;

    // Host hook: drag the stick by an offset from its centre.
    public void Drag(Vector2 offset)
    {
        Axes = new Vector2(Mathf.Clamp(offset.x / DragRadius, -1f, 1f), Mathf.Clamp(offset.y / DragRadius, -1f, 1f));
    }

}
