// A small replacement for the NGUI widgets that the game uses: a button whose OnClick message calls its onClick, the
// way NGUI calls the method that a button is wired to; a sprite and a label, each only its name or text here.
using System;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public string normalSprite;
	public Action onClick;

	void OnClick() => onClick?.Invoke();
}

public class UISprite : MonoBehaviour { public string spriteName; }

public class UILabel : MonoBehaviour { public string text; }
