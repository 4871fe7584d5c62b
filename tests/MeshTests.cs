/*
 * Builds a unit cube mesh in code and checks the mesh tools on it. VertexMove must store, per
 * vertex, a push away from its FaceEffector in a UV channel. The explode components must replace
 * an object with one single-triangle piece per triangle. The scene is assembled inside
 * HelpersTests.Build, and the components are kept from the objects made there so later asserts can
 * reach them. Plain, key-triggered and timed explodes are then checked in turn.
 */
using System.Collections.Generic;
using MeshManipulation;
using UnityEngine;
using Xunit;

public class MeshTests : GameTest
{
    /// <summary>
    /// No active object keeps the original name, and exactly pieces 0 to 11 exist, each a
    /// three-vertex mesh with the given material name.
    /// </summary>
    private static void assertPieces(string i_Name, string i_Material)
    {
        Assert.Null(GameObject.Find(i_Name));
        Assert.Null(GameObject.Find(i_Name + " Piece 12"));
        for (int i = 0; i < 12; i++)
        {
            GameObject piece = Find(i_Name + " Piece " + i);
            Assert.Equal(i_Material, piece.GetComponent<MeshRenderer>().sharedMaterial.name);
            Assert.Equal(3, piece.GetComponent<MeshFilter>().sharedMesh.vertexCount);
        }
    }

    [Fact]
    public void VertexMovePushesAwayFromItsEffectorAndExplodesMakeOnePiecePerTriangle()
    {
        Vector3[] corners = new Vector3[8];
        for (int i = 0; i < 8; i++)
        {
            // Bits 0, 1 and 2 of i pick x, y and z, and the half-unit shift centres the cube on
            // the origin; i = 5 gives (0.5, -0.5, 0.5).
            corners[i] = new Vector3(i & 1, (i >> 1) & 1, (i >> 2) & 1) - 0.5f * Vector3.one;
        }

        Mesh cube = new Mesh
        {
            vertices = corners,
            triangles = new[] { 0, 2, 6, 0, 6, 4, 1, 5, 7, 1, 7, 3, 0, 4, 5, 0, 5, 1, 2, 3, 7, 2, 7, 6, 0, 1, 3, 0, 3, 2, 4, 6, 7, 4, 7, 5 }
        };
        VertexMove move = null;
        MeshExplode explode = null;
        HelpersTests.Build(() =>
        {
            move = HelpersTests.Make("Moved", 0, 1, typeof(MeshFilter), typeof(VertexMove)).GetComponent<VertexMove>();
            move.GetComponent<MeshFilter>().sharedMesh = cube;
            FaceEffector effector = HelpersTests.Make("Effector", 2, 0, typeof(FaceEffector)).GetComponent<FaceEffector>();
            effector.EffectedCurve = AnimationCurve.Linear(0, 1, 4, 0);
            move.EffectorList = new[] { effector };
            explode = HelpersTests.Make("Cube", 5, 0, typeof(MeshFilter), typeof(MeshExplode)).GetComponent<MeshExplode>();
            explode.GetComponent<MeshFilter>().sharedMesh = cube;
            explode.Settings.Materials = new[] { new Material("Given") };
            GameObject timed = HelpersTests.Make("Timed", 0, 0, typeof(MeshFilter), typeof(MeshRenderer), typeof(TimedMeshExplode));
            timed.GetComponent<MeshFilter>().sharedMesh = cube;
            timed.GetComponent<MeshRenderer>().sharedMaterial = new Material("Own");
            GameObject skinned = HelpersTests.Make("Skinned", 0, 0, typeof(SkinnedMeshRenderer), typeof(SkinnedMeshExplode));
            skinned.GetComponent<SkinnedMeshRenderer>().sharedMesh = cube;
            skinned.GetComponent<SkinnedMeshRenderer>().sharedMaterial = new Material("Skin");
        });

        Mesh mesh = move.Filter.sharedMesh;
        List<Vector3> directions = new List<Vector3>();
        mesh.GetUVs(MeshHelper.k_DirectionsChannel, directions);
        Assert.Equal(8, directions.Count);
        for (int i = 0; i < 8; i++)
        {
            Vector3 away = mesh.vertices[i] + new Vector3(-2, 1, 0);
            // The push falls linearly from 1 at distance 0 to 0 at distance 4; for vertex 0, away
            // is (-2.5, 0.5, -0.5) with length about 2.60, so its scale is about 0.35. Unity's
            // Vector3 == compares within a small tolerance, which these float results need.
            Assert.True(directions[i] == away.normalized * (1 - away.magnitude / 4), i.ToString());
        }

        explode.Explode();
        UnityPlayer.Frame(k_Frame);
        assertPieces("Cube", "Given");
        Assert.Equal(new Vector3(5, 0, 0), Find("Cube Piece 3").transform.position);

        Key(KeyCode.E);
        // Materials taken from a renderer come back with Unity's (Instance) suffix, while the
        // material handed to the settings keeps its plain name.
        assertPieces("Skinned", "Skin (Instance)");
        Assert.NotNull(GameObject.Find("Timed"));
        Wait(1);
        assertPieces("Timed", "Own (Instance)");
    }
}
