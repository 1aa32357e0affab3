/*
 * Moves a wave of invaders as one block by advancing the shared m_offset that each invader adds to
 * its own x. It reverses m_speed after an edge report. m_numberOfInvaders rises with each
 * registration and falls with each death, and isComplete becomes true once the count drops below
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveScript : MonoBehaviour
{
    public List<InvadenerScript> m_invadenerList;
    public float m_speed;
    public float m_offset;
    private bool m_OOBNotify;

    private int m_numberOfInvaders;

    public InvadenerBulletManagerScript m_bulletManager;
    private float m_timer;

    void Awake()
    {
        // The list is created in Awake because invaders register in their Start, which runs after
        // every Awake.
        m_invadenerList = new List<InvadenerScript>(transform.childCount);
    }
    // Use this for initialization
    void Start()
    {
        m_offset = 0.0f;
        m_OOBNotify = false;
        m_timer = 0.0f;
    }

    public void notifyOOB()
    {
        m_OOBNotify = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is cleared here once per frame, so several invaders crossing in the same frame
        // cause only one reversal.
        if (m_OOBNotify)
        {
            m_OOBNotify = false;
            m_speed = -m_speed;
        }
        m_offset += m_speed * Time.deltaTime;

        m_timer += Time.deltaTime;
        // Every 2 seconds the first invader not yet hit asks the pool for a bullet.
        if (m_timer > 2.0f && m_invadenerList.Count > 0)
        {
            m_timer = 0.0f;
            m_bulletManager.spawnBullet(m_invadenerList[0]);
            Debug.Log("Wave Bullet Request");
        }
    }

    public void registerInvader(InvadenerScript invader)
    {
        m_invadenerList.Add(invader);
        m_numberOfInvaders++;
    }

    public void notifyInvaderDeath()
    {
        m_numberOfInvaders--;
    }

    public bool isComplete()
    {
        if (m_numberOfInvaders < 1)
            return true;
        return false;
    }
}
