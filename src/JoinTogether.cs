using System;
using UnityEngine;

[Serializable]
public partial class JoinTogether : MonoBehaviour
{
    // The particle's land share; SpawnObject sets it between MinWaterLandRatio and MaxWaterLandRatio.
    public float WaterLandRatio;

    // Millions, read by name by the Stats panel.
    public int Population;

    private float timer;

    private bool joined;

    public virtual void Update()
    {
        // The population changes once a second of game time.
        timer += Time.deltaTime;
        if (timer < 1f)
        {
            return;
        }
        timer -= 1f;
        MouseOrbit orbit = (MouseOrbit) Camera.main.GetComponent("MouseOrbit");
        // The zone is the distance from the sun in sun radii, as the Help legend gives it.
        float radii = Vector3.Distance(transform.position, orbit.objSun.position) / (orbit.objSun.localScale.x / 2f);
        int change;
        if (radii < 3f)
        {
            change = -5;
            renderer.material.color = Color.red;
        }
        else if (radii < 5f)
        {
            change = 1;
            renderer.material.color = Color.yellow;
        }
        else if (radii < 8f)
        {
            change = 3;
            renderer.material.color = Color.green;
        }
        else if (radii < 12f)
        {
            change = 1;
            renderer.material.color = Color.blue;
        }
        else
        {
            change = -5;
            renderer.material.color = Color.white;
        }
        // It needs a balance between water and land to grow, and never goes below 0.
        if (change > 0 && (WaterLandRatio < 0.25f || WaterLandRatio > 0.75f))
        {
            change = 0;
        }
        if (Population + change < 0)
        {
            change = -Population;
        }
        Population += change;
        orbit.totalPop += change;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (joined)
        {
            return;
        }
        if (collision.gameObject.name == "Sun")
        {
            // Fallen into the sun: the particle and its population are gone.
            ((MouseOrbit) Camera.main.GetComponent("MouseOrbit")).totalPop -= Population;
            MouseOrbit.CommetRemoved++;
            Destroy(gameObject);
            return;
        }
        // Both particles hear of the touch; the heavier takes the lighter's mass, population and
        // momentum, and marks it so that it does not join back.
        JoinTogether other = (JoinTogether) collision.gameObject.GetComponent("JoinTogether");
        Rigidbody lighter = collision.gameObject.rigidbody;
        if (other != null && rigidbody.mass >= lighter.mass)
        {
            rigidbody.velocity = (rigidbody.velocity * rigidbody.mass + lighter.velocity * lighter.mass) / (rigidbody.mass + lighter.mass);
            rigidbody.mass += lighter.mass;
            Population += other.Population;
            other.joined = true;
            MouseOrbit.CommetRemoved++;
            Destroy(collision.gameObject);
        }
    }
}
