/*
 * Start looks up two shaders by name, replacing the ones set in the inspector. OnGUI's two buttons
 * then assign one of them to every listed material.
 */
using UnityEngine;

public class ShaderChanger : MonoBehaviour
{
    public Material[] Materials;
    public Shader Shader1, Shader2;

    private void OnGUI()
    {
        if (GUILayout.Button("Shader1"))
        {
            foreach (var material in Materials)
            {
                material.shader = Shader1;
            }
        }

        if (GUILayout.Button("Shader2"))
        {
            foreach (var material in Materials)
            {
                material.shader = Shader2;
            }
        }
    }

    // Use this for initialization
    private void Start()
    {
        // Shader.Find returns null when no shader with that name is loaded.
        Shader1 = Shader.Find("Diffuse");
        Shader2 = Shader.Find("Curvature");
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
