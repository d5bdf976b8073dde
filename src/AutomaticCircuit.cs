using UnityEngine;

public class AutomaticCircuit : MonoBehaviour
{
    public float time;


    private int state;
    // Start is called before the first frame update
    void Start()
    {
        this.state = 0;
        InvokeRepeating("Toggle", 2, time);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Toggle()
    {
        // Every child must carry a CircuitCube. Children get the current state before it flips, so
        // the first toggle writes 0.
        for(int i=0; i < this.gameObject.transform.childCount; i++) {
            this.gameObject.transform.GetChild(i).GetComponent<CircuitCube>().state = this.state;
        }

        this.state = this.state == 0 ? 1 : 0;
    }

}
