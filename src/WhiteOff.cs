/*
 * Clears the static SceneHandler.white flag when its method is called.
 */
using UnityEngine;

public class WhiteOff : MonoBehaviour
{
    public void AWWOOOOOFEEFAAAAAA()
    {
        SceneHandler.white = false; 
    }
}
