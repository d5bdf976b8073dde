using UnityEngine;

public class ZKill : MonoBehaviour
{

    public string otherTag;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {

        // Any collider with this tag must carry a PlayerController. The respawn coroutine runs on
        // this object.
        if (other.CompareTag(otherTag))
        {
            PlayerController player = other.GetComponent<PlayerController>();
            KillAndRespawn(player);
        }
    }


    private void KillAndRespawn(PlayerController player)
    {

        StartCoroutine(player.Die());
    }
}
