/*
 * snapLook aims this object relative to planet. With andSnapHeight it casts a ray toward the
 * planet and slides along it until the hit is height units away. upsideDown points forward away
 * from the planet, turning sideways off turns local up toward it, and upsideDown without sideways
 * changes nothing.
 */
using UnityEngine;

public class PointAtPlanet : MonoBehaviour {

	public Transform planet;
	public float height;
	public bool upsideDown;
    public bool sideways = true, andSnapHeight = true;

    public void snapLook()
    {
        if (upsideDown)
        {
            if (sideways)
            {
                // Forward now points away from the planet, so the ray goes along -forward.
                transform.rotation = Quaternion.LookRotation(transform.position - planet.position);
                RaycastHit hit;
                if (andSnapHeight && Physics.Raycast(transform.position, -transform.forward, out hit))
                {
                    if (hit.distance > height)
                    {
                        print("snapping down");
                        // Moving -(distance - height) along forward closes the gap: a hit at 7
                        // with height 5 moves 2 toward the planet.
                        transform.Translate(0, 0, -hit.distance + height);
                    }
                    else if (hit.distance < height)
                    {
                        print("snapping up");
                        transform.Translate(0, 0, -hit.distance + height);
                    }
                }
            }
        }
        else
        {
            if (sideways)
            {
                transform.LookAt(planet);
                RaycastHit hit;
                // Forward faces the planet here, so the ray and the move both use +forward.
                if (andSnapHeight && Physics.Raycast(transform.position, transform.forward, out hit))
                {
                    if (hit.distance > height)
                    {
                        print("snapping down");
                        transform.Translate(0, 0, hit.distance - height);
                    }
                    else if (hit.distance < height)
                    {
                        print("snapping up");
                        transform.Translate(0, 0, hit.distance - height);
                    }
                }
            }
            else
            {
                transform.LookAt(planet);
                // Pitching 90 degrees about local x swings local up onto the old forward, aiming
                // it at the planet.
                transform.Rotate(90, 0, 0);
                RaycastHit hit;
                if (andSnapHeight && Physics.Raycast(transform.position, transform.up, out hit))
                {
                    if (hit.distance > height)
                    {
                        print("snapping down");
                        transform.Translate(0, hit.distance - height, 0);
                    }
                    else if (hit.distance < height)
                    {
                        print("snapping up");
                        transform.Translate(0, hit.distance - height, 0);
                    }
                }
            }
        }
    }
}
