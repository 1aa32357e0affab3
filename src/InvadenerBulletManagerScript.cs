/*
 * Pools enemy bullets in two lists. Each bullet adds itself to the free list in its own Awake.
 * spawnBullet moves the first free bullet to the used list and fires it from an invader's
 * position, and notifyDeactivation returns a bullet to the free list.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvadenerBulletManagerScript : MonoBehaviour {

    public List<InvadenerBulletScript> m_usedBulletScriptList;
    public List<InvadenerBulletScript> m_freeBulletScriptList;
	// Use this for initialization
	void Awake () {
        m_usedBulletScriptList = new List<InvadenerBulletScript>(transform.childCount);
        m_freeBulletScriptList = new List<InvadenerBulletScript>(transform.childCount);
	}

    public void registerBullet(InvadenerBulletScript bullet)
    {
        m_freeBulletScriptList.Add(bullet);
    }
	
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}

    public void spawnBullet(InvadenerScript invadenerScript)
    {
        
        // When no bullet is free, the request is dropped and no new bullet is created.
        if (m_freeBulletScriptList.Count > 0)
        {
            InvadenerBulletScript bullet = m_freeBulletScriptList[0];
            m_freeBulletScriptList.Remove(bullet);
            m_usedBulletScriptList.Add(bullet);
            bullet.spawn(invadenerScript.transform.position);
        }
    }

    public void notifyDeactivation(InvadenerBulletScript bullet)
    {
        m_usedBulletScriptList.Remove(bullet);
        m_freeBulletScriptList.Add(bullet);
    }
}
