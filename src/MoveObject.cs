using UnityEngine;

public class MoveObject : MonoBehaviour
{
    Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = this.gameObject.GetComponent<Rigidbody>();
        // One push along negative x at start, never repeated.
        this.rb.AddForce(new Vector3(-20, 0, 0));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
