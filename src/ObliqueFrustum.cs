/*
 * Shifts the main camera's projection off-center from the Inspector values.
 */
using UnityEngine;

public class ObliqueFrustum : MonoBehaviour
{
    public float HorizOblique;
    public float VerticOblique;

    void SetObliqueness(float horizObl, float vertObl)
    {
        Matrix4x4 mat = Camera.main.projectionMatrix;
        mat[0, 2] = horizObl;
        mat[1, 2] = vertObl;
        Camera.main.projectionMatrix = mat;
    }

    /// <summary>
    /// OnValidate runs when Inspector values change, in the editor only.
    /// </summary>
    void OnValidate()
    {
        SetObliqueness(HorizOblique, VerticOblique);
    }
}
