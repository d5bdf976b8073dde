/*
 * Moves platform from startMarker to endMarker at a steady speed, starting when missingCircuitCube
 * first enters the trigger. Entering also powers that cube.
 */
using UnityEngine;

public class TriggerPlatform : MonoBehaviour
{
    public GameObject platform;
    public GameObject missingCircuitCube;
    public Transform startMarker;
    public Transform endMarker;
    public float speed = 1.0F;

    private float startTime;
    private float journeyLength;
    private int state;

    // Start is called before the first frame update
    void Start()
    {
        this.state = 0;

        startTime = Time.time;
        // Calculate the journey length.
        journeyLength = Vector3.Distance(startMarker.position, endMarker.position);
    }

    // Update is called once per frame
    void Update()
    {

        if (this.state == 1) {
            // Lerp clamps fracJourney at 1, so the platform stops at endMarker. With speed 1 and a
            // 4-unit journey, it arrives 4 seconds after entry.
            float distCovered = (Time.time - startTime) * speed;
            float fracJourney = distCovered / journeyLength;
            platform.transform.position = Vector3.Lerp(startMarker.position, endMarker.position, fracJourney);
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == missingCircuitCube) {
            missingCircuitCube.GetComponent<CircuitCube>().state = 1;
            // Entering again keeps the first start time, so the journey does not restart.
            if (this.state == 0) {
                startTime = Time.time;
            }
            this.state = 1;
        }


    }
}
