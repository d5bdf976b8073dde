using UnityEngine;

public class DoorController : MonoBehaviour

{
    Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = this.gameObject.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// While a circuit cube in state 1 touches the door, it is pushed forward every physics step.
    /// </summary>
    void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "CubeCircuit" && collisionInfo.gameObject.GetComponent<CircuitCube>().state == 1) {
            Debug.Log("collision");
            rb.AddForce(transform.forward * 400);
        }
    }
}
