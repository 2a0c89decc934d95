/*
 * Copies Health.currentHealth onto a two-layer health bar every frame. On damage, the front bar
 * jumps to the new fraction and the red back bar trails down to it. On healing, the green back bar
 * jumps ahead and the front bar catches up.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public bool player;
    public GameObject PlayerUI;
    private float health;
    private float lerpTimer;
    private float maxHealth;
    public Image frontHealthBar;
    public Image backHealthBar;
    public float chipSpeed = 5f;
    public Health healthScript;


    private void Start()
    {
        maxHealth = healthScript.maxHealth;
        health = maxHealth;

    }
    private void Update()
    {
         UpdateHealthUI();
    }

    public void UpdateHealthUI()
    {
        health = healthScript.currentHealth;
        health = Mathf.Clamp(health, 0, maxHealth);
        // lerpTimer resets on every call, so each frame closes only deltaTime/chipSpeed of the
        // remaining gap. At 60 fps with chipSpeed 5, that is about 0.33% per frame, which gives an
        // easing trail rather than a fixed duration.
        lerpTimer = 0f;
        float fillF = frontHealthBar.fillAmount;
        float fillB = backHealthBar.fillAmount;
        float hFraction = health / maxHealth;
        if (fillB > hFraction)
        {
            frontHealthBar.fillAmount = hFraction;
            backHealthBar.color = Color.red;
            lerpTimer += Time.deltaTime;
            float percentComplete = lerpTimer / chipSpeed;
            backHealthBar.fillAmount = Mathf.Lerp(fillB, hFraction, percentComplete);
            // Snaps the back bar to the front bar once they are within 0.001, because the easing
            // lerp never quite reaches its target.
            if (backHealthBar.fillAmount - frontHealthBar.fillAmount <= .001f) {
                backHealthBar.fillAmount = frontHealthBar.fillAmount;
            }
        }
        if (fillF < hFraction)
        {
            backHealthBar.color = Color.green;
            backHealthBar.fillAmount = hFraction;
            lerpTimer += Time.deltaTime;
            float percentComplete = lerpTimer / chipSpeed;
            frontHealthBar.fillAmount = Mathf.Lerp(fillF, backHealthBar.fillAmount, percentComplete);
        }
    }
}
