using UnityEngine;

public class CharacterCameraController : MonoBehaviour
{
    public Transform target; // El personaje
    Vector3 offset; // Desplazamiento inicial entre la cámara y el personaje
    public float smoothing = 5f; // Suavizado del seguimiento

    void Start()
    {

        // The offset is taken once, so the camera keeps its editor-placed distance from the
        // target.
        offset = transform.position - target.position;

    }

    void FixedUpdate()
    {
        Vector3 targetCamPos = target.position + offset;
        transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.deltaTime);
    }
}
