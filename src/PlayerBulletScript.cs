/*
 * The player's bullet starts inactive and rises at m_speed until it passes m_OOBy. When it hits an
 * object that has an InvadenerScript, it kills that invader, hides itself and adds 100 to the
 * score.
 */
using UnityEngine;

public class PlayerBulletScript : MonoBehaviour
{
    public float m_speed;
    // Use this for initialization
    void Awake()
    {
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        float y = transform.position.y;
        y += m_speed * Time.deltaTime;
        if (y > LevelScript.m_instance.m_OOBy)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, y, transform.position.z);
        }
    }

    public void spawn(Vector3 position)
    {
        // While the bullet is in flight, further spawn calls are ignored, so only one player shot
        // exists at a time.
        if (!this.gameObject.activeSelf)
        {
            transform.position = position;
            this.gameObject.SetActive(true);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        InvadenerScript invader = other.gameObject.GetComponent<InvadenerScript>();
        if (invader != null)
        {
            invader.notifyBulletCollision();
            this.gameObject.SetActive(false);
            ScoreMonitorScript.m_instance.addScore(100);
        }
    }
}
