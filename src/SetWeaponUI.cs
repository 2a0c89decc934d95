using UnityEngine;

public class SetWeaponUI : MonoBehaviour
{

    public GameObject pistol;
    public GameObject rifle;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Matches exact GameObject names, including the "(Clone)" suffix that Instantiate adds.
    /// "Laser" changes nothing.
    /// </summary>
    public void setGun(string name) {
        if (name == "Pistol") {
            pistol.SetActive(true);
            rifle.SetActive(false);
        }
        else if (name == "Rifle(Clone)")
        {
            pistol.SetActive(false);
            rifle.SetActive(true);
        }
        else if (name == "Laser")
        {

        }
    }
}
