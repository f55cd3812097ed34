using UnityEngine;

/// <summary>
/// One finger on a touch screen, in screen pixels.
/// </summary>
public class cTouch
{
    public Vector2 mPosition;
}
