using UnityEngine;

/// <summary>
/// Holds no state or logic; enemy damage and death go through Health.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
