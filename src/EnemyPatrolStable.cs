/*
 * Moves the object back and forth horizontally at a constant speed, turning it around on every
 * collision with another object and flipping its sprite to match.
 */
using UnityEngine;

public class EnemyPatrolStable : MonoBehaviour
{
    public float speed = 3f;

    private Rigidbody2D rb;
    private SpriteRenderer sr;
    private float direction = 1f;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.bodyType = RigidbodyType2D.Dynamic;
        rb.gravityScale = 0f;

        sr = GetComponentInChildren<SpriteRenderer>();
        SetFacing();
    }

    void FixedUpdate()
    {
        float horizontal = direction * speed;
        // Only x is overwritten on each physics step, and y keeps whatever the physics solver
        // leaves; gravity is zeroed in Start, so y does not build up from falling.
        rb.velocity = new Vector2(horizontal, rb.velocity.y);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject == gameObject) return;
        Reverse();
    }

    private void Reverse()
    {
        direction *= -1f;
        SetFacing();
    }

    private void SetFacing()
    {
        if (sr != null) sr.flipX = direction < 0f;
    }
}
