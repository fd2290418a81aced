/*
 * Tracks a capturable town's health and number of units, and shows damage through a material
 * parameter.
 */
using UnityEngine;

public class Town : MonoBehaviour
{
    public GameObject town_;
    public int Town_Value_Smi;
    public float Town_HP;
    public float Town_HP_Max;
    Renderer rend;
    public Material mat_eat;
    // Use this for initialization
    void Start()
    {
        // The inspector value of Town_HP becomes the maximum.
        Town_HP_Max = Town_HP;
        Material newMaterial = new Material(mat_eat);
        GetComponentInChildren<SpriteRenderer>().material = newMaterial;
    }

    // Update is called once per frame
    void Update()
    {
        // Sets the mask to the fraction of HP lost: 0 at full health, 0.8 at HP 2 of 10.
        GetComponentInChildren<SpriteRenderer>().sharedMaterial.SetFloat("_ColorMask", 1 - Town_HP / Town_HP_Max);
    }
}
