/*
 * Shows a cube as powered or unpowered according to state, kills the player standing in its
 * trigger while state is 1, and posts a sound event while the body slides sideways and the player
 * is not touching it. Other scripts write state directly, and Update re-applies the material every
 * frame so those changes show.
 */
using UnityEngine;

public class CircuitCube : MonoBehaviour
{
    public int state; // 0 super off // 1 super on - kill // 2 super on 
    public Material onMaterial, offMaterial;
    public GameObject cube;
    bool isPlayer = false;

	private string otherTag = "Player";

    // Start is called before the first frame update
    void Awake()
    {

        // Awake sets the starting look from the inspector value before the first Update runs.
        if(this.state == 1 || this.state == 2) {
            this.cube.GetComponent<Renderer>().material = onMaterial;
        }else {
            this.cube.GetComponent<Renderer>().material = offMaterial;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(this.state == 1 || this.state == 2 ) {
            this.cube.GetComponent<Renderer>().material = onMaterial;
        }else {
            this.cube.GetComponent<Renderer>().material = offMaterial;
        }
    }

    void FixedUpdate() {
        // This runs every physics step while horizontal speed exceeds 0.5. isPlayer suppresses it
        // while the player is in contact.
        if(Mathf.Abs(this.gameObject.GetComponent<Rigidbody>().velocity.x) > 0.5 && !isPlayer) {
            playSound();
        }
    }

    void playSound () {
        AkSoundEngine.PostEvent("Play_carga", gameObject);
    }

    void OnTriggerStay(Collider other) {

        // Only state 1 kills; state 2 looks the same but is harmless. Die ignores calls while the
        // player is already dying, so starting it on every stay frame does not stack.
        if(other.gameObject.CompareTag(otherTag) && this.state == 1) {
            PlayerController player = other.gameObject.GetComponent<PlayerController>();
            StartCoroutine(player.Die());
        }
    }

    void OnCollisionStay(Collision other) {

        if(other.gameObject.tag  == "Player") {
            isPlayer = true;
        }

    }

    void OnCollisionExit(Collision other) {
        if(other.gameObject.tag  == "Player") {
            isPlayer = false;
        }
    }

}
