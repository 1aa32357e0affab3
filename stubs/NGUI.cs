// Stand-in for NGUI's widgets, which no registry serves: a sprite's alpha and a label's text,
// components like any other. Nothing is drawn; the host prints them.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public float alpha { get; set; } = 1f;
}

public class UILabel : MonoBehaviour
{
    public string text { get; set; } = "";
}
