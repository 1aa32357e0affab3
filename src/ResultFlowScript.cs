using UnityEngine;

public class ResultFlowScript : MonoBehaviour
{
    private float m_timer;
    // Use this for initialization
    void Start()
    {
        m_timer = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Fire is ignored for the first 0.3 seconds, so one press cannot skip straight through
        // this screen.
        if (m_timer > 0.3f)
        {
            if (GameControllerScript.m_instance.m_firePressed)
            {
                Application.LoadLevel("Title");
            }
        }
        else
        {
            m_timer += Time.deltaTime;
        }
    }
}
