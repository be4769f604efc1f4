// Stand-in for the NGUI plug-in: panels with an alpha, sprites named from an atlas, and the UI camera.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UISprite : MonoBehaviour
{
	public UIAtlas atlas;
	public string spriteName;
	public int width, height;
}

public class UISpriteData
{
	public string name;
	public int width, height;
}

// The host fills it with the sprites it holds.
public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UICamera : MonoBehaviour
{
	// The camera that touches go through; the host sets it.
	public static Camera currentCamera;
}
