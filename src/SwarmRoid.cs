using UnityEngine;

public class SwarmRoid : MonoBehaviour
{
    public enum State
    {
        chase
    }

    public State state;
    public bool dead;
}
