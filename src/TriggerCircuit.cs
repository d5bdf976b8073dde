/*
 * Powers a circuit while one specific cube sits in this trigger. Every stay sets state 1 on each
 * child of circuit and on the cube, and leaving sets them all to 0. Each child of circuit is
 * expected to carry a CircuitCube.
 */
using UnityEngine;

public class TriggerCircuit : MonoBehaviour
{

    public GameObject circuit;
    public GameObject missingCircuitCube;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerStay(Collider other)
    {

        if (other.gameObject == missingCircuitCube) {
            for (int i=0; i < circuit.transform.childCount; i++) {
                circuit.transform.GetChild(i).GetComponent<CircuitCube>().state = 1;
            }

            missingCircuitCube.GetComponent<CircuitCube>().state = 1;

        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == missingCircuitCube) {
            for (int i = 0; i < circuit.transform.childCount; i++) {
                circuit.transform.GetChild(i).GetComponent<CircuitCube>().state = 0;
            }

            missingCircuitCube.GetComponent<CircuitCube>().state = 0;

        }
    }
}
