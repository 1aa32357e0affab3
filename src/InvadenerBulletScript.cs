/*
 * Enemy bullet that registers with the pool on its parent and moves down at m_speed. Once it
 * passes -m_OOBy it calls notifyDeactivation and hides. When it touches an object that has a
 * PlayerScript, it marks that player hit and hides.
 */
using UnityEngine;

public class InvadenerBulletScript : MonoBehaviour {
    public float m_speed;
    private InvadenerBulletManagerScript m_manager;
	// Use this for initialization
	void Awake () {
        m_manager = transform.parent.GetComponent<InvadenerBulletManagerScript>();
        if (m_manager != null)
        {
            m_manager.registerBullet(this);
        }
        // Starts inactive, so the bullet only appears once spawn positions and activates it.
        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        float y = transform.position.y;
        y -= m_speed * Time.deltaTime;
        if (y < -LevelScript.m_instance.m_OOBy)
        {
            m_manager.notifyDeactivation(this);
            gameObject.SetActive(false);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, y, transform.position.z);
        }
	}

    public void spawn(Vector3 position)
    {
        Debug.Log("Bullet Spawn");
        // If the bullet is already active, it is left where it is and the call has no effect.
        if (!this.gameObject.activeSelf)
        {
            transform.position = position;
            this.gameObject.SetActive(true);
            Debug.Log("Bullet Activate");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        PlayerScript player = other.gameObject.GetComponent<PlayerScript>();
        if (player != null)
        {
            player.notifyBulletCollision();
            this.gameObject.SetActive(false);
        }
    }
}
