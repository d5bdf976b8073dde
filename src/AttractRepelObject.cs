using UnityEngine;

public class AttractRepelObject : MonoBehaviour
{
    public string[] tags;
    public float effectRadius = 5f; // Radio de efecto para atraer/repeler elementos del juego
    public float strength = 5f; // Intensidad de atracción/repulsión de los elementos del juego



    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {

        Collider[] colliders = Physics.OverlapSphere(transform.position, effectRadius);

        // Iterar sobre cada elemento del juego y calcular la fuerza de atracción/repulsión
        foreach (Collider collider in colliders)
        {

            GameObject hitObject = collider.gameObject;
            Rigidbody hitRigidbody = hitObject.GetComponent<Rigidbody>();

            // Verificar si el elemento tiene una etiqueta válida
            bool hasValidTag = false;
            // Only objects whose tag is in the list are affected, and an empty list affects
            // nothing.
            for (int i = 0; i < tags.Length; i++)
            {
                if (hitObject.CompareTag(tags[i]))
                {
                    hasValidTag = true;
                    break;
                }
            }

            if (hitRigidbody != null && hasValidTag)
            {
                // The direction points from this object to the target, so a positive strength
                // pushes away and a negative one pulls.
                Vector3 direction = hitRigidbody.transform.position - transform.position;
                float distance = direction.magnitude;
                Vector3 normalizedDirection = direction.normalized;
                // Force falls off linearly from full strength at the centre to zero at the radius.
                // For example, radius 5, strength 5 and distance 2 give (5-2)/5*5 = 3.
                float forceMagnitude = (effectRadius - distance) / effectRadius * strength;

                // Aplicar fuerza de atracción o repulsión
                hitRigidbody.AddForce(normalizedDirection * forceMagnitude);
            }
        }
    }

    void OnDrawGizmosSelected()
    {
        // Mostrar el radio de efecto en el editor de Unity (opcional)
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, effectRadius);
    }
}
