/*
 * Publishes itself statically with the symmetric play-area bounds ±m_OOBx and ±m_OOBy.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour {
    static public LevelScript m_instance;
    public float m_OOBx;
    public float m_OOBy;

    void Awake()
    {
        m_instance = this;
    }
}
