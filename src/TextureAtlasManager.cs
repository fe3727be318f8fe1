/*
 * Publishes category lists of AtlasObject entries through a static instance that is set in Awake.
 * Each entry pairs a Mesh with a UV array, and the lists group these into buildings, roads,
 * queues, trees and cars.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AtlasObject
{
    public Mesh mesh;
    public Vector2[] uv;

    public AtlasObject(Mesh m, Vector2[] p)
    {
        mesh = m;
        uv = p;
    }
}

public class TextureAtlasManager : MonoBehaviour
{
    public static TextureAtlasManager instance;
    public List<AtlasObject> buildings = new List<AtlasObject>();
    public List<AtlasObject> roads = new List<AtlasObject>();
    public List<AtlasObject> queues = new List<AtlasObject>();
    public List<AtlasObject> trees = new List<AtlasObject>();
    public List<AtlasObject> cars = new List<AtlasObject>();

    void Awake()
    {
        instance = this;
    }
}
