using UnityEngine;

public class scr_ranMatTow : MonoBehaviour {

    Renderer rend;
    public Shader shader1;
    public Material mat;
    // Use this for initialization
    void Start () {
        rend = GetComponent<Renderer>();
        shader1 = rend.material.shader;
        // Only the field changes; the renderer keeps its shader, and the field is not read again.
        shader1 = Shader.Find("Custom/HSVRangeShader");
       
        // rend.material makes a per-object copy, so this change stays on this renderer.
        rend.material.SetFloat("_HSVAAdjust", 1);
    }
	
	// Update is called once per frame
	void Update () {
      
    }
}
