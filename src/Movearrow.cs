using UnityEngine;

public class Movearrow : MonoBehaviour
{
    public float speed = 5f;

    private void Start()
    {
    }

    private void Update()
    {
        // Moves speed units along the object's local forward axis every frame.
        transform.Translate(Vector3.forward * speed);
    }
}
