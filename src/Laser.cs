/*
 * Player beam weapon. Each frame it aims a LineRenderer from a child origin toward the mouse, cuts
 * the beam at the first wall hit, and damages enemies along its length. Holding LeftClick while
 * Shooting.chargeFill is above zero shows the beam and its particles, and releasing hides them.
 * Start must cache the camera, origin, Shooting component and particle list before Update runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class Laser : MonoBehaviour
{
    /// <summary>
    /// Static, so the line renderer is shared by every Laser instance and readable from other
    /// classes without a reference.
    /// </summary>
    public static LineRenderer lineRenderer;
    Camera cam;
    Transform origin;
    List<ParticleSystem> particles = new List<ParticleSystem>();

    public GameObject startVFX;
    public GameObject endVFX;

    Shooting shooting;

    AudioManager am;
    float laserTimer = 0;
    float t = 0;

    void Start()
    {
        laserTimer = 0;
        t = 0;
        am = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        shooting = GameObject.FindGameObjectWithTag("Player").GetComponent<Shooting>();
        origin = transform.GetChild(0);
        cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
        lineRenderer = GetComponentInChildren<LineRenderer>();
        FillLists();
    }

    void Update()
    {
        // UpdateLaser runs before Enable/DisableLaser, so its damage check uses the enabled state
        // left by the previous frame.
        UpdateLaser();

        if (Input.GetButton("LeftClick") && shooting.chargeFill > 0)
        {
            EnableLaser();
        }
        else
        {
            DisableLaser();
        }
    }

    void EnableLaser()
    {
        laserTimer += Time.deltaTime;

        lineRenderer.enabled = true;
        for (int i = 0; i < particles.Count; i++)
        {
            // Only stopped systems are started, which avoids restarting emission every frame the
            // button is held.
            if (!particles[i].isPlaying)
            {
                particles[i].Play();
            }
        }
    }

    void UpdateLaser()
    {
        lineRenderer = GetComponentInChildren<LineRenderer>();
        Vector2 mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
        lineRenderer.SetPosition(0, origin.transform.position);
        startVFX.transform.position = origin.position;
        Vector2 dir = mousePos - (Vector2)transform.position;
        // Default far end when no wall is found: the aim vector scaled by 1000.
        lineRenderer.SetPosition(1, dir * 1000);

        // Casts far along the aim so that the nearest wall hit along the way shortens the beam end
        // point.
        RaycastHit2D[] wallRay = Physics2D.RaycastAll(transform.position, dir.normalized, dir.magnitude * 1000);
        for (int i = 0; i < wallRay.Length; i++)
        {
            // Hits are checked in array order, and the first Walls hit becomes the beam end.
            if (wallRay[i].transform.tag == "Walls")
            {
                lineRenderer.SetPosition(1, wallRay[i].point);
                break;
            }
        }

        endVFX.transform.position = lineRenderer.GetPosition(1);

        // The damage ray's length equals the drawn beam's length, so enemies behind the wall
        // cut-off are not hit.
        RaycastHit2D[] damageRay = Physics2D.RaycastAll(transform.position, dir.normalized, (Vector3.Distance(lineRenderer.GetPosition(0), lineRenderer.GetPosition(1))));


        for (int i = 0; i < damageRay.Length; i++)
        {
            if (damageRay[i].transform.tag == "Enemy" && lineRenderer.enabled == true)
            { 
                // Damage is scaled by frame time, which comes to about 6 health per second on each
                // enemy the beam touches.
                damageRay[i].transform.gameObject.GetComponent<Health>().TakeDamage(6 * Time.deltaTime);
            }
        }
    }
    void DisableLaser()
    {
        lineRenderer.enabled = false;

        for (int i = 0; i < particles.Count; i++)
        {
            particles[i].Stop();
        }
    }

    /// <summary>
    /// Collects particle systems only from direct children of the start and end effects. Children
    /// without one are skipped.
    /// </summary>
    void FillLists()
    {
        for (int i = 0; i < startVFX.transform.childCount; i++)
        {
            var ps = startVFX.transform.GetChild(i).GetComponent<ParticleSystem>();
            if (ps != null)
            {
                particles.Add(ps);
            }
        }

        for (int i = 0; i < endVFX.transform.childCount; i++)
        {
            var ps = endVFX.transform.GetChild(i).GetComponent<ParticleSystem>();
            if (ps != null)
            {
                particles.Add(ps);
            }
        }
    }


}
