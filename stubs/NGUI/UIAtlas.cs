// Stands in for NGUI's UIAtlas: a named list of sprites (the texture itself is not here).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name = "Unity Bug";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public Rect inner = new Rect(0f, 0f, 1f, 1f);
		public float paddingLeft = 0f;
		public float paddingRight = 0f;
		public float paddingTop = 0f;
		public float paddingBottom = 0f;
	}

	[SerializeField] List<Sprite> sprites = new List<Sprite>();

	public List<Sprite> spriteList { get { return sprites; } set { sprites = value ?? new List<Sprite>(); } }

	/// <summary>
	/// The sprite of that name. The atlas art is not in the project, so an atlas that lacks
	/// the name adds a blank 1x1 entry for it (as a placeholder object adds a missing child).
	/// </summary>
	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		List<Sprite> list = spriteList;
		foreach (Sprite s in list)
			if (s.name == name) return s;
		Sprite blank = new Sprite();
		blank.name = name;
		list.Add(blank);
		return blank;
	}
}
