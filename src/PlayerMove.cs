/*
 * Horizontal player movement. The Horizontal axis becomes a fixed-size force on the Rigidbody2D,
 * and horizontal speed is capped at 5. The sprite faces the direction of travel by flipping the
 * sign of its x scale.
 */
using UnityEngine;


[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(Animator))]
public class PlayerMove : MonoBehaviour
{
    [SerializeField, Range(1, 20)]
    private float _velocity = 10;

    private float _sizeX;

    private void Start()
    {
        // Stored as the facing-right scale; facing left uses its negative.
        _sizeX = transform.localScale.x;

        Rigidbody2D rigidbody;
        if (TryGetComponent(out rigidbody))
        {
            rigidbody.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
            rigidbody.velocity = Vector2.zero;
        }
    }

    private void Update()
    {
        Vector2 movement = Vector2.zero;
        movement.x = Input.GetAxis("Horizontal");
        if (movement.x < 0) { transform.localScale = new Vector3(-_sizeX, transform.localScale.y, transform.localScale.z); }
        else if (movement.x > 0) { transform.localScale = new Vector3(_sizeX, transform.localScale.y, transform.localScale.z); }

        GetComponent<Animator>().SetBool("Moving", movement.x != 0);
        // Normalizing gives any nonzero axis value full strength: -0.3 becomes -1, so the force is
        // always _velocity.
        Move(movement.normalized * _velocity);
    }

    private void Move(Vector2 movement)
    {
        Rigidbody2D rigidbody;
        if (TryGetComponent(out rigidbody))
        {
            if (movement.Equals(Vector2.zero))
            {
                // With no input, horizontal motion stops at once while vertical speed is kept.
                rigidbody.velocity = new Vector2(0, rigidbody.velocity.y);
                return;
            }

            rigidbody.AddForce(movement);

            Vector2 velocity = rigidbody.velocity;
            // Added force can raise speed only up to 5 units per second either way.
            velocity.x = Mathf.Clamp(velocity.x, -5f, 5f);
            rigidbody.velocity = velocity;
        }
    }
}
