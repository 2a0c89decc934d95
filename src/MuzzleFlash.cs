using UnityEngine;



public class MuzzleFlash : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Destroys the whole flash object, not just this component.
    /// </summary>
    void destroy() {

        Destroy(gameObject);
    }

}
