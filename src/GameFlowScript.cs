using UnityEngine;

public class GameFlowScript : MonoBehaviour
{
    public WaveScript m_wave;
    public PlayerScript m_player;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame: a cleared wave or a dead player ends play.
        if (m_wave.isComplete() || m_player.isDead())
        {
            Application.LoadLevel("Results");
        }
    }
}
