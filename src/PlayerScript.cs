/*
 * Moves the ship sideways at m_speed from GameControllerScript's left and right flags, clamped to
 * ±m_OOBx. It fires its single bullet on a fresh Fire press and records the death that an enemy
 * bullet reports, which isDead exposes.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
    public float m_speed;
    public PlayerBulletScript m_bullet;
    private bool m_isDead;

	// Update is called once per frame
	void Update () 
    {
        float movement = 0.0f;
        bool left = GameControllerScript.m_instance.m_left;
        bool right = GameControllerScript.m_instance.m_right;

        // When left and right are both set, neither branch runs and the movement stays zero.
        if (left && !right)
        {
            movement = -m_speed * Time.deltaTime;
        }
        if (!left && right)
        {
            movement = m_speed * Time.deltaTime;
        }

        float x = transform.position.x;
        x += movement;
        x = Mathf.Clamp(x, -LevelScript.m_instance.m_OOBx, LevelScript.m_instance.m_OOBx);
        transform.position = new Vector3(x, transform.position.y, transform.position.z);

        if (GameControllerScript.m_instance.m_firePressed)
        {
            m_bullet.spawn(transform.position);
        }
	}

    public void notifyBulletCollision()
    {
        m_isDead = true;
    }

    public bool isDead()
    {
        return m_isDead;
    }
}
