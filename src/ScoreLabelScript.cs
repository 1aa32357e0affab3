using UnityEngine;

public class ScoreLabelScript : MonoBehaviour
{
    private UILabel m_label;
    // Use this for initialization
    void Awake()
    {
        m_label = this.GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame and needs a UILabel on this object.
        m_label.text = string.Format("{0}", ScoreMonitorScript.m_instance.getScore());
    }
}
