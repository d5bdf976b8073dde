using UnityEngine;

public class TriggerDoor : MonoBehaviour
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

    void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "CubeCircuit" && collisionInfo.gameObject.GetComponent<CircuitCube>().state == 1) {
            // Pushes upward every physics step while a powered circuit cube touches it.
            rb.AddForce(transform.up * 10); 
        }
    }

}
