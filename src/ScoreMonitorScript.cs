using UnityEngine;

public class ScoreMonitorScript : MonoBehaviour {
	static public ScoreMonitorScript m_instance;

    private int m_score;
    
    // Use this for initialization
	void Awake () 
    {
        // Set in Awake so other scripts can use m_instance from Start or Update.
        m_instance = this;
	}

    // Use this for initialization
    void Start()
    {
        // Score starts at zero each time this object starts.
        m_score = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public int getScore()
    {
        return m_score;
    }

    public void addScore( int score )
    {
        m_score += score;
    }
}
