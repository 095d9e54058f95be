/*
 * Estimates the rendered width of a string on a TextMesh as a sum of per-character widths. Each
 * width is measured once by setting the mesh to that character and reading its renderer bounds,
 * then cached. Measuring overwrites the mesh's text, so each method restores the original text
 * before returning.
 */
using UnityEngine;
using System.Collections;

public class TextSize
{
    private Hashtable dict;

    TextMesh textMesh;
    Renderer renderer;

    public TextSize(TextMesh tm)
    {
        textMesh = tm;
        renderer = tm.renderer;
        dict = new Hashtable();        
        getSpace();
    }

    void getSpace()
    {
        string text = textMesh.text;
        textMesh.text = "a";
        float letterWidth = renderer.bounds.size.x;

        textMesh.text = "a a";        
        // The space width is inferred from the gap in "a a": a width of 3.0 with "a" at 1.2 gives
        // 3.0 - 2×1.2 = 0.6.
        float spaceWidth = renderer.bounds.size.x - 2 * letterWidth;
        dict.Add(' ', spaceWidth);        
        dict.Add('a', letterWidth);
        
        textMesh.text = text;
    }
    
    public float getTextWidth(string s)
    {
        char[] array = s.ToCharArray();
        float size = 0;
        char currentChar;
        string textMeshText = textMesh.text;

        // The total is the plain sum of cached widths: "aa a" gives 3 times the "a" width plus one
        // space.
        for (int i = 0; i < array.Length; i++)
        {
            currentChar = array[i];

            if (dict.ContainsKey(currentChar))
            {
                size += (float) dict[currentChar];
            }
            else
            {
                textMesh.text = "" + currentChar;
                float newCharSize = renderer.bounds.size.x;
                // The cache belongs to this instance only; a new TextSize measures again from
                // scratch.
                dict.Add(currentChar, newCharSize);
                size += newCharSize;
            }
        }


        textMesh.text = textMeshText;
        return size;
    }

    public float width
    {
        get { return getTextWidth(textMesh.text); }
    }

    public float height
    {
        get { return renderer.bounds.size.y; }
    }
}
