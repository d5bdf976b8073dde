/*
 * Doubles the speed factor of any PlayerController entering this trigger. The setter restarts the
 * boost, so entering again during a boost multiplies the factor again.
 */
using UnityEngine;

public class SpeedObject : MonoBehaviour
{
    BoxCollider trigger;
    public float multiplier = 200;
    // Start is called before the first frame update
    void Start()
    {

        trigger = GetComponent<BoxCollider>();

        print(trigger);
    }

    void FixedUpdate()
    {

    }

    void OnTriggerEnter(Collider collider)
    {

        PlayerController player = collider.GetComponent<PlayerController>();

        if (player != null)
        {
            player.runSpeedFactor = player.runSpeedFactor * 2;
        }
    }
}
