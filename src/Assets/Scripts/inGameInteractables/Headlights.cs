/*
 * Mirrors LightSystem power onto the headlight objects and the material's _isLit value each frame,
 * forcing both off when IsFine is false.
 */
using UnityEngine;

public class Headlights : MonoBehaviour
{
    bool isFine = true;
    LightSystem lightSystem;
    [SerializeField] GameObject lights;
    [SerializeField] MeshRenderer mr;
    Material mat;

    public bool IsFine
    {
        get
        {
            return isFine;
        }

        set
        {
            isFine = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        lightSystem = FindObjectOfType<LightSystem>();
        // Reading .material gives this renderer its own material instance, so _isLit changes don't
        // reach other renderers that share the material.
        mat = mr.material;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFine)
        {
            lights.SetActive(lightSystem.PowerOn);
            mat.SetInt("_isLit", lightSystem.PowerOn ? 1 : 0);
        }
        else
        {
            lights.SetActive(false);
            mat.SetInt("_isLit", 0);
        }
    }
}
