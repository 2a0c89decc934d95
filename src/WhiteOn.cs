/*
 * On asks the assigned SceneHandler to change the scene.
 */
using UnityEngine;

public class WhiteOn : MonoBehaviour
{
    public SceneHandler sh;
    public AudioSource bossDeath;
    public void On()
    {
        sh.changeScene();
        
    }
}
