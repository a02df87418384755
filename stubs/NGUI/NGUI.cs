// Stand-in for the NGUI widget kit (not NGUI): the widgets and calls the game uses, with their plain
// behaviour on top of the engine stand-in. Nothing is drawn; widgets keep what they would show.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	/// <summary>The nearest widget above this one in the hierarchy.</summary>
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect rect = t.gameObject.GetComponent<UIRect>();
				if (rect != null) return rect;
			}
			return null;
		}
	}
}

public class UIWidget : UIRect
{
	public Color color = new Color(1, 1, 1);
	public int depth;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
}

public class UIPanel : UIRect
{
	public Vector2 clipOffset;
}

public class UIToggle : MonoBehaviour
{
	/// <summary>The toggle whose change is being reported, while its callbacks run.</summary>
	public static UIToggle current;
	public bool value;
}

public class UITextList : MonoBehaviour
{
	public readonly List<string> Lines = new List<string>();
	public void Add(string text) { Lines.Add(text); }
	public void Clear() { Lines.Clear(); }
}

/// <summary>Lays its active children out in a row or a column on the Update after repositionNow is set.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Vertical;
	public float cellWidth = 200;
	public float cellHeight = 200;
	public bool repositionNow;

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(i * cellWidth, 0, 0) : new Vector3(0, -i * cellHeight, 0);
			i++;
		}
	}
}

public class UICamera : MonoBehaviour
{
	/// <summary>The object under the pointer, and the camera that sent the current event.</summary>
	public static GameObject hoveredObject;
	public static Camera currentCamera;
}

public class TweenAlpha : MonoBehaviour { }

public static class NGUITools
{
	/// <summary>Instantiates the prefab under the parent, with the local transform reset.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(0, 0, 0);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}
}
