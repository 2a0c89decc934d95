/*
 * Forwards Destroy to the TurretRoid on this object or an ancestor.
 */
using UnityEngine;

public class TurretDestroy : MonoBehaviour
{

    public void Destroy()
    {
        gameObject.GetComponentInParent<TurretRoid>().Destroy();
    }

}
