// Stand-in for the NGUI widgets, and for the standard assets' Joystick: each a plain component
// holding the values the scripts read and write. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UISlicedSprite : UISprite { }

public class UISlider : MonoBehaviour {
	public float sliderValue;
}

public class TweenScale : MonoBehaviour {
	public void Reset() { }
	public void Play(bool forward) { }
}

public class Joystick : MonoBehaviour { }
