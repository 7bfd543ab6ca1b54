using UnityEngine;

/// <summary>
/// A level won by shaking the phone: shake() is called when the acceleration changes sharply
/// from one frame to the next.
/// </summary>
public abstract class ShakeDetector : AbstractAnswersController
{
    public float shakeThreshold = 2.0f;
    private Vector3 lastAcceleration;

    new void Update()
    {
        base.Update();
        if ((Input.acceleration - lastAcceleration).magnitude > shakeThreshold)
            shake();
        lastAcceleration = Input.acceleration;
    }

    protected abstract void shake();
}
