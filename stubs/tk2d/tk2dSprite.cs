// Stand-in for 2D Toolkit's tk2dSprite: the sprite's name and colour, kept for the host to show.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSprite : MonoBehaviour
{
	private readonly tk2dSpriteDefinition definition = new tk2dSpriteDefinition { name = string.Empty };
	public Color color { get; set; } = Color.white;

	public void SetSprite(string spriteName)
	{
		definition.name = spriteName;
		Engine.Print("[sprite] " + name + " = " + spriteName);
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef() { return definition; }
}
