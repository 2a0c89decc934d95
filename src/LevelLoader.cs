using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public int iLevelToLoad;

    public SceneHandler sceneHandler;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Matches the player by object name; a trigger entry loads the level through OpenAndSave.
        if(collision.gameObject.name == "Player")
        {
            sceneHandler.OpenAndSave(iLevelToLoad);
        }
    }

    public void OpenScene()
    {
        sceneHandler.OpenScene(iLevelToLoad);
    }
}
