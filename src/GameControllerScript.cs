/*
 * Samples the Fire button and the raw horizontal axis each frame into public flags, which other
 * scripts read through the static m_instance set in Awake. m_firePressed is true only on the frame
 * the button goes down, and m_left or m_right needs the axis past ±0.5.
 */
using UnityEngine;

public class GameControllerScript : MonoBehaviour {
    static public GameControllerScript m_instance = null;

    public bool m_firePressed;
    public bool m_left;
    public bool m_right;
    private bool m_fireState;

    // Use this for initialization
    void Awake()
    {
        m_instance = this;
    }
	void Start () {
        m_firePressed = false;
        m_left = false;
        m_right = false;
        // Starting as held means a Fire button already down when the scene loads only counts once
        // it has been released and pressed again.
        m_fireState = true;
	}
	
	// Update is called once per frame
	void Update () {
        bool fire = Input.GetButton("Fire");
        float horizontal = Input.GetAxisRaw("Horizontal");

        if(fire && !m_fireState)
        {
            m_firePressed = true;
        }
        else
        {
            m_firePressed = false;
        }
        m_fireState = fire;
        m_left = false;
        m_right = false;
        if (horizontal < -0.5f)
        {
            m_left = true;
        }
        else if (horizontal > 0.5f)
        {
            m_right = true;
        }
	}
}
