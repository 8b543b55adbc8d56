/*
 * Mesh effect that widens the gaps between the glyphs of a UI Text, shifting each glyph's quad
 * sideways per line and recentering for the text's alignment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu ("UI/Effects/Letter Spacing", 14)]
public class LetterSpacing : BaseMeshEffect
{
  protected LetterSpacing () { }
  // The different number of spacing

  [SerializeField] private float m_spacing = 0;

  /// <summary>
  /// During play the value comes from the system language: 14 for the Chinese variants, otherwise
  /// 0. Outside play mode the serialized value is returned.
  /// </summary>
  public float spacing {
    get {
      if (Application.isPlaying) {
        string language = Application.systemLanguage.ToString ();
        if (language.Equals ("Chinese") || language.Equals ("ChineseSimplified") || language.Equals ("ChineseTraditional")) {
          m_spacing = 14;
        } else {
          m_spacing = 0;
        }
      }
      return m_spacing;
    }
    set {
      if (!Application.isPlaying)
        return;
      if (m_spacing == value)
        return;

      m_spacing = value;
      string language1 = Application.systemLanguage.ToString ();
      if (language1.Equals ("Chinese") || language1.Equals ("ChineseSimplified") || language1.Equals ("ChineseTraditional")) {
        m_spacing = 14;
      } else {
        m_spacing = 0;
      }
      // Marks vertices dirty so ModifyMesh runs again with the new spacing.
      if (graphic != null)
        graphic.SetVerticesDirty ();
    }
  }
  /// <summary>
  /// Expects six vertices per glyph, which is two triangles each, in text order.
  /// </summary>
  public override void ModifyMesh (VertexHelper vh)
  {
    if (!IsActive ())
      return;

    var listVertices = new List<UIVertex> ();
    vh.GetUIVertexStream (listVertices);

    var text = GetComponent<Text> ();
    if (text == null) {
      Debug.LogWarning ("LetterSpacing: Missing Text component");
      return;
    }

    string[] lines = text.text.Split (new char[] { '\n' });

    Vector3 pos;
    // Spacing is a percentage of font size. Spacing 14 at size 40 gives 5.6 units per letter.
    float letterOffset = spacing * (float)text.fontSize / 100;
    float alignmentFactor = 0;
    int glyphIdx = 0;
    switch (text.alignment) {
      case TextAnchor.LowerLeft:
      case TextAnchor.MiddleLeft:
      case TextAnchor.UpperLeft:
        alignmentFactor = 0f;
        break;
      case TextAnchor.LowerCenter:
      case TextAnchor.MiddleCenter:
      case TextAnchor.UpperCenter:
        alignmentFactor = 0.5f;
        break;
      case TextAnchor.LowerRight:
      case TextAnchor.MiddleRight:
      case TextAnchor.UpperRight:
        alignmentFactor = 1f;
        break;
    }

    for (int lineIdx = 0; lineIdx < lines.Length; lineIdx++) {
      string line = lines[lineIdx];
      // Half the added width is taken back for centered text. For a 5-letter centered line, 4 ×
      // 5.6 × 0.5 = 11.2.
      float lineOffset = ((line.Length - 1) * letterOffset) * alignmentFactor;

      for (int charIdx = 0; charIdx < line.Length; charIdx++) {
        int index = glyphIdx * 6;

        int idx0 = glyphIdx * 6 + 0;
        int idx1 = glyphIdx * 6 + 1;
        int idx2 = glyphIdx * 6 + 2;
        int idx3 = glyphIdx * 6 + 3;
        int idx4 = glyphIdx * 6 + 4;
        int idx5 = glyphIdx * 6 + 5;

        // Stops the line once the stream has no quad left for this glyph. Because glyphIdx keeps
        // growing, later lines stop at once too.
        if (idx3 > listVertices.Count - 1) {
          break;
        }

        UIVertex vt0 = listVertices[index + 0];
        UIVertex vt1 = listVertices[index + 1];
        UIVertex vt2 = listVertices[index + 2];
        UIVertex vt3 = listVertices[index + 3];
        UIVertex vt4 = listVertices[index + 4];
        UIVertex vt5 = listVertices[index + 5];

        // With the centered example, letter 0 moves by -11.2 and letter 4 by +11.2, so the line
        // stays centered.
        pos = Vector3.right * (letterOffset * charIdx - lineOffset);

        vt0.position += pos;
        vt1.position += pos;
        vt2.position += pos;
        vt3.position += pos;
        vt4.position += pos;
        vt5.position += pos;

        listVertices[idx0] = vt0;
        listVertices[idx1] = vt1;
        listVertices[idx2] = vt2;
        listVertices[idx3] = vt3;
        listVertices[idx4] = vt4;
        listVertices[idx5] = vt5;

        glyphIdx++;
      }
      // Skips the quad of the newline that Split removed.
      glyphIdx++;
    }

    vh.Clear ();
    vh.AddUIVertexTriangleStream (listVertices);
    listVertices.Clear ();
  }
}
