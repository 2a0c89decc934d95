using UnityEngine;

public class TurretRoid : MonoBehaviour
{
    public enum State
    {
        idle,patrol,chase
    }

    public State state;
    public bool dead;

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
