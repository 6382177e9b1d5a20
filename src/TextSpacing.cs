/*
 * Widens UI text by shifting glyph n right by n × _textSpacing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{


    public float _textSpacing = 1f;

    public override void ModifyMesh(VertexHelper vh)
    {

        if (!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }

        List<UIVertex> vertexList = new List<UIVertex>();

        vh.GetUIVertexStream(vertexList);

        int indexCount = vh.currentIndexCount;
        UIVertex vertex;

        // The stream holds six vertices per glyph quad but the mesh holds four. Stream slots 0–2
        // map to quad vertices 0–2 and slot 4 maps to vertex 3. Example: i=13 is glyph 2, slot 1,
        // written to vertex 9 shifted by 2×_textSpacing.
        for (int i = 6; i < indexCount; i++)
        {
            vertex = vertexList[i];
            vertex.position += new Vector3(_textSpacing * (i / 6), 0, 0);
            vertexList[i] = vertex;
            if ((i % 6) <= 2)
            {
                vh.SetUIVertex(vertex, (i / 6) * 4 + (i % 6));
            }
            if ((i % 6) == 4)
            {
                vh.SetUIVertex(vertex, (i / 6) * 4 + (i % 6) - 1);
            }
        }
    }
}
