using UnityEngine;

/// <summary>
/// This drives the required AttractRepelObject on the same object.
/// </summary>
[RequireComponent(typeof(AttractRepelObject))]
public class MagnetCube : MonoBehaviour
{

    public Material magnet_off;
    public Material magnet_on;
    public float strength;
    public string[] tags;

    private Collider[] trigger;
    private AttractRepelObject magnet;
    private Renderer render;
    private int inside;
    void Start()
    {

        trigger = GetComponents<Collider>();
        render = GetComponent<Renderer>();
        magnet = GetComponent<AttractRepelObject>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The attractor has strength only while a tagged object is inside the trigger. When the last
    /// leaves, the strength is set to zero, which stops the force.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        for (int i = 0; i < tags.Length; i++) {
            if (other.CompareTag(tags[i])) {
                inside++;
                render.material = magnet_on;
                magnet.strength = this.strength;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {

        for (int i = 0; i < tags.Length; i++) {
            if (other.CompareTag(tags[i]) && --inside == 0) {
                render.material = magnet_off;
                magnet.strength = 0;
            }
        }
    }
}
