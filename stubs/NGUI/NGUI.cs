// Stand-in for NGUI's widgets (not NGUI): plain components; the host delivers a button's press to the method the scene wires it to.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIButton : MonoBehaviour
{
}

public class UISprite : MonoBehaviour
{
}
