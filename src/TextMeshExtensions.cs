using UnityEngine;
using System;
using System.Linq;

public static class TextMeshExtensions {

	public static TextMesh TextMesh(this GameObject gameObject)
	{
		return gameObject.GetComponent<TextMesh>();
	}
	
	/// <summary>
	/// Sets fontSize to the largest whole size at which the text fits its BoxCollider. A glyph is
	/// characterSize * fontSize / 10 high and half as wide. An empty text keeps its fontSize.
	/// </summary>
	public static void AdjustFontSize(this TextMesh textMesh, bool width, bool height)
	{
		if(string.IsNullOrEmpty(textMesh.text))
		{
			return;
		}
		
		string[] lines = textMesh.text.Split('\n');
		Vector3 box = textMesh.GetComponent<BoxCollider>().size;
		double glyph = (double)textMesh.characterSize / 10;
		double size = double.MaxValue;
		
		if(width)
		{
			size = Math.Min(size, box.x / (lines.Max(l => l.Length) * glyph / 2));
		}
		if(height)
		{
			size = Math.Min(size, box.y / (lines.Length * glyph));
		}
		
		textMesh.fontSize = (int)size;
	}
}
