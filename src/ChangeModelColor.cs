/*
 * On Start, sets the shared material's _Color to a random GlowColors entry; the change applies to
 * every renderer that uses the material, and an empty array throws.
 */
using UnityEngine;

public class ChangeModelColor : MonoBehaviour
{

    public Color[] GlowColors;
    public Material GlowMat;
    // Start is called before the first frame update
    void Start()
    {
        GlowMat.SetColor("_Color", GlowColors[Random.Range(0, GlowColors.Length)]);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
