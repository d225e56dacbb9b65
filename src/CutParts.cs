/*
 * Serializable record of a UV rectangle, a time and an alpha.
 */
using UnityEngine;


[System.Serializable]
public class CutParts{
public Vector4 uv;

public float time = 2;

public float alpha=0;
}
