// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UIButton; NGUI plug-in, not available here): plain values the host can read back.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public float alpha { get { return color.a; } set { color.a = value; } }

	public Vector2 localSize { get { return new Vector2(width, height); } }

	/// <summary>Sets the size and places the centre (the pivot) so the rectangle starts at x, y.</summary>
	public void SetRect(float x, float y, float width, float height)
	{
		this.width = Mathf.RoundToInt(width);
		this.height = Mathf.RoundToInt(height);
		transform.localPosition = new Vector3(x + width * 0.5f, y + height * 0.5f, transform.localPosition.z);
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	private string mNormalSprite;

	/// <summary>Setting it also shows it on the button's sprite, as the button is in its normal state.</summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}
}
