/*
 * Spins the object each frame by rotationsPerSecond, measured in full turns per second.
 */
using UnityEngine;

public class RotationEffect : MonoBehaviour
{
    public Vector3 rotationsPerSecond = new Vector3(0f, 0f, -0.5f);

    private void Update()
    {
        if (gameObject != null)
        {
            ApplyDelta(Time.deltaTime);
        }
    }

    private void ApplyDelta(float delta)
    {
        // Convert to degrees and apply the delta
        delta *= 360f;
        // At 60 fps the default -0.5 turns per second gives 6 degrees times -0.5, so -3 degrees
        // about z per frame.
        Quaternion rot = Quaternion.Euler(rotationsPerSecond * delta);

        if (gameObject != null)
        {
            gameObject.transform.rotation = gameObject.transform.rotation * rot;
        }
    }
}
