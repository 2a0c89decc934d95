using UnityEngine;

public class ThickRoid : MonoBehaviour
{
    public enum State
    {
        idle,patrol,chase
    }

    public State state;
    public bool dead;
}
