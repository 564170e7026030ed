/*
 * Lets callbacks destroy or deactivate the object this component is on.
 */
using UnityEngine;

public class SelfActionCall : MonoBehaviour 
{
    public void DestroySelf()
    {
        Destroy(gameObject);
    }

    public void DeactiveSelf()
    {
        gameObject.SetActive(false);
    }
}
