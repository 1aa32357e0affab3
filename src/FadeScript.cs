/*
 * Sets a UI sprite's alpha from a running timer. For the first m_fadeDuration seconds it uses 1
 * minus the curve, in the middle it uses 0, and over the last m_fadeDuration it uses the curve
 * itself. Past m_totalDuration it holds at 1 and isFinished returns true.
 */
using UnityEngine;

public class FadeScript : MonoBehaviour {
    public AnimationCurve m_fadeCurve;
    public UISprite m_fadeSprite;
    private float m_timer;
    private bool m_finished;
    public float m_totalDuration = 5f;
    public float m_fadeDuration = 1f;
	// Use this for initialization
	void Start () {
        m_timer = 0.0f;
        m_finished = false;
	}
	
	// Update is called once per frame
	void Update () {
        float alpha = 0.0f;
        m_timer += Time.deltaTime;
        if (m_timer > m_totalDuration)
        {
            m_finished = true;
            alpha = 1.0f;
        }
        else if (m_timer < m_fadeDuration)
        {
            float time = m_timer / m_fadeDuration;
            alpha = m_fadeCurve.Evaluate(time);
            alpha = Mathf.Clamp01(alpha);
            alpha = 1.0f - alpha;
        }
        else if (m_timer > m_totalDuration - m_fadeDuration)
        {
            // Maps the final window onto 0..1; for example, a total of 5, a fade of 1 and a timer
            // of 4.5 give (4.5 - 4) / 1 = 0.5.
            float time = (m_timer - (m_totalDuration - m_fadeDuration)) / m_fadeDuration;
            alpha = m_fadeCurve.Evaluate(time);
            alpha = Mathf.Clamp01(alpha);
        }
        else
        {
            alpha = 0.0f;
        }
        m_fadeSprite.alpha = alpha;
	}

    public bool isFinished()
    {
        return m_finished;
    }
}
