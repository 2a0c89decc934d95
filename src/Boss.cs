/*
 * Holds only a dead flag, and Level puts it on the boss object.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    public bool dead;
}
