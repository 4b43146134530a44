/*
 * Draws a tinted quad one unit ahead of this object and fades it in as any trigger collider it
 * overlaps gets close to the object's position. Start builds the quad mesh and its material at
 * runtime. OnTriggerEnter and OnTriggerExit keep the list of overlapping colliders, and Update
 * turns the nearest distance into a target alpha and eases toward it. SetMaterialAlpha uses the
 * material and renderer made in Start, so it must not run before Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class VisionBlock : MonoBehaviour
{
    public int renderQueue = 5000;
    public Color fadeColor;
    private MeshRenderer fadeRenderer;
    private MeshFilter fadeMesh;
    private Material fadeMaterial;
    /// <summary>
    /// Colliders currently inside this object's trigger; Update drops destroyed or inactive
    /// entries, since they get no exit call.
    /// </summary>
    private List<Collider> colliders = new List<Collider>();
    /// <summary>
    /// Current shown alpha, eased toward targetAlpha each frame.
    /// </summary>
    float alpha;
    float targetAlpha;

    
    void Start()
    {
        fadeMaterial = new Material(Shader.Find("Oculus/Unlit Transparent Color"));
        fadeMesh = gameObject.AddComponent<MeshFilter>();
        fadeRenderer = gameObject.AddComponent<MeshRenderer>();

        Mesh mesh = new Mesh();
        mesh.name = "visionblock";
        fadeMesh.mesh = mesh;
        
        // The quad spans -2..2 on local x and y at local z = 1, so it sits one unit along this
        // object's forward.
        Vector3[] vertices = new Vector3[4];
        float width = 2f;
        float height = 2f;
        float depth = 1f;
        
        vertices[0] = new Vector3(-width, -height, depth);
        vertices[1] = new Vector3(width, -height, depth);
        vertices[2] = new Vector3(-width, height, depth);
        vertices[3] = new Vector3(width, height, depth);
        mesh.vertices = vertices;
        
        int[] tri = new int[6];

        // Two triangles, 0-2-1 and 2-3-1, cover the quad; this winding sets which side is the
        // front face.
        tri[0] = 0;
        tri[1] = 2; 
        tri[2] = 1;

        tri[3] = 2;
        tri[4] = 3;
        tri[5] = 1;

        mesh.triangles = tri; 

        Vector3[] normals = new Vector3[4];
        
        // All normals point back along -z, toward this object's origin.
        normals[0] = -Vector3.forward;
        normals[1] = -Vector3.forward;
        normals[2] = -Vector3.forward;
        normals[3] = -Vector3.forward;
        
        mesh.normals = normals;

        Vector2[] uv = new Vector2[4];
        
        uv[0] = new Vector2(0, 0);
        uv[1] = new Vector2(1, 0);
        uv[2] = new Vector2(0, 1);
        uv[3] = new Vector2(1, 1);
        
        mesh.uv = uv;
        
        SetMaterialAlpha(0);
    }

    void Update()
    {
        // Colliders destroyed or disabled inside the trigger send no exit
        if (colliders.RemoveAll(c => c == null || !c.enabled || !c.gameObject.activeInHierarchy) > 0) targetAlpha = 0;
    
        // With no colliders left, targetAlpha keeps its last value; the exit and cleanup paths set
        // it to 0 first.
        if (colliders.Count > 0) {
            // Get the colser distance from all colliders
            float minDist = Vector3.Distance(transform.position, colliders[0].ClosestPointOnBounds(transform.position));

            for (int i = 0; i < colliders.Count; i++) {
                var dist = Vector3.Distance(transform.position, colliders[i].ClosestPointOnBounds(transform.position));

                if (dist < minDist) {
                    minDist = dist;
                }
            }

            // Lerp clamps its t to 0..1, so the target falls from 1.25 at contact to 0 at 0.125
            // units; for example, a distance of 0.05 gives t = 0.4 and a target of 0.75.
            targetAlpha = Mathf.Lerp(1.25f, 0, minDist * 8);  
        }

        // Closes 25% of the remaining gap each frame, so from 0 toward 1 it reads 0.25, then
        // 0.4375; the speed depends on frame rate.
        alpha = Mathf.Lerp(alpha, targetAlpha, .25f);
        SetMaterialAlpha(alpha);
    }

    private void OnTriggerEnter(Collider other)
    {
        colliders.Add(other);
    }

    private void OnTriggerExit(Collider other)
    {
        colliders.Remove(other);
        // Zeroing here is overridden on the next Update when other colliders remain in the list.
        targetAlpha = 0;
    }

    public void SetMaterialAlpha(float alpha)
    {
        Color newColor = fadeColor;
        newColor.a = alpha;
        fadeMaterial.color = newColor;
        // The default of 5000 is later than Unity's transparent (3000) and overlay (4000) queues,
        // so the quad draws after them.
        fadeMaterial.renderQueue = renderQueue;
        fadeRenderer.material = fadeMaterial;
    }
}
