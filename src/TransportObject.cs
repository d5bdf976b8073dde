/*
 * Pads of this type teleport the player in pairs. Once state is 1, a pad lights its parent, shows
 * the tube and pins a tagged player on its position, then after delayTime moves the player to
 * outPoint. The outPoint pad is marked as receiving so it does not send the player straight back,
 * and exit events clear the flags. A CircuitCube in state 1 touching the trigger powers the pad,
 * and nothing in this class sets state back to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransportObject : MonoBehaviour
{

    public bool isRecive = false;
    private bool isSend = false;
    public Transform outPoint;
    public string[] tags;
    public Material onMaterial, offMaterial;
    public int state;
    public float velocity = 1;
    public float delayTime = 2f;

    Collider entryPoint;
    private PlayerController playerObject;
    private Coroutine transport;
    private Renderer parentRenderer;

    private GameObject tube;

    // Start is called before the first frame update
    void Start()
    {

        // The tube is taken as the parent's first child, so sibling order matters.
        this.tube = this.transform.parent.GetChild(0).gameObject;

        entryPoint = GetComponent<Collider>();

        parentRenderer = this.transform.parent.GetComponent<Renderer>();

    }

    void OnTriggerStay(Collider other)
    {

        if(this.state == 1 && other.gameObject.tag != "CubeCircuit") {

            this.parentRenderer.material = onMaterial;
            this.tube.SetActive(true);

            playerObject = other.transform.GetComponent<PlayerController>();

            if (!isRecive) {

                for (int i = 0; i < tags.Length; i++)
                {
                    if (other.CompareTag(tags[i]))
                    {
                        playerObject.setStop(true);
                        // Only one transport coroutine runs at a time. The position is still
                        // snapped on every stay frame so the player stays on the pad during the
                        // delay.
                        if (transport == null) {
                            transport = StartCoroutine(transportPlayer(other));
                        }
                        playerObject.transform.position = this.transform.position;
                    }
                }
            }
        }

        if(other.gameObject.tag  == "CubeCircuit" && other.gameObject.GetComponent<CircuitCube>().state == 1) {
            this.state = 1;
        }


        return;

    }

    float sumPosition(Vector3 position)
    {
        return position.x + position.y + position.z;
    }

    void OnTriggerExit(Collider other)
    {
        // A pad that has sent keeps its flags. The reset happens when the player leaves a pad that
        // did not send, such as the receiving pad, which clears its own flags and those of its
        // outPoint pad.
        if (!this.isSend) {
            this.isSend = false;
            this.isRecive = false;

            this.outPoint.GetComponent<TransportObject>().isRecive = false;
            this.outPoint.GetComponent<TransportObject>().isSend = false;
        }

        this.parentRenderer.material = offMaterial;
        this.tube.SetActive(false);
    }


    IEnumerator transportPlayer(Collider other)
    {

        yield return new WaitForSeconds(this.delayTime);

        // isRecive is set on the destination before the move, so the destination's OnTriggerStay
        // skips sending the player back.
        this.isSend = true;
        this.outPoint.GetComponent<TransportObject>().isRecive = true;

        other.transform.position = outPoint.position;

        this.playerObject.setStop(false);

        this.parentRenderer.material = offMaterial;
        this.tube.SetActive(false);
        this.transport = null;
    }

}
