// Stand-in for the NGUI user-interface library: widgets, sprites, labels and panels. Nothing is drawn;
// the engine stand-in's text renderer reads them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public Material material;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>The nearest UIPanel on this object or above it.</summary>
	public UIPanel panel
	{
		get
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				UIPanel found = t.GetComponent<UIPanel>();
				if (found != null)
					return found;
			}
			return null;
		}
	}

	/// <summary>The stand-in lays nothing out.</summary>
	public void SetAnchor(Transform target)
	{
	}

	/// <summary>The stand-in draws nothing.</summary>
	public void SetDirty()
	{
	}
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public int depth;

	public void Refresh()
	{
	}
}
