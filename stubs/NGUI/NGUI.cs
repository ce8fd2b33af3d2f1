// Stand-in for the NGUI plug-in's widgets: UIWidget (color), UISprite, UILabel, UI2DSprite and
// UICenterOnChild. Nothing is drawn: the values are kept for the host to show.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color { get; set; } = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; } = string.Empty;
	/// <summary>Does nothing: there is no renderer here.</summary>
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	private string labelText = string.Empty;
	public string text
	{
		get { return labelText; }
		set
		{
			labelText = value ?? string.Empty;
			Engine.Print("[label] " + name + ": " + labelText);
		}
	}
}

public class UI2DSprite : UIWidget { }

/// <summary>Records the child it centres on.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public Transform centeredObject { get; private set; }
	public void CenterOn(Transform target)
	{
		centeredObject = target;
		Engine.Print("[center] " + (target == null ? "none" : target.name));
	}
}

/// <summary>A check box: its state, set when it is tapped; of a group (not 0), only the last one set stays on.</summary>
public class UIToggle : MonoBehaviour
{
	public int group;
	public bool value { get; set; }
	public void Set(bool state)
	{
		if (state && group != 0)
		{
			foreach (UIToggle other in Engine.Objects.Select(g => g.GetComponent<UIToggle>()).Where(t => t != null && t != this && t.group == group)) { other.value = false; }
		}
		value = state;
	}
}
