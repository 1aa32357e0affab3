/*
 * Invader that registers in Start with the WaveScript on its parent and remembers its starting x.
 * Each frame it sits at that x plus the wave's shared m_offset, so the whole wave moves as one
 * block.
 */
using UnityEngine;


public class InvadenerScript : MonoBehaviour {
    private float m_x;
    private WaveScript m_wave;

    // Use this for initialization
    void Start () {
        m_x = transform.position.x;
        m_wave = transform.parent.GetComponent<WaveScript>();
        m_wave.registerInvader(this);
	}
	
	// Update is called once per frame
	void Update () {
        float x = m_x + m_wave.m_offset;
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
        // Only the edge in the current direction of travel is checked.
        if (m_wave.m_speed > 0.0f)
        {
            //moving right
            if (x > LevelScript.m_instance.m_OOBx)
            {
                m_wave.notifyOOB();
            }
        }
        else
        {
            //moving left
            if (x < -LevelScript.m_instance.m_OOBx)
            {
                m_wave.notifyOOB();
            }
        }
	}

    public void notifyBulletCollision()
    {
        m_wave.m_invadenerList.Remove(this);
        m_wave.notifyInvaderDeath();
        this.gameObject.SetActive(false);
    }
}
